// Plain stand-in for the analytics SDK, written for this project: every event is only logged.
using UnityEngine;

/// <summary>Analytics events; each is written to the log.</summary>
public static class DataCollection
{
    /// <summary>The timed events.</summary>
    public enum DataCollectionConfig
    {
        场景时长_loading页面,
        场景时长_主场景页面,
        场景时长_沙滩派对大场景页面,
        场景时长_万圣节派对大场景页面,
        场景时长_沙滩_舞台页面,
        场景时长_万圣节_舞台页面,
        进入沙滩派对_保龄球馆,
    }

    public static void SendEventBegin(DataCollectionConfig config) => Debug.Log("analytics begin " + config);

    public static void SendEvent(DataCollectionConfig config) => Debug.Log("analytics " + config);

    public static void SendEventEnd(DataCollectionConfig config) => Debug.Log("analytics end " + config);

    /// <summary>The timed scene event begun last.</summary>
    public static DataCollectionConfig CurrentBeginScene { get; set; }

    public static void SendEnterParty() => Debug.Log("analytics enter party");

    public static void SendEnterPartyBuildingAfterAllUnlock() => Debug.Log("analytics enter party after all unlocked");

    public static void SendClickCharacterUI() => Debug.Log("analytics click character list");

    public static void SendEnterPartyBuilding(object building) => Debug.Log("analytics enter " + building);

    public static void SendEnterPartyBuildingByClick(object building) => Debug.Log("analytics enter by tap " + building);

    public static void SendEnterPartyBuildingByDragCharacter(object building) => Debug.Log("analytics enter by drop " + building);

    public static void BeginPartyBuilding(object building) => Debug.Log("analytics begin " + building);

    public static void CompletePartyBuilding(object building) => Debug.Log("analytics complete " + building);

    public static void EndPartyBuilding(object building) => Debug.Log("analytics end " + building);

    public static void SendUnlockBuilding(object building) => Debug.Log("analytics unlock " + building);

    public static void SendUnlockItem(string item) => Debug.Log("analytics unlock " + item);

    public static void SendDanceControl() => Debug.Log("analytics dance control");

    public static void DanceClick() => Debug.Log("analytics dance tap");

    public static void DanceDrag() => Debug.Log("analytics dance drag");

    public static void DanceDragCircle() => Debug.Log("analytics dance circle");

    public static void SendDanceGetHeart(int hearts) => Debug.Log("analytics dance hearts " + hearts);
}
