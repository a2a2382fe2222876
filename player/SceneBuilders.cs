/*
 * Registers a builder with Host for each of the nine scene names, keyed by ProjectSceneEnum's
 * ToString. GamePlayer.Start passes that same string to SceneManager.LoadScene for the welcome
 * scene.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Registers a builder for every scene of the game.
    /// </summary>
    public static class SceneBuilders
    {
        public static void RegisterAll()
        {
            Host.RegisterScene(ProjectSceneEnum.loading.ToString(), LoadingSceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.主场景.ToString(), MainSceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.WelcomeScene.ToString(), WelcomeSceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.沙滩派对.ToString(), BeachPartySceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.万圣节派对.ToString(), HalloweenPartySceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.保龄球场景.ToString(), BowlingSceneBuilder.Build);
            Host.RegisterScene(ProjectSceneEnum.超市室内场景.ToString(), SupermarketSceneBuilder.Build);
            // Both stage scenes share one builder, and each lambda binds its own party type. The
            // two registrations differ only in the PartyTypeEnum passed.
            Host.RegisterScene(ProjectSceneEnum.沙滩舞台.ToString(), () => DanceStageSceneBuilder.Build(PartyTypeEnum.沙滩派对));
            Host.RegisterScene(ProjectSceneEnum.万圣节舞台.ToString(), () => DanceStageSceneBuilder.Build(PartyTypeEnum.万圣节派对));
        }

    }
}
