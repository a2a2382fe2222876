/*
 * Builds the town scene in code and wires most of its parts into one MainSceneManager: the camera
 * controller, the car, the supermarket position and its cloud, and a list of party places. Place
 * makes each party place with its building, lock tree, decorations, effects and an animated
 * character. It then calls Path twice for the car's route to the supermarket and back, and both
 * routes share one corner point. A separate overlay canvas holds the UI manager's return button.
 */
using System.Collections.Generic;
using MainScene;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The town: the beach and Halloween party places, the supermarket with its cloud, the car,
    /// the camera and the return button.
    /// </summary>
    public static class MainSceneBuilder
    {
        /// <summary>
        /// The supermarket marker, the cloud and the end or start of both car paths all take this
        /// value, so moving it moves them together.
        /// </summary>
        public static readonly Vector3 SupermarketPosition = new Vector3(5, -3, 0);

        public static void Build()
        {
            Camera _camera = SceneKit.MainCamera(new Vector3(0, 0, -10), true, 6);
            MainSceneCameraController _cameraController = _camera.gameObject.AddComponent<MainSceneCameraController>();
            SceneKit.Events();

            MainSceneManager _manager = SceneKit.Obj<MainSceneManager>("MainSceneManager");
            _manager.CameraController = _cameraController;
            _manager.Car = SceneKit.Obj<MainSceneCar>("Car");
            _manager.SupermarketPosition = SceneKit.Obj("Supermarket", null, SupermarketPosition).transform;
            // The cloud is offset one unit in z from the supermarket, toward the camera's z of
            // -10.
            MainSceneSupermarketCloud _cloud = SceneKit.Obj<MainSceneSupermarketCloud>("SupermarketCloud", null, SupermarketPosition + new Vector3(0, 0, -1));
            // The start is read back from the cloud so the end can be derived from it, 6 units
            // straight up: if the cloud lands at (5, -3, -1), it ends at (5, 3, -1).
            _cloud.CloudStartPosition = _cloud.transform.localPosition;
            _cloud.CloudEndPosition = _cloud.CloudStartPosition + new Vector3(0, 6, 0);
            _manager.SupermarketCloud = _cloud;
            _manager.PartyPlaces = new List<MainScenePartyPlace>
            {
                Place(PartyTypeEnum.沙滩派对, new Vector3(-6, -1, 0)),
                Place(PartyTypeEnum.万圣节派对, new Vector3(1, 2, 0)),
            };

            Canvas _canvas = SceneKit.OverlayCanvas("UICanvas");
            MainSceneUIManager _ui = SceneKit.Obj<MainSceneUIManager>("MainSceneUIManager");
            _ui.ReturnButton = SceneKit.UIImage("ReturnButton", _canvas.transform, new Vector2(-860, 440), new Vector2(120, 120));
        }

        /// <summary>
        /// A party place named after its party, with its paths to and from the supermarket.
        /// </summary>
        private static MainScenePartyPlace Place(PartyTypeEnum party, Vector3 position)
        {
            MainScenePartyPlace _place = SceneKit.Obj<MainScenePartyPlace>(party.ToString(), null, position);
            SceneKit.Box(_place.gameObject, new Vector3(3, 3, 1));
            _place.PartyType = party;
            _place.PartyBuilding = SceneKit.Obj("PartyBuilding", _place.transform);
            _place.PartyLockTree = SceneKit.Obj("PartyLockTree", _place.transform, new Vector3(0, 0, -0.5f));
            _place.PartyDecorativeItems = new List<GameObject>
            {
                SceneKit.Obj("DecorativeItem1", _place.transform, new Vector3(-1, -1, 0)),
                SceneKit.Obj("DecorativeItem2", _place.transform, new Vector3(1, -1, 0)),
            };
            _place.UnlockEffect = SceneKit.Effect("UnlockEffect", _place.transform);
            _place.GuideClickEffect = SceneKit.Effect("GuideClickEffect", _place.transform);

            // The character is a child of the place, so the world position read below for the
            // paths follows the place.
            MainSceneCharacter _character = SceneKit.Obj<MainSceneCharacter>("SceneCharacter", _place.transform, new Vector3(1, -1.5f, -0.5f));
            _character.CharacterAnimator = _character.gameObject.AddComponent<Animator>();
            _character.CharacterAnimator.AddState("Base Layer.Idle", 1, true);
            _character.CharacterAnimator.AddState("Base Layer.Click", 1, false, "Click");
            _character.CharacterAnimator.AddState("Base Layer.Happy", 1, false, "Happy");
            _character.CharacterAnimator.AddState("Base Layer.Drive", 1, true, "Drive");
            _character.ChangeToCarEffect = SceneKit.Effect("ChangeToCarEffect", _character.transform);
            _place.SceneCharacter = _character;

            // Both paths pass through the same corner, which keeps the character's x and takes the
            // supermarket's y, so the route runs vertically and then horizontally. The return path
            // uses the same three points reversed. For a character at (-5, -2.5, -0.5) the points
            // are (-5, -2.5, -0.5), (-5, -3, 0) and (5, -3, 0).
            Vector3 _start = _character.transform.position;
            Vector3 _corner = new Vector3(_start.x, SupermarketPosition.y, 0);
            _place.SupermarketPath = Path("SupermarketPath", _place.transform, _start, _corner, SupermarketPosition);
            _place.ReturnPath = Path("ReturnPath", _place.transform, SupermarketPosition, _corner, _start);
            return _place;
        }

        /// <summary>
        /// Makes one child Point0, Point1 and so on per point, in the order given. World positions
        /// are set after parenting, so each point lands on its given coordinates whatever the
        /// parent's transform is.
        /// </summary>
        private static MainSceneCarPath Path(string name, Transform parent, params Vector3[] points)
        {
            MainSceneCarPath _path = SceneKit.Obj<MainSceneCarPath>(name, parent);
            _path.PathPoints = new List<Transform>();
            for (int i = 0; i < points.Length; i++)
            {
                GameObject _point = SceneKit.Obj("Point" + i, _path.transform);
                _point.transform.position = points[i];
                _path.PathPoints.Add(_point.transform);
            }
            return _path;
        }
    }
}
