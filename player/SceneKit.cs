using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Small helpers the scene builders make their objects with.
    /// </summary>
    public static class SceneKit
    {
        /// <summary>
        /// A new object under the parent at the local position.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3 localPosition = default, bool active = true)
        {
            GameObject _item = new GameObject(name);
            if (parent != null)
            {
                _item.transform.SetParent(parent, false);
            }
            _item.transform.localPosition = localPosition;
            _item.SetActive(active);
            return _item;
        }

        /// <summary>
        /// A new object carrying a component of type T.
        /// </summary>
        public static T Obj<T>(string name, Transform parent = null, Vector3 localPosition = default, bool active = true) where T : Component
        {
            return Obj(name, parent, localPosition, active).AddComponent<T>();
        }

        /// <summary>
        /// The main camera, tagged MainCamera, looking along +z.
        /// </summary>
        public static Camera MainCamera(Vector3 position, bool orthographic, float size)
        {
            Camera _camera = Obj<Camera>("Main Camera", null, position);
            _camera.gameObject.tag = "MainCamera";
            _camera.orthographic = orthographic;
            if (orthographic)
            {
                _camera.orthographicSize = size;
            }
            else
            {
                _camera.fieldOfView = size;
            }
            return _camera;
        }

        /// <summary>
        /// The event system that turns the finger into pointer events.
        /// </summary>
        public static EventSystem Events()
        {
            return Obj<EventSystem>("EventSystem");
        }

        /// <summary>
        /// A screen-space overlay canvas: one unit is one pixel.
        /// </summary>
        public static Canvas OverlayCanvas(string name)
        {
            GameObject _item = new GameObject(name, typeof(RectTransform));
            Canvas _canvas = _item.AddComponent<Canvas>();
            _canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            RectTransform _rect = (RectTransform)_item.transform;
            _rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            _rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            return _canvas;
        }

        /// <summary>
        /// A UI image of the size at the position in its parent's space.
        /// </summary>
        public static Image UIImage(string name, Transform parent, Vector2 localPosition, Vector2 size, bool active = true)
        {
            GameObject _item = new GameObject(name, typeof(RectTransform));
            RectTransform _rect = (RectTransform)_item.transform;
            _rect.SetParent(parent, false);
            _rect.sizeDelta = size;
            _rect.localPosition = localPosition;
            Image _image = _item.AddComponent<Image>();
            _image.sprite = Resources.Load<Sprite>("Sprites/" + name);
            _item.SetActive(active);
            return _image;
        }

        /// <summary>
        /// A particle effect, hidden until played.
        /// </summary>
        public static ParticleSystem Effect(string name, Transform parent, Vector3 localPosition = default)
        {
            return Obj<ParticleSystem>(name, parent, localPosition, false);
        }

        /// <summary>
        /// Sets a private serialized field, as the scene file does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>
        /// A box collider of the size, for taps and drops.
        /// </summary>
        public static BoxCollider Box(GameObject item, Vector3 size)
        {
            BoxCollider _box = item.AddComponent<BoxCollider>();
            _box.size = size;
            return _box;
        }
    }
}
