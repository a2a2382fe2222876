using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    /// <summary>
    /// The player's commands: a finger on the screen, time and scenes, as the engine gives them.
    /// </summary>
    public static class GamePlayer
    {
        /// <summary>
        /// Frames a drag or a turn takes to move.
        /// </summary>
        private const int MoveSteps = 10;

        /// <summary>
        /// Clears the engine, registers the scenes and puts the project settings in force.
        /// </summary>
        public static void Boot()
        {
            Host.Reset();
            ProjectSettings.Apply();
            SceneBuilders.RegisterAll();
        }

        /// <summary>
        /// Starts the game as the built game does: the welcome scene, its first scene.
        /// </summary>
        public static void Start()
        {
            SceneManager.LoadScene(ProjectSceneEnum.WelcomeScene.ToString());
            Host.Step();
        }

        /// <summary>
        /// Runs one command line; false when it is not understood.
        /// </summary>
        public static bool Execute(string line)
        {
            string[] _parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (_parts.Length == 0)
            {
                return true;
            }
            switch (_parts[0])
            {
                case "tap" when _parts.Length == 2:
                    Tap(_parts[1]);
                    return true;
                case "drag" when _parts.Length == 3:
                    Drag(_parts[1], ScreenPointOf(_parts[2]));
                    return true;
                case "drag" when _parts.Length == 4:
                    Drag(_parts[1], new Vector2(ParseFloat(_parts[2]), ParseFloat(_parts[3])));
                    return true;
                case "turn" when _parts.Length == 2:
                    Turn(ParseFloat(_parts[1]));
                    return true;
                case "wait" when _parts.Length == 2:
                    Host.Run(ParseFloat(_parts[1]));
                    return true;
                case "load" when _parts.Length == 2:
                    SceneManager.LoadScene(_parts[1]);
                    Host.Step();
                    return true;
                case "show" when _parts.Length == 1:
                    Host.Print(Show());
                    return true;
            }
            return false;
        }

        private static float ParseFloat(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The active object of that name, or of that path A/B.
        /// </summary>
        public static GameObject Find(string name)
        {
            GameObject _target = GameObject.Find(name);
            if (_target == null)
            {
                throw new ArgumentException("no active object " + name);
            }
            return _target;
        }

        /// <summary>
        /// Where the object stands on the screen: a UI element's centre, or a 3D object's collider
        /// centre seen through the main camera.
        /// </summary>
        public static Vector2 ScreenPointOf(string name)
        {
            return ScreenPointOf(Find(name));
        }

        public static Vector2 ScreenPointOf(GameObject target)
        {
            RectTransform _rect = target.transform as RectTransform;
            Canvas _canvas = target.GetComponentInParent<Canvas>();
            if (_rect != null && _canvas != null)
            {
                Vector3[] _corners = new Vector3[4];
                _rect.GetWorldCorners(_corners);
                Vector3 _centre = (_corners[0] + _corners[2]) / 2;
                if (_canvas.renderMode == RenderMode.ScreenSpaceOverlay)
                {
                    return _centre;
                }
                Camera _uiCamera = _canvas.worldCamera != null ? _canvas.worldCamera : Camera.main;
                return _uiCamera.WorldToScreenPoint(_centre);
            }
            Collider _collider = target.GetComponent<Collider>();
            Vector3 _point = _collider != null ? _collider.bounds.center : target.transform.position;
            return Camera.main.WorldToScreenPoint(_point);
        }

        /// <summary>
        /// Presses and releases the finger on the object.
        /// </summary>
        public static void Tap(string name)
        {
            Tap(ScreenPointOf(name));
        }

        /// <summary>
        /// Presses and releases the finger at the screen point.
        /// </summary>
        public static void Tap(Vector2 point)
        {
            Host.Press(0, point);
            Host.Step();
            Host.Release(0);
            Host.Step();
        }

        /// <summary>
        /// Presses on the object, moves the finger to the screen point and releases it.
        /// </summary>
        public static void Drag(string name, Vector2 target)
        {
            Drag(ScreenPointOf(name), target);
        }

        /// <summary>
        /// Presses at the point, moves the finger a few pixels as a finger starts (straight up when
        /// the target is higher, as a hand lifts first, else towards it), then on to the target,
        /// and releases it.
        /// </summary>
        public static void Drag(Vector2 start, Vector2 target)
        {
            Host.Press(0, start);
            Host.Step();
            start = target.y > start.y ? start + new Vector2(0, 10) : Vector2.Lerp(start, target, 10 / Vector2.Distance(start, target));
            for (int i = 0; i <= MoveSteps; i++)
            {
                Host.Move(0, Vector2.Lerp(start, target, i / (float)MoveSteps));
                Host.Step();
            }
            Host.Release(0);
            Host.Step();
        }

        /// <summary>
        /// Turns two fingers about the screen's centre by the angle.
        /// </summary>
        public static void Turn(float degrees)
        {
            Vector2 _centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Vector2 _arm = new Vector2(200, 0);
            Host.Press(0, _centre + _arm);
            Host.Press(1, _centre - _arm);
            Host.Step();
            for (int i = 1; i <= MoveSteps; i++)
            {
                Vector2 _turned = Quaternion.Euler(0, 0, degrees * i / MoveSteps) * _arm;
                Host.Move(0, _centre + _turned);
                Host.Move(1, _centre - _turned);
                Host.Step();
            }
            Host.Release(0);
            Host.Release(1);
            Host.Step();
        }

        /// <summary>
        /// The active scene's name and the paths of its active objects.
        /// </summary>
        public static string Show()
        {
            StringBuilder _text = new StringBuilder("[show] " + SceneManager.GetActiveScene().name);
            foreach (GameObject _root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                AppendActive(_text, _root.transform, "");
            }
            return _text.ToString();
        }

        private static void AppendActive(StringBuilder text, Transform item, string parentPath)
        {
            if (!item.gameObject.activeSelf)
            {
                return;
            }
            string _path = parentPath + item.name;
            text.Append('\n').Append("  ").Append(_path);
            for (int i = 0; i < item.childCount; i++)
            {
                AppendActive(text, item.GetChild(i), _path + "/");
            }
        }
    }
}
