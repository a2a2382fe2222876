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

    public static void SendEventEnd(DataCollectionConfig config) => Debug.Log("analytics end " + config);
}
