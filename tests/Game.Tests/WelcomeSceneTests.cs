/*
 * Tests of the welcome screen on a fresh install: it opens first with a play button, and a tap on
 * play sounds the button and passes through the loading scene to the town within five seconds. For
 * Huawei international users, the sign-in button brings up a logout button before play.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WelcomeSceneTests
    {
        [Fact]
        public void TheGameOpensOnTheWelcomeScreen()
        {
            TestGame.NewInstall();
            GamePlayer.Start();
            Assert.Equal("WelcomeScene", TestGame.ActiveScene);
            Assert.NotNull(TestGame.Find("PlayButton"));
        }

        [Fact]
        public void PlayGoesThroughTheLoadingScreenToTheTown()
        {
            TestGame.NewInstall();
            GamePlayer.Start();
            GamePlayer.Tap("PlayButton");
            Assert.True(TestGame.Played("05027通用按钮"));
            TestGame.RunUntil(() => TestGame.ActiveScene == "主场景", 5);
            Assert.True(TestGame.Printed("[scene] loading"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void HuaweiInternationalUsersSignInThenPlay()
        {
            TestGame.NewInstall();
            // This is set after NewInstall, whose Restart sets the flag back to false.
            BabySystem.IsHuaweiInternationalApp = true;
            GamePlayer.Start();
            GamePlayer.Tap("HuaweiLoginButton");
            Host.Run(0.2f);
            Assert.NotNull(TestGame.Find("LogoutButton"));
            GamePlayer.Tap("PlayButton");
            TestGame.RunUntil(() => TestGame.ActiveScene == "主场景", 5);
            Assert.Empty(TestGame.Errors);
        }
    }
}
