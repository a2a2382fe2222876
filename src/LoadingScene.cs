/*
 * Scene switches go through a loading scene. Load records the target in a static field, which
 * outlives the scene change, loads the loading scene, and for targets other than the main, loading
 * or welcome scenes resets the ad flags and MainSceneManager.isFirstWelcome. The loading scene's
 * instance then loads the target asynchronously with activation held back, and activates it once
 * loading reaches 0.9 and the drum animation has played one round.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading界面.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    public LoadingSceneProgressController ProgressController;

    private static ProjectSceneEnum nextSceneName;
    private AsyncOperation async;

    private void Start()
    {
        BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        StartCoroutine(LoadScene());
        DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_loading页面);
    }

    public static void Load(ProjectSceneEnum sceneName)
    {
        nextSceneName = sceneName;

        // Scenes are loaded by enum member name, so each scene's name must match its
        // ProjectSceneEnum member exactly.
        SceneManager.LoadScene(ProjectSceneEnum.loading.ToString());

        Debug.Log(sceneName + "   -------");
        switch (sceneName)
        {
            case ProjectSceneEnum.主场景:
            case ProjectSceneEnum.loading:
            case ProjectSceneEnum.WelcomeScene:
                break;
            default:
                {
                    ShowNativeAD.Instance.JustInit();

                    //重置广告计数器
                    ShowNativeAD.timerLock = false;
                    ShowNativeAD.isAlreadyShowADinGameScene = false;
                    MainScene.MainSceneManager.isFirstWelcome = false;
                }
                break;
        }
    }

    private IEnumerator LoadScene()
    {
        async = SceneManager.LoadSceneAsync(nextSceneName.ToString());

        // With activation off, Unity holds progress at 0.9, hence that threshold in the loop
        // below.
        async.allowSceneActivation = false;

        while (async.progress < 0.9f || !ProgressController.IsPlayOneTime)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
        DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_loading页面);
        BabySystem.HideAdView();

        // Kept through the activation, which would destroy it with its scene and stop this
        // coroutine, and removed once the clean-up below has run.
        DontDestroyOnLoad(gameObject);
        yield return async;

        // Runs once the target scene is active, freeing assets the previous scenes left behind.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Destroy(gameObject);
    }
}
