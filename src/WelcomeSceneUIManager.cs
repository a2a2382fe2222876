using UnityEngine;
using UnityEngine.UI;

public class WelcomeSceneUIManager : Singleton<WelcomeSceneUIManager>
{
    public Image PlayButton;

    void Start()
    {
        EventTriggerListener.Get(PlayButton.gameObject).onClick = PlayButtonOnClick;
    }

    /// <summary>
    /// Goes through the loading screen to the town.
    /// </summary>
    public void PlayButtonOnClick(GameObject target)
    {
        SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);

        LoadingScene.Load(ProjectSceneEnum.主场景);
    }
}
