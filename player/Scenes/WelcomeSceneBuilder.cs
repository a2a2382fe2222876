/*
 * Builds the welcome scene in code. It creates the event system, an overlay canvas, the title and
 * the play button. It then adds the Huawei sign-in panel with its three buttons and an exit
 * confirm window, gives the panel its Chinese and English art, and sets up a panel Animator with
 * six states, each with its behaviour. Finally it creates the daemon that is given the panel and
 * the welcome objects. The panel and its buttons must exist before the states and the daemon are
 * wired, since both are handed the finished panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The welcome scene: the welcome objects, the play button and the Huawei sign-in panel with its daemon.
    /// </summary>
    public static class WelcomeSceneBuilder
    {
        public static void Build()
        {
            SceneKit.Events();
            Canvas _canvas = SceneKit.OverlayCanvas("UICanvas");
            // The title is the only welcome object handed to the daemon.
            GameObject[] _welcome =
            {
                SceneKit.UIImage("Title", _canvas.transform, new Vector2(0, 300), new Vector2(800, 300), false).gameObject,
            };
            WelcomeSceneUIManager _ui = SceneKit.Obj<WelcomeSceneUIManager>("WelcomeSceneUIManager");
            _ui.PlayButton = SceneKit.UIImage("PlayButton", _canvas.transform, new Vector2(0, -50), new Vector2(300, 300));

            // The panel lies over the play button; only its buttons and its confirm window catch the finger.
            GameObject _panelObject = SceneKit.UIImage("HuaweiLoginPanel", _canvas.transform, Vector2.zero, new Vector2(1920, 1080), false).gameObject;
            _panelObject.GetComponent<Image>().raycastTarget = false;
            HuaweiLoginPanel _panel = _panelObject.AddComponent<HuaweiLoginPanel>();
            // Config builds both language sets up front, so the panel holds both.
            SceneKit.Set(_panel, "zhConf", Config("zh"));
            SceneKit.Set(_panel, "enConf", Config("en"));
            _panel.huaweiLogin = Button("HuaweiLoginButton", _panelObject.transform, new Vector2(-300, -300));
            _panel.visitorLogin = Button("VisitorLoginButton", _panelObject.transform, new Vector2(300, -300));
            _panel.logout = Button("LogoutButton", _panelObject.transform, new Vector2(0, -300));
            // The confirm window covers the full 1920 by 1080 canvas. Its background carries the
            // content image and the yes and no buttons.
            _panel.exitConfirmWin = SceneKit.UIImage("ExitConfirmWindow", _panelObject.transform, Vector2.zero, new Vector2(1920, 1080)).gameObject;
            Transform _background = SceneKit.UIImage("Background", _panel.exitConfirmWin.transform, Vector2.zero, new Vector2(800, 500)).transform;
            _panel.confirmContent = SceneKit.UIImage("Content", _background, new Vector2(0, 100), new Vector2(600, 200));
            _panel.confirmYes = Button("YesButton", _background, new Vector2(-150, -150));
            _panel.confirmNo = Button("NoButton", _background, new Vector2(150, -150));

            Animator _animator = _panelObject.AddComponent<Animator>();
            // Only "Init" is a literal name. The other five come from the constants on
            // HuaweiLoginStateBase, so those states match whatever names that class uses.
            State(_animator, "Init", ScriptableObject.CreateInstance<HuaweiLoginInitState>());
            State(_animator, HuaweiLoginStateBase.STATE_NORMAL, ScriptableObject.CreateInstance<HuaweiLoginNormalState>());
            State(_animator, HuaweiLoginStateBase.STATE_LOGIN_HUAWEI, ScriptableObject.CreateInstance<HuaweiLoginLoginHuaweiState>());
            State(_animator, HuaweiLoginStateBase.STATE_LOGIN_VISITOR, ScriptableObject.CreateInstance<HuaweiLoginLoginVisitorState>());
            State(_animator, HuaweiLoginStateBase.STATE_LOGED_IN, ScriptableObject.CreateInstance<HuaweiLoginLogedInState>());
            State(_animator, HuaweiLoginStateBase.STATE_EXIT, ScriptableObject.CreateInstance<HuaweiLoginExitState>());

            HuaweiLoginDaemon _daemon = SceneKit.Obj<HuaweiLoginDaemon>("HuaweiLoginDaemon");
            SceneKit.Set(_daemon, "_panel", _panel);
            SceneKit.Set(_daemon, "_welcomeObjects", _welcome);
        }

        /// <summary>
        /// The button art of one language; each sprite is named after its button and language.
        /// </summary>
        private static HuaweiLoginUIConfig Config(string language)
        {
            HuaweiLoginUIConfig _config = ScriptableObject.CreateInstance<HuaweiLoginUIConfig>();
            // Each path is "HuaweiLogin/" plus the button name, an underscore and the language,
            // for example "HuaweiLogin/yes_en".
            _config.yes = Resources.Load<Sprite>("HuaweiLogin/yes_" + language);
            _config.no = Resources.Load<Sprite>("HuaweiLogin/no_" + language);
            _config.huaweiLogin = Resources.Load<Sprite>("HuaweiLogin/huaweiLogin_" + language);
            _config.visitorLogin = Resources.Load<Sprite>("HuaweiLogin/visitorLogin_" + language);
            _config.exitContent = Resources.Load<Sprite>("HuaweiLogin/exitContent_" + language);
            _config.logout = Resources.Load<Sprite>("HuaweiLogin/logout_" + language);
            return _config;
        }

        /// <summary>
        /// A button with its label image as the first child.
        /// </summary>
        private static AntiSpamClicker Button(string name, Transform parent, Vector2 position)
        {
            // Each button is 300 by 120 with a 200 by 80 Label centred on it.
            GameObject _button = SceneKit.UIImage(name, parent, position, new Vector2(300, 120)).gameObject;
            SceneKit.UIImage("Label", _button.transform, Vector2.zero, new Vector2(200, 80));
            // The AntiSpamClicker is returned so the panel fields hold it and listeners can
            // subscribe to its Click.
            return _button.AddComponent<AntiSpamClicker>();
        }

        private static void State(Animator animator, string name, StateMachineBehaviour behaviour)
        {
            // The state is added before the behaviour is attached under the same "Base Layer."
            // path, so the behaviour has a state to attach to.
            animator.AddState("Base Layer." + name, 1, true);
            animator.AddBehaviour("Base Layer." + name, behaviour);
        }
    }
}
