/*
 * Checks the welcome scene's sign-in panel for the Huawei international edition: which buttons are
 * active, the toast for each result, and the value kept in PlayerPrefs under HuaweiLoginKey. That
 * value is 1 after account sign-in and -1 after visitor sign-in, and the key is deleted on
 * confirmed logout. OpenWelcome sets the edition flag and language before the scene loads. A key
 * saved in one run must make the panel start signed in after TestGame.Restart.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HuaweiLoginTests
    {
        /// <summary>
        /// Waits 0.2 seconds after loading and returns the panel, or null if the scene did not
        /// create one.
        /// </summary>
        private static HuaweiLoginPanel OpenWelcome(string language = "zh")
        {
            BabySystem.IsHuaweiInternationalApp = true;
            BabySystem.Language = language;
            TestGame.Open(ProjectSceneEnum.WelcomeScene);
            Host.Run(0.2f);
            return Object.FindObjectOfType<HuaweiLoginPanel>();
        }

        private static bool Shown(string name)
        {
            // GameObject.Find sees only active objects, so false means the object is either
            // inactive or absent.
            return GameObject.Find(name) != null;
        }

        [Theory]
        [InlineData("zh")]
        [InlineData("en")]
        public void InternationalEditionShowsThePanelInItsLanguage(string language)
        {
            TestGame.NewInstall();
            HuaweiLoginPanel _panel = OpenWelcome(language);
            Assert.Same(_panel, HuaweiLogin.Panel);
            // The sign-in image's sprite name must end in the language code, for example
            // huaweiLogin_en for "en".
            Assert.Equal("huaweiLogin_" + language, _panel.huaweiLogin.transform.GetChild(0).GetComponent<Image>().sprite.name);
            Assert.True(Shown("VisitorLoginButton"));
            Assert.False(Shown("LogoutButton"));
            Assert.False(Shown("Title"));
        }

        [Fact]
        public void OtherEditionsShowTheWelcomeObjectsAndDropThePanel()
        {
            TestGame.NewInstall();
            // Opens the scene without OpenWelcome, so this test does not set the international
            // flag.
            TestGame.Open(ProjectSceneEnum.WelcomeScene);
            Host.Run(0.2f);
            Assert.True(Shown("PlayButton"));
            Assert.True(Shown("Title"));
            Assert.Null(Object.FindObjectOfType<HuaweiLoginPanel>());
        }

        [Fact]
        public void HuaweiSignInSavesTheKeyAndShowsOnlyLogout()
        {
            TestGame.NewInstall();
            HuaweiLoginPanel _panel = OpenWelcome();
            GamePlayer.Tap("HuaweiLoginButton");
            Host.Run(0.2f);
            Assert.Equal(1, PlayerPrefs.GetInt("HuaweiLoginKey", 0));
            Assert.True(TestGame.Printed("[toast] 登陆成功."));
            Assert.True(Shown("LogoutButton"));
            Assert.False(Shown("HuaweiLoginButton"));
            Assert.False(Shown("VisitorLoginButton"));
            Assert.True(_panel.IsLogedIn);
        }

        [Fact]
        public void FailedHuaweiSignInShowsBothButtonsAgain()
        {
            TestGame.NewInstall();
            // Makes the account sign-in fail, so every tap that is not ignored produces the
            // failure toast.
            Talmenix.HuaWeiSystem.HuaWeiAccount.Fail = true;
            HuaweiLoginPanel _panel = OpenWelcome("en");
            GamePlayer.Tap("HuaweiLoginButton");
            GamePlayer.Tap("HuaweiLoginButton");
            Host.Run(0.2f);
            // The second, too fast tap is ignored.
            Assert.Single(Host.Lines, "[toast] Failed to login.");
            Assert.Equal(0, PlayerPrefs.GetInt("HuaweiLoginKey", 0));
            Assert.True(Shown("HuaweiLoginButton"));
            Assert.True(Shown("VisitorLoginButton"));
            Assert.False(_panel.IsLogedIn);
            // 0.7 seconds after the first tap a new tap is accepted, giving a second failure
            // toast.
            Host.Run(0.5f);
            GamePlayer.Tap("HuaweiLoginButton");
            Assert.Equal(2, Host.Lines.FindAll(x => x == "[toast] Failed to login.").Count);
        }

        [Fact]
        public void VisitorSignInSavesMinusOne()
        {
            TestGame.NewInstall();
            HuaweiLoginPanel _panel = OpenWelcome();
            GamePlayer.Tap("VisitorLoginButton");
            Host.Run(0.2f);
            Assert.Equal(-1, PlayerPrefs.GetInt("HuaweiLoginKey", 0));
            Assert.True(TestGame.Printed("[toast] 游客身份登录成功."));
            Assert.True(_panel.IsLogedIn);
            Assert.True(Shown("LogoutButton"));
        }

        [Fact]
        public void LogoutAsksAndYesSignsOut()
        {
            TestGame.NewInstall();
            HuaweiLoginPanel _panel = OpenWelcome();
            GamePlayer.Tap("HuaweiLoginButton");
            Host.Run(0.2f);
            GamePlayer.Tap("LogoutButton");
            // The confirm window scales up when it opens: below 1 right after the tap, and 1 to
            // two decimals after 0.5 seconds.
            Transform _window = _panel.exitConfirmWin.transform.GetChild(0);
            Assert.True(_panel.exitConfirmWin.activeSelf);
            Assert.True(_window.localScale.x < 1);
            Host.Run(0.5f);
            Assert.Equal(1, _window.localScale.x, 2);

            GamePlayer.Tap("YesButton");
            Host.Run(0.5f);
            // Yes deletes the key rather than writing 0 to it.
            Assert.False(PlayerPrefs.HasKey("HuaweiLoginKey"));
            Assert.False(_panel.exitConfirmWin.activeSelf);
            Assert.True(Shown("HuaweiLoginButton"));
            Assert.False(_panel.IsLogedIn);
        }

        [Fact]
        public void LogoutNoStaysLoggedInAndAVisitorYesClearsTheKey()
        {
            TestGame.NewInstall();
            HuaweiLoginPanel _panel = OpenWelcome();
            GamePlayer.Tap("VisitorLoginButton");
            Host.Run(0.2f);
            GamePlayer.Tap("LogoutButton");
            Host.Run(0.5f);
            GamePlayer.Tap("NoButton");
            Host.Run(0.5f);
            Assert.False(_panel.exitConfirmWin.activeSelf);
            Assert.True(_panel.IsLogedIn);
            // No closes the window and keeps the visitor value of -1.
            Assert.Equal(-1, PlayerPrefs.GetInt("HuaweiLoginKey", 0));

            GamePlayer.Tap("LogoutButton");
            Host.Run(0.5f);
            GamePlayer.Tap("YesButton");
            Host.Run(0.5f);
            Assert.False(PlayerPrefs.HasKey("HuaweiLoginKey"));
            Assert.True(Shown("VisitorLoginButton"));
        }

        [Fact]
        public void ASavedKeyOpensLoggedInOnTheNextStart()
        {
            TestGame.NewInstall();
            OpenWelcome();
            GamePlayer.Tap("VisitorLoginButton");
            Host.Run(0.2f);

            // The visitor key saved before the restart must make the new panel open signed in,
            // with only logout shown.
            TestGame.Restart();
            HuaweiLoginPanel _panel = OpenWelcome();
            Assert.True(_panel.IsLogedIn);
            Assert.True(Shown("LogoutButton"));
            Assert.False(Shown("HuaweiLoginButton"));
        }
    }
}
