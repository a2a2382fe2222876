/*
 * Wires the main scene's return button: a click plays the button sound, ends the main-scene
 * duration event and loads WelcomeScene through LoadingScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSceneUIManager : Singleton<MainSceneUIManager>
{
    public Image ReturnButton;

    void Start()
    {
        EventTriggerListener.Get(ReturnButton.gameObject).onClick = ReturnButtonOnClick;
    }

    public void ReturnButtonOnClick(GameObject target)
    {
        SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);

        DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_主场景页面);

        LoadingScene.Load(ProjectSceneEnum.WelcomeScene);
    }
}
