/*
 * Builds the supermarket scene in code from one static entry point, with no scene asset. The
 * manager object gets the data, image, hide, fruit and fly components. The player gets its
 * animator and a camera that rides at its side. A closed aisle curve passes three shelf sections,
 * and an overlay canvas holds the arrows and four list rows. The fruit stand, bags and shelves
 * place one item per type found in SubSceneManager.m_partyLists. Order matters: the camera, the
 * sliders and the bags manager must exist before the lines that hand them on or parent objects to
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DraveTia;
using Shopping;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The supermarket: the aisle curve and its three sections, the character with the camera at
    /// its side, the fruit stand and its bags, the snack, toy and decoration shelves for the lists
    /// the SubSceneManager holds, the arrows, the shopping list and the way out.
    /// </summary>
    public static class SupermarketSceneBuilder
    {
        public static void Build()
        {
            SceneKit.Events();
            // SubSceneManager, GDataManager, DataProcess, ClickWrong, the image manager,
            // HideObject, SubFruitManager and FlyTo all sit on this one object.
            GameObject _managerObject = SceneKit.Obj("SubSceneManager");
            SubSceneManager _manager = _managerObject.AddComponent<SubSceneManager>();
            GDataManager _data = _managerObject.AddComponent<GDataManager>();
            _managerObject.AddComponent<DataProcess>();
            _managerObject.AddComponent<ClickWrong>();
            _manager.m_imageManager = _managerObject.AddComponent<UIImageManger>();
            // Each array holds one sprite per enum name, in the order Enum.GetNames gives (by
            // underlying value), so a sprite's index follows its name's place in the enum.
            _manager.m_imageManager.m_fruitSprite = Sprites<FruitType>();
            _manager.m_imageManager.m_snackSprite = Sprites<SnackType>();
            _manager.m_imageManager.m_toolSprite = Sprites<ToyType>();
            _manager.m_imageManager.m_decorateSprite = Sprites<DecorateType>();

            GameObject _player = SceneKit.Obj("Player");
            Animator _animator = _player.AddComponent<Animator>();
            _animator.AddState(ConstantTag.characterIdle, 1, true);
            _animator.AddState(ConstantTag.characterWalk, 1, true);
            _animator.AddState(ConstantTag.animalAgree);
            _animator.AddState(ConstantTag.animalShake);
            _manager.m_playerControl = _player.AddComponent<PlayerControl>();
            _manager.m_playerControl.m_currentPlayer = _player;
            _manager.m_playerControl.m_currentAnimator = _animator;
            _manager.m_playerControl.m_playerAnimator = _player.AddComponent<PlayerAnimator>();
            // The camera is parented with worldPositionStays false, so the position and angles
            // below are relative to the player and the camera moves with it.
            Camera _camera = SceneKit.MainCamera(Vector3.zero, false, 60);
            _camera.transform.SetParent(_player.transform, false);
            _camera.transform.localPosition = new Vector3(-5.0256f, 1.679f, -0.35618f);
            _camera.transform.localEulerAngles = new Vector3(9.944f, 84.135f, 0f);

            CurverManager _curver = SceneKit.Obj<CurverManager>("CurverManager");
            _curver.bezier = SceneKit.Obj<BezierCurve>("Aisle");
            // With a closed loop the fourth node joins back to the first, so the four points trace
            // a 16 by 24 rectangle: (0,0,0) to (0,0,24) to (-16,0,24) to (-16,0,0) and back.
            _curver.bezier.IsClosedLoop = true;
            foreach (Vector3 _point in new[] { Vector3.zero, new Vector3(0, 0, 24), new Vector3(-16, 0, 24), new Vector3(-16, 0, 0) })
            {
                _curver.bezier.AddNode().origin = _point;
            }
            _curver.m_camera = _camera.transform;
            HideObject _hide = _managerObject.AddComponent<HideObject>();
            // DownShelves sits at the middle of the x = -16 side, MiddleShelves at the middle of
            // the z = 24 side, and UpShelves at x 2, z 16.
            _hide.m_downObject = Section("DownShelves", new Vector3(-16, 0, 12));
            _hide.m_middleObject = Section("MiddleShelves", new Vector3(-8, 0, 24));
            _hide.m_upObject = Section("UpShelves", new Vector3(2, 0, 16));

            Canvas _canvas = SceneKit.OverlayCanvas("UICanvas");
            _curver.m_leftArrow = SceneKit.UIImage("LeftArrow", _canvas.transform, new Vector2(-780, -380), new Vector2(200, 200)).gameObject;
            _curver.m_rightArrow = SceneKit.UIImage("RightArrow", _canvas.transform, new Vector2(780, -380), new Vector2(200, 200)).gameObject;
            // Both arrows start at scale zero, so they are not visible until something scales them
            // up.
            _curver.m_leftArrow.transform.localScale = _curver.m_rightArrow.transform.localScale = Vector3.zero;
            // The array order is relied on: index 2, the weight row, goes to the fruit manager
            // below, and the row numbers 0, 1 and 3 passed to Shelf match the snack, tool and
            // decorate rows. The rows are 110 apart and 110 high, so they stack edge to edge.
            _manager.m_sliders = new BaseSlider[]
            {
                Row<SnackSlider, SnackAttribute, Shopping.SnacksMessage>("SnackRow", _canvas.transform, 470, _data),
                Row<ToolSlider, ToolAttribute, ItemToolMessage>("ToolRow", _canvas.transform, 360, _data),
                Row<WeightSlider, WeighAttribute, WeightMessage>("WeightRow", _canvas.transform, 250, _data),
                Row<DecorateSlider, DecorateAttribute, DecorateMessages>("DecorateRow", _canvas.transform, 140, _data),
            };

            SubFruitManager _fruit = _managerObject.AddComponent<SubFruitManager>();
            // A PhysicsRaycaster on the camera lets EventSystem pointer events reach 3D physics
            // colliders seen through it.
            _fruit.m_system = _camera.gameObject.AddComponent<PhysicsRaycaster>();
            _fruit.m_baseSlider = _manager.m_sliders[2];
            // Both targets are at x 2, z 0: the bag mouth at height 1.5 and the slot below it at
            // 0.5.
            _fruit.m_targetPoint = new[] { SceneKit.Obj("BagMouth", null, new Vector3(2, 1.5f, 0)).transform, SceneKit.Obj("BagSlot", null, new Vector3(2, 0.5f, 0)).transform };
            _fruit.m_bagsManager = SceneKit.Obj<BagsManager>("Bags");
            // The shelves hold what every party's list may want; the list shows the party's own.
            FruitType[] _fruits = SubSceneManager.m_partyLists.Values.SelectMany(x => x.Fruit).Distinct().ToArray();
            // Fruit i stands at z = -5 + 1.5i and its bag at z = -1.5 + 1.5i, so each bag is 3.5
            // further along z than its fruit; for example, i = 2 gives fruit at -2 and bag at 1.5.
            for (int i = 0; i < _fruits.Length; i++)
            {
                FruitClick _click = SceneKit.Obj<FruitClick>(_fruits[i].ToString(), null, new Vector3(2, 1, -5 + 1.5f * i));
                _click.m_type = _fruits[i];
                SceneKit.Box(_click.gameObject, Vector3.one * 0.8f);
                // Bags are parented to the bags manager, which is why it must be created first.
                // Each bag's name is the fruit name plus a suffix.
                FruitTag _bag = SceneKit.Obj<FruitTag>(_fruits[i] + "袋", _fruit.m_bagsManager.transform, new Vector3(2, 0, -1.5f + 1.5f * i));
                _bag.m_fruitTag = _fruits[i];
                SceneKit.Box(_bag.gameObject, Vector3.one);
                SceneKit.Obj("Mark", _bag.transform, Vector3.up, false);
            }
            // Snacks and decorations both start at z 2, with decorations one unit higher. Toys
            // start at z 5. Within a shelf, items step one unit along z.
            Shelf(SubSceneManager.m_partyLists.Values.SelectMany(x => x.Snack), 0, new Vector3(2, 1.5f, 2));
            Shelf(SubSceneManager.m_partyLists.Values.SelectMany(x => x.Toy), 1, new Vector3(2, 1.5f, 5));
            Shelf(SubSceneManager.m_partyLists.Values.SelectMany(x => x.Decorate), 3, new Vector3(2, 2.5f, 2));

            FlyTo _fly = _managerObject.AddComponent<FlyTo>();
            // All four transform lists are set to the same empty array.
            _fly.m_transform = _fly.m_packetTransform = _fly.m_basketTransform = _fly.m_nextToTransform = new Transform[0];
            _fly.m_leavePath = SceneKit.Obj<DOTweenPath>("LeavePath");
            _fly.m_leavePath.inspectorMode = DOTweenInspectorMode.OnlyPath;
            // The leave path starts near the origin and heads away along -z.
            _fly.m_leavePath.wps = new List<Vector3> { new Vector3(-1, 0, -1), new Vector3(-2, 0, -3), new Vector3(-2, 0, -6), new Vector3(-2, 0, -9) };
        }

        private static Sprite[] Sprites<T>() where T : Enum
        {
            // Sprites are loaded from "Sprites/" plus the enum name. Resources.Load returns null
            // for a missing name, and that slot stays null.
            return Enum.GetNames(typeof(T)).Select(x => Resources.Load<Sprite>("Sprites/" + x)).ToArray();
        }

        private static GameObject Section(string name, Vector3 position)
        {
            // The returned section is the parent of its Shelf child, so whoever receives it gets
            // the whole section.
            GameObject _section = SceneKit.Obj(name, null, position);
            SceneKit.Obj("Shelf", _section.transform);
            return _section;
        }

        /// <summary>
        /// A shelf of items, one of each type, the finger taps to pick for the list row.
        /// </summary>
        private static void Shelf<T>(IEnumerable<T> types, int row, Vector3 start) where T : Enum
        {
            // Distinct removes types that several parties share. Convert.ToInt32 yields the enum's
            // underlying value, which is what Item stores as m_type.
            T[] _types = types.Distinct().ToArray();
            for (int i = 0; i < _types.Length; i++)
            {
                Item(_types[i].ToString(), row, Convert.ToInt32(_types[i]), start + new Vector3(0, 0, i));
            }
        }

        /// <summary>
        /// A shelf item the finger taps to pick for the list row.
        /// </summary>
        private static void Item(string name, int row, int type, Vector3 position)
        {
            // m_row is the row's index in m_sliders, and m_type is the integer value of the item's
            // enum.
            ItemCallBack _item = SceneKit.Obj<ItemCallBack>(name, null, position);
            _item.m_row = row;
            _item.m_type = type;
            SceneKit.Box(_item.gameObject, Vector3.one * 0.8f);
        }

        /// <summary>
        /// A list row of three entries; each entry's single-item node has one picture with its tick.
        /// </summary>
        private static S Row<S, A, M>(string name, Transform parent, float y, GDataManager data) where S : BaseSlider where A : UiAttribute where M : MonoBehaviour
        {
            // The row is centred at x 400 and given height y, with a size of 400 by 110.
            S _row = SceneKit.UIImage(name, parent, new Vector2(400, y), new Vector2(400, 110)).gameObject.AddComponent<S>();
            _row.m_baseData = data;
            A[] _entries = new A[3];
            for (int i = 0; i < _entries.Length; i++)
            {
                // Entries sit at x 64.5, 195.5 and 326.5, each 120 wide, 131 apart. Each builds
                // the chain Entry, One, Picture, Tick, Mark.
                _entries[i] = SceneKit.UIImage("Entry" + i, _row.transform, new Vector2(64.5f + 131 * i, 0), new Vector2(120, 100)).gameObject.AddComponent<A>();
                Image _picture = SceneKit.UIImage("Picture", SceneKit.UIImage("One", _entries[i].transform, Vector2.zero, new Vector2(100, 100), false).transform, Vector2.zero, new Vector2(80, 80));
                SceneKit.UIImage("Mark", SceneKit.UIImage("Tick", _picture.transform, Vector2.zero, new Vector2(40, 40), false).transform, Vector2.zero, new Vector2(40, 40));
                // The message component goes on the One node, the picture's parent, and its sprite
                // list holds just that picture.
                M _message = _picture.transform.parent.gameObject.AddComponent<M>();
                SceneKit.Set(_message, "m_spriteList", new[] { _picture });
                SceneKit.Set(_entries[i], "m_nodeTwo", _message);
            }
            // The fields are filled by name, so renaming m_spriteList, m_nodeTwo or
            // m_fruitAttributeList in those classes breaks these lines.
            SceneKit.Set(_row, "m_fruitAttributeList", _entries);
            return _row;
        }
    }
}
