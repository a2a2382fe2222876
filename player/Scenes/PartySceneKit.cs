/*
 * Builds, in code, the objects that party scenes share, and the pieces a party's own builder asks
 * for. Core makes the ground, the navigation bounds, input, the camera rig, the target manager and
 * a character prefab for each CharactersEnum value, then calls ClothManager and UI. UI in turn
 * calls UICanvas, CharacterList and Guide. Building, Box and Decorations are not called here:
 * Decorations reads DecorationContents and the icon lists that UI creates empty, and fills them
 * through Icons and Icon. Panel makes every bare RectTransform, and the clothes array passed to
 * Core drives both the cloth data and the character cards.
 */
using System;
using System.Collections.Generic;
using Party;
using SavingData;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The parts every party scene has, as its scene file sets them: the ground, the camera rig,
    /// input, the characters with their list, the UI with hearts and the guide, and buildings
    /// with their gift boxes. A party's builder adds its buildings, decorations and rewards.
    /// </summary>
    public static class PartySceneKit
    {
        /// <summary>
        /// These bounds in x and z serve both as the navigation area and as the camera rig's
        /// limits, so both are held to the same rectangle.
        /// </summary>
        public static readonly Vector3 GroundMin = new Vector3(-12, 0, -6);
        public static readonly Vector3 GroundMax = new Vector3(12, 0, 16);

        /// <summary>
        /// The party manager wired to the camera, input, characters and target manager, with the
        /// cloth manager and the UI; states gives the characters' Animators their states, and the
        /// list has a card for each character in each of the clothes (the first is the default).
        /// </summary>
        public static PartySceneManager Core<TCharacter, TController>(Action<Animator> states, CharacterClothesEnum[] clothes, out PartyUIManager ui) where TCharacter : PartyCharacter where TController : PartyCharacterAnimatorController
        {
            // A 30×1×30 box centred at (0, -0.5, 5) has its top at y 0 and spans x -15 to 15 and z
            // -10 to 20, which covers the GroundMin to GroundMax rectangle.
            GameObject _terrain = SceneKit.Obj(TagsName.Terrain, null, new Vector3(0, -0.5f, 5));
            _terrain.tag = TagsName.Terrain;
            SceneKit.Box(_terrain, new Vector3(30, 1, 30));
            NavMesh.AreaMin = GroundMin;
            NavMesh.AreaMax = GroundMax;
            PartySceneManager _manager = SceneKit.Obj<PartySceneManager>("PartySceneManager");
            // Made before the event system, so TouchScript sees the fingers first, as in Unity.
            _manager.InputManager = SceneKit.Obj<PartyInputManager>("InputManager");
            _manager.InputManager.DragGesture = _manager.InputManager.gameObject.AddComponent<ScreenTransformGesture>();
            SceneKit.Events();

            PartyCameraController _rig = SceneKit.Obj<PartyCameraController>("CameraRig");
            _rig.MainCamera = SceneKit.MainCamera(new Vector3(0, 12, -16), false, 40);
            _rig.MainCamera.transform.SetParent(_rig.transform, false);
            // Parenting without keeping world position leaves the camera at (0, 12, -16) from the
            // rig. The pitch of 36.87° is atan(12 / 16), which aims the camera straight at the
            // rig's origin.
            _rig.MainCamera.transform.localEulerAngles = new Vector3(36.87f, 0, 0);
            _rig.StartPosition = SceneKit.Obj("CameraStart", null, new Vector3(0, 0, 2)).transform;
            _rig.MinPosition = GroundMin;
            _rig.MaxPosition = GroundMax;
            _manager.CameraController = _rig;
            _manager.TargetManager = SceneKit.Obj<PartyCharacterTargetManager>("TargetManager");

            PartyCharacterManager _characters = SceneKit.Obj<PartyCharacterManager>("CharacterManager");
            _characters.AnimHashs = _characters.gameObject.AddComponent<PartyCharacterAnimationHashs>();
            _characters.CharacterPrefab = new List<PartyCharacter>();
            // One prefab is made per CharactersEnum value, in the enum's order, each with the same
            // states callback and controller type.
            foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
            {
                _characters.CharacterPrefab.Add(Character<TCharacter, TController>(_type, states));
            }
            _manager.CharacterManager = _characters;
            // The cloth manager and the UI are made after the characters. The UI is handed back
            // through the out parameter and is not stored on the manager here.
            ClothManager(clothes);
            ui = UI(clothes);
            return _manager;
        }

        /// <summary>
        /// The cloth manager with each character's clothes; the first, the default, has no model.
        /// </summary>
        public static void ClothManager(CharacterClothesEnum[] clothes)
        {
            // Both lists get one item per character and cloth, made by separate Cloth calls so the
            // lists share no item. With 4 characters and 2 clothes each list holds 8 items, and
            // the 4 for clothes[0] have a null Cloth.
            PartyPlayerClothesData _clothes = ScriptableObject.CreateInstance<PartyPlayerClothesData>();
            _clothes.HighClothes = new List<PartyPlayerClothItem>();
            _clothes.LowClothes = new List<PartyPlayerClothItem>();
            foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
            {
                for (int i = 0; i < clothes.Length; i++)
                {
                    _clothes.HighClothes.Add(Cloth(_type, clothes[i], i > 0));
                    _clothes.LowClothes.Add(Cloth(_type, clothes[i], i > 0));
                }
            }
            SceneKit.Obj<PartyCharacterClothManager>("ClothManager").ClothesData = _clothes;
        }

        /// <summary>
        /// A character prefab: its Animator, agent, collider, billboard, hat place, hand, shadow and
        /// eat effect.
        /// </summary>
        private static PartyCharacter Character<TCharacter, TController>(CharactersEnum type, Action<Animator> states) where TCharacter : PartyCharacter where TController : PartyCharacterAnimatorController
        {
            TCharacter _character = SceneKit.Obj<TCharacter>(type.ToString());
            _character.CharacterType = type;
            _character.gameObject.layer = LayerMask.NameToLayer(LayersName.Player);
            // The 0.8×1.6×0.8 box is raised by half its height, so it rests on the character's
            // origin at y 0 and reaches 1.6, where HatParent is placed.
            SceneKit.Box(_character.gameObject, new Vector3(0.8f, 1.6f, 0.8f)).center = new Vector3(0, 0.8f, 0);
            _character.CharacterAgent = _character.gameObject.AddComponent<NavMeshAgent>();
            // The controller is added to the character's own object, so the
            // AnimController.transform used below for the hat and hand is the character's root,
            // not the Model child.
            _character.AnimController = _character.gameObject.AddComponent<TController>();
            _character.AnimController.CharacterAnimator = SceneKit.Obj<Animator>("Model", _character.transform);
            Animator _animator = _character.AnimController.CharacterAnimator;
            // The states every party character has, that PartyCharacterAnimatorController drives.
            _animator.AddState("Idle", 1, true);
            _animator.AddState("走", 1, true, "走");
            _animator.AddState("拿起", 1, true, "PickUp");
            _animator.AddState("欢呼", 1, true, "欢呼");
            // The party's own states are added after the four shared ones.
            states(_animator);
            _character.HatParent = SceneKit.Obj("HatParent", _character.AnimController.transform, new Vector3(0, 1.6f, 0)).transform;
            _character.RightHand = SceneKit.Obj("RightHand", _character.AnimController.transform, new Vector3(0.4f, 0.8f, 0)).transform;
            _character.Shadow = SceneKit.Obj("Shadow", _character.transform);
            _character.BillBoard = SceneKit.Obj<PartyCharacterBillboard>("BillBoard", _character.transform, new Vector3(0, 2.5f, 0), false);
            SceneKit.Set(_character, "EatEffect", SceneKit.Effect("EatEffect", _character.transform));
            // The prefab list keeps the PartyCharacter found on the object that Host.AsAsset
            // returns, not _character itself.
            return Host.AsAsset(_character.gameObject).GetComponent<PartyCharacter>();
        }

        private static PartyPlayerClothItem Cloth(CharactersEnum type, CharacterClothesEnum cloth, bool model)
        {
            PartyPlayerClothItem _item = new PartyPlayerClothItem();
            _item.PlayerType = type;
            _item.ClothType = cloth;
            // Only items with model true get an object, named by the two enum names joined with an
            // underscore and passed through Host.AsAsset; the default cloth gets null.
            _item.Cloth = model ? Host.AsAsset(SceneKit.Obj(type + "_" + cloth)) : null;
            return _item;
        }

        /// <summary>
        /// The UI camera and canvas with the character list, the hearts counter, the building UI,
        /// the cheer effect, the decorations strip and the guide finger.
        /// </summary>
        private static PartyUIManager UI(CharacterClothesEnum[] clothes)
        {
            Camera _camera;
            Canvas _canvas = UICanvas(out _camera);
            PartyUIManager _ui = SceneKit.Obj<PartyUIManager>("PartyUIManager");
            _ui.UICamera = _camera;
            // AllUI and BuildingUI are zero-size panels that serve as parents; BuildingUI, which
            // holds the return button, is made inactive.
            _ui.AllUI = Panel("AllUI", _canvas.transform, Vector2.zero, Vector2.zero).gameObject;
            _ui.BuildingUI = Panel("BuildingUI", _ui.AllUI.transform, Vector2.zero, Vector2.zero, false).gameObject;
            _ui.ReturnButton = SceneKit.UIImage("ReturnButton", _ui.BuildingUI.transform, new Vector2(-600, 320), new Vector2(100, 100)).gameObject;
            _ui.CheerEffect = SceneKit.Effect("CheerEffect", _canvas.transform).gameObject;
            _ui.HeartItems = new List<PartyUIHeartItem>();
            // Ten hearts sit in a row 50 apart at y 330: i = 0 is at x -450 and i = 9 at x 0, each
            // a 45-unit frame over a 40-unit fill.
            for (int i = 0; i < 10; i++)
            {
                PartyUIHeartItem _heart = SceneKit.UIImage("Heart" + i, _ui.AllUI.transform, new Vector2(-450 + i * 50, 330), new Vector2(45, 45)).gameObject.AddComponent<PartyUIHeartItem>();
                _heart.BackgroundImage = _heart.GetComponent<Image>();
                _heart.FillImage = SceneKit.UIImage("Fill", _heart.transform, Vector2.zero, new Vector2(40, 40));
                _ui.HeartItems.Add(_heart);
            }
            // The flying heart is made at the root, not under the canvas. The
            // PartyUIHeartHeartObject and its trail are added to the object that Host.AsAsset
            // returns.
            _ui.HeartPrefab = Host.AsAsset(SceneKit.UIImage("FlyHeart", null, Vector2.zero, new Vector2(40, 40)).gameObject).AddComponent<PartyUIHeartHeartObject>();
            _ui.HeartPrefab.TrailingEffect = SceneKit.Effect("Trail", _ui.HeartPrefab.transform);
            // The card list hangs from the canvas, while its switch button goes under AllUI.
            _ui.CharacterSelectUI = CharacterList<PartyUICharacterSelectUIItem>(_canvas.transform, _ui.AllUI.transform, clothes);

            _ui.DecorationManager = SceneKit.Obj<PartyUIDecorationManager>("DecorationManager", _canvas.transform);
            _ui.DecorationManager.DecorationContents = Panel("DecorationContents", _ui.DecorationManager.transform, new Vector2(-400, 250), Vector2.zero);
            // All five icon lists start empty here; Decorations fills them when it is given this
            // manager.
            _ui.DecorationManager.DecorationList = new List<PartyUIDecorationItem>();
            _ui.DecorationManager.FoodList = new List<PartyUIDecorationItem>();
            _ui.DecorationManager.FruitList = new List<PartyUIDecorationItem>();
            _ui.DecorationManager.ItemList = new List<PartyUIDecorationItem>();
            _ui.DecorationManager.DrinkList = new List<PartyUIDecorationItem>();

            Guide(_canvas.transform);
            return _ui;
        }

        /// <summary>
        /// The UI camera and its canvas, scaled to a screen 768 high.
        /// </summary>
        public static Canvas UICanvas(out Camera camera)
        {
            // The camera is placed 1000 back along z. Its orthographic size of 384 is half of 768,
            // the height the scaler below works to.
            camera = SceneKit.Obj<Camera>("UICamera", null, new Vector3(0, 0, -1000));
            camera.orthographic = true;
            camera.orthographicSize = 384;
            Canvas _canvas = SceneKit.OverlayCanvas("UICanvas");
            _canvas.renderMode = RenderMode.ScreenSpaceCamera;
            _canvas.worldCamera = camera;
            CanvasScaler _scaler = _canvas.gameObject.AddComponent<CanvasScaler>();
            _scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // The reference width keeps the project's aspect ratio at a height of 768; for a 16:9
            // setting it is 768 × 16 / 9 ≈ 1365.3. A match of 1 scales by height alone, so on
            // other aspects the usable width changes and the height does not.
            _scaler.referenceResolution = new Vector2(768f * ProjectSettings.ScreenWidth / ProjectSettings.ScreenHeight, 768);
            _scaler.matchWidthOrHeight = 1;
            return _canvas;
        }

        /// <summary>
        /// The guide's finger and spotlight mask.
        /// </summary>
        public static PartyGuideManager Guide(Transform canvas)
        {
            PartyGuideManager _guide = SceneKit.Obj<PartyGuideManager>("GuideManager", canvas);
            _guide.GuideFunger = SceneKit.UIImage("GuideFinger", _guide.transform, Vector2.zero, new Vector2(80, 80), false).gameObject.AddComponent<PartyGuideFinger>();
            _guide.GuideFunger.FingerAnimator = _guide.GuideFunger.gameObject.AddComponent<Animator>();
            _guide.MaskImage = SceneKit.UIImage("GuideMask", _guide.transform, Vector2.zero, new Vector2(200, 200), false);
            return _guide;
        }

        /// <summary>
        /// The list that slides in from the right edge, one card per character and outfit, and its
        /// switch button with the count of characters that may still come.
        /// </summary>
        public static PartyUICharacterSelectUI CharacterList<TItem>(Transform canvas, Transform allUI, CharacterClothesEnum[] clothes) where TItem : PartyUICharacterSelectUIItem
        {
            // The x is half the reference width from UICanvas, which is the canvas's right edge.
            // Because the List's pivot is at its left middle, the 1000-wide list starts there and
            // extends to the right.
            PartyUICharacterSelectUI _list = Panel("CharacterSelectUI", canvas, new Vector2(768f * ProjectSettings.ScreenWidth / ProjectSettings.ScreenHeight / 2, -290), Vector2.zero).gameObject.AddComponent<PartyUICharacterSelectUI>();
            _list.SwitchButton = SceneKit.UIImage("SwitchButton", allUI, new Vector2(600, -200), new Vector2(100, 100)).gameObject;
            _list.CharacterNumber = Panel("CharacterNumber", _list.SwitchButton.transform, new Vector2(0, 60), new Vector2(60, 30)).gameObject.AddComponent<Text>();
            _list.ListTransform = Panel("List", _list.transform, Vector2.zero, new Vector2(1000, 140), false, new Vector2(0, 0.5f));
            _list.ItemScrollRect = SceneKit.UIImage("Scroll", _list.ListTransform, Vector2.zero, new Vector2(1000, 140)).gameObject.AddComponent<ScrollRect>();
            _list.ItemScrollRectTransform = (RectTransform)_list.ItemScrollRect.transform;
            // The scroll view's left-middle pivot and zero local position line its left edge up
            // with the List's origin. It scrolls only sideways and is clamped at the ends of its
            // content.
            _list.ItemScrollRectTransform.pivot = new Vector2(0, 0.5f);
            _list.ItemScrollRectTransform.localPosition = Vector3.zero;
            _list.ItemScrollRect.vertical = false;
            _list.ItemScrollRect.movementType = ScrollRect.MovementType.Clamped;
            _list.ContentTransform = Panel("Content", _list.ItemScrollRectTransform, Vector2.zero, Vector2.zero);
            // Content is anchored at the left middle of the scroll view and starts with zero size.
            _list.ContentTransform.anchorMin = _list.ContentTransform.anchorMax = new Vector2(0, 0.5f);
            _list.ItemScrollRect.content = _list.ContentTransform;

            // The card prefab is made inside Content. Each card has a front and a back image, a
            // parent for a character model and a select icon.
            _list.ItemPrefab = Panel("Item", _list.ContentTransform, Vector2.zero, new Vector2(128, 128)).gameObject.AddComponent<TItem>();
            _list.ItemPrefab.FrontImage = SceneKit.UIImage("Front", _list.ItemPrefab.transform, Vector2.zero, new Vector2(120, 120)).gameObject;
            _list.ItemPrefab.BackImage = SceneKit.UIImage("Back", _list.ItemPrefab.transform, Vector2.zero, new Vector2(120, 120), false).gameObject;
            _list.ItemPrefab.CharacterParent = Panel("CharacterParent", _list.ItemPrefab.transform, Vector2.zero, Vector2.zero);
            _list.ItemPrefab.SelectIcon = SceneKit.UIImage("SelectIcon", _list.ItemPrefab.transform, Vector2.zero, new Vector2(60, 60), false);

            _list.PlayerOrderData = ScriptableObject.CreateInstance<PartyPlayerOrderData>();
            List<PartyPlayerOrderData.PlayerWithCloth> _order = new List<PartyPlayerOrderData.PlayerWithCloth>();
            _list.Characters = new List<PartyUICharacterSelectUICharacter>();
            // The order is cloth-major: every character in clothes[0], then every character in
            // clothes[1], and so on. With two clothes and characters X and Y, the order is X and Y
            // in the first cloth, then X and Y in the second.
            foreach (CharacterClothesEnum _cloth in clothes)
            {
                foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
                {
                    PartyPlayerOrderData.PlayerWithCloth _card = new PartyPlayerOrderData.PlayerWithCloth();
                    _card.CharacterType = _type;
                    _card.CharacterCloth = _cloth;
                    _order.Add(_card);
                }
            }
            // There is one display model per character, not per card. Each is made at the root,
            // and the list keeps the component found on the object that Host.AsAsset returns.
            foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
            {
                PartyUICharacterSelectUICharacter _model = Panel(_type.ToString(), null, Vector2.zero, Vector2.zero).gameObject.AddComponent<PartyUICharacterSelectUICharacter>();
                _model.CharacterType = _type;
                _model.CharacterAnimator = SceneKit.Obj<Animator>("Model", _model.transform);
                _model.HideObject = new List<GameObject> { SceneKit.Obj("Body", _model.CharacterAnimator.transform) };
                _model.HatObject = new List<GameObject> { SceneKit.Obj("Hat", _model.CharacterAnimator.transform) };
                _list.Characters.Add(Host.AsAsset(_model.gameObject).GetComponent<PartyUICharacterSelectUICharacter>());
            }
            _list.PlayerOrderData.PlayerOrder = _order.ToArray();
            return _list;
        }

        /// <summary>
        /// A building of type T: its collider, model, camera view, loop audio and play positions
        /// with their effects, in a row in front of it.
        /// </summary>
        public static T Building<T>(PartyBuildingEnum type, Vector3 position, int seats) where T : PartyBuildingItem
        {
            T _building = SceneKit.Obj<T>(type.ToString(), null, position);
            _building.BuildingType = type;
            _building.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
            // The 4×2×1.5 box is raised by 1, so it stands on the building's origin, on the
            // EventTrigger layer set just above.
            SceneKit.Box(_building.gameObject, new Vector3(4, 2, 1.5f)).center = new Vector3(0, 1, 0);
            _building.BuildingObject = SceneKit.Obj("BuildingObject", _building.transform);
            // EnterCamera sits 5 up and 8 toward -z from the building.
            _building.EnterCameraTransform = SceneKit.Obj("EnterCamera", _building.transform, new Vector3(0, 5, -8)).transform;
            _building.BuildingLoopAudio = _building.gameObject.AddComponent<AudioSource>();
            // The clip is looked up by the building type's enum name under Sounds/Building. It is
            // set to loop and not to play on awake.
            _building.BuildingLoopAudio.clip = Resources.Load<AudioClip>("Sounds/Building/" + type);
            _building.BuildingLoopAudio.loop = true;
            _building.BuildingLoopAudio.playOnAwake = false;
            _building.TipObjects = new List<Transform> { _building.BuildingObject.transform };
            _building.PlayPosition = new List<Transform>();
            _building.PositionEffects = new ParticleSystem[seats];
            // Seats sit 1.5 apart in a row 2 toward -z, centred on the building: 3 seats give x
            // -1.5, 0 and 1.5, and 4 give -2.25, -0.75, 0.75 and 2.25. PlayPosition[i] and
            // PositionEffects[i] match by index, each effect a child of its seat; with 0 seats
            // both stay empty.
            for (int i = 0; i < seats; i++)
            {
                _building.PlayPosition.Add(SceneKit.Obj("PlayPosition" + i, _building.transform, new Vector3((i - (seats - 1) / 2f) * 1.5f, 0, -2)).transform);
                _building.PositionEffects[i] = SceneKit.Effect("PositionEffect", _building.PlayPosition[i]);
            }
            return _building;
        }

        /// <summary>
        /// The gift box that stands in the locked building's place and shows the hearts it needs.
        /// </summary>
        public static PartyBuildingBox Box(PartyBuildingItem building)
        {
            // The box is a root object at the building's world position, named after the building
            // with Box appended. The building gets its reference to the box at the end.
            PartyBuildingBox _box = SceneKit.Obj<PartyBuildingBox>(building.name + "Box", null, building.transform.position);
            // A 1.5 cube raised by 0.75, so its base sits at the box's origin.
            SceneKit.Box(_box.gameObject, new Vector3(1.5f, 1.5f, 1.5f)).center = new Vector3(0, 0.75f, 0);
            _box.BoxAnimator = SceneKit.Obj<Animator>("Model", _box.transform);
            _box.BoxAnimator.AddState("Idle", 1, true);
            _box.BoxAnimator.AddState("Open", 1, true, "Open");
            _box.BoxAnimator.AddState("Shake", 0.5f, false, "Shake");
            _box.OpenEffect = SceneKit.Effect("OpenEffect", _box.transform);
            _box.HeartPosition = SceneKit.Obj("HeartPosition", _box.transform, new Vector3(0, 1.5f, 0)).transform;
            // NumberText is an array of one TextMesh, placed 0.8 toward -z from the box's middle.
            _box.NumberText = new[] { SceneKit.Obj<TextMesh>("Number", _box.transform, new Vector3(0, 1, -0.8f)) };
            _box.CrystalHeartTransform = SceneKit.Obj("CrystalHeart", _box.transform, new Vector3(0, 2, 0)).transform;
            _box.CrystalHeartEffect = SceneKit.Effect("CrystalHeartEffect", _box.CrystalHeartTransform);
            building.BuildingBox = _box;
            return _box;
        }

        /// <summary>
        /// A UI rectangle without a picture.
        /// </summary>
        public static RectTransform Panel(string name, Transform parent, Vector2 position, Vector2 size, bool active = true, Vector2? pivot = null)
        {
            // A new RectTransform has both anchors at the centre, so sizeDelta here is the full
            // size. localPosition is set after SetParent, so it is relative to the parent; a null
            // parent makes a root object.
            RectTransform _rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
            _rect.SetParent(parent, false);
            _rect.pivot = pivot ?? new Vector2(0.5f, 0.5f);
            _rect.sizeDelta = size;
            _rect.localPosition = position;
            _rect.gameObject.SetActive(active);
            return _rect;
        }

        /// <summary>
        /// An icon of the decorations strip for each thing the supermarket sells, and the places
        /// in the party each kind flies to: decorations round the stage, snacks (props of TFood)
        /// on the counter, toys, fruit and drinks on the ground.
        /// </summary>
        public static void Decorations<TFood>(PartyUIDecorationManager icons, Transform counter) where TFood : PartyDragObject
        {
            PartyItemPositionManager _places = SceneKit.Obj<PartyItemPositionManager>("ItemPositionManager");
            _places.DecorationPositions = new List<PartyDecorationPosition>();
            // Each DecorateType value other than None gets one place at z 15 and x equal to its
            // value minus 8, so a value of 10 lands at x 2. It also gets one icon in the
            // decoration list.
            foreach (DecorateType _type in Enum.GetValues(typeof(DecorateType)))
            {
                if (_type != DecorateType.None)
                {
                    PartyDecorationPosition _place = new PartyDecorationPosition();
                    _place.DecorationType = _type;
                    _place.Positions = Places(_type.ToString(), null, new Vector3((int)_type - 8, 0, 15), 1);
                    _places.DecorationPositions.Add(_place);
                    // The lambda captures this iteration's _type, and Icon calls it at once,
                    // before the loop moves on.
                    Icon<TFood>(icons.DecorationList, icons, _type.ToString(), x => x.DecorationType = _type);
                }
            }
            PartyFoodPosition _food = new PartyFoodPosition();
            // Each kind gets one position entry, whose type list holds every value Icons made an
            // icon for, in Enum.GetValues order.
            _food.FoodType = Icons<SnackType, TFood>(icons.FoodList, icons, (x, type) => x.FoodType = type);
            // The 4 snack places are children of the counter, 0.6 apart from its origin: x 0, 0.6,
            // 1.2 and 1.8.
            _food.Positions = Places("Food", counter, Vector3.zero, 4, 0.6f);
            _places.FoodPositions = new List<PartyFoodPosition> { _food };
            PartyItemPosition _toys = new PartyItemPosition();
            _toys.ItemType = Icons<ToyType, TFood>(icons.ItemList, icons, (x, type) => x.ItemType = type);
            // Toys take 4 places from (-9, 0, 10), fruit 2 from (4, 0, 10) and drinks 1 at (8, 0,
            // 10), each a root object 1 apart.
            _toys.Positions = Places("Toy", null, new Vector3(-9, 0, 10), 4);
            _places.ItemPositions = new List<PartyItemPosition> { _toys };
            PartyFruitPosition _fruit = new PartyFruitPosition();
            _fruit.FuiteType = Icons<FruitType, TFood>(icons.FruitList, icons, (x, type) => x.Fruit = type);
            _fruit.Positions = Places("Fruit", null, new Vector3(4, 0, 10), 2);
            _places.FruitPositions = new List<PartyFruitPosition> { _fruit };
            PartyDrinkPosition _drink = new PartyDrinkPosition();
            _drink.DrinkType = Icons<Beverage, TFood>(icons.DrinkList, icons, (x, type) => x.DrinkType = type);
            _drink.Positions = Places("Drink", null, new Vector3(8, 0, 10), 1);
            _places.DrinkPositions = new List<PartyDrinkPosition> { _drink };
        }

        /// <summary>
        /// An icon for each value of the enum but None; returns those values.
        /// </summary>
        private static List<T> Icons<T, TFood>(List<PartyUIDecorationItem> list, PartyUIDecorationManager icons, Action<PartyUIDecorationItem, T> setType) where T : Enum where TFood : PartyDragObject
        {
            List<T> _types = new List<T>();
            foreach (T _type in Enum.GetValues(typeof(T)))
            {
                // T can be any enum here, so None is matched by name; an enum with no value named
                // None gets an icon for every value.
                if (_type.ToString() != "None")
                {
                    _types.Add(_type);
                    Icon<TFood>(list, icons, _type.ToString(), x => setType(x, _type));
                }
            }
            return _types;
        }

        private static void Icon<TFood>(List<PartyUIDecorationItem> list, PartyUIDecorationManager icons, string name, Action<PartyUIDecorationItem> setType) where TFood : PartyDragObject
        {
            PartyUIDecorationItem _icon = SceneKit.UIImage(name, icons.DecorationContents, Vector2.zero, new Vector2(100, 100), false).gameObject.AddComponent<PartyUIDecorationItem>();
            _icon.IconImage = _icon.GetComponent<Image>();
            // All five type fields are reset to None before setType sets one, so the food test
            // below passes only for snack icons.
            _icon.DecorationType = DecorateType.None;
            _icon.FoodType = SnackType.None;
            _icon.ItemType = ToyType.None;
            _icon.Fruit = FruitType.None;
            _icon.DrinkType = Beverage.None;
            setType(_icon);
            // Every icon gets its own fly effect, made at the root and passed through
            // Host.AsAsset.
            _icon.FlyEffectPrefab = Host.AsAsset(SceneKit.Effect("FlyEffect", null).gameObject).GetComponent<ParticleSystem>();
            _icon.ItemPrefab = SceneKit.Obj(name);
            // Only snack items get a TFood component, the EventTrigger layer and a 0.5 box. Other
            // items stay plain objects named after their type.
            if (_icon.FoodType != SnackType.None)
            {
                _icon.ItemPrefab.AddComponent<TFood>();
                _icon.ItemPrefab.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
                SceneKit.Box(_icon.ItemPrefab, new Vector3(0.5f, 0.5f, 0.5f));
            }
            // The item goes through Host.AsAsset only after its components are added.
            Host.AsAsset(_icon.ItemPrefab);
            list.Add(_icon);
        }

        /// <summary>
        /// Places spacing apart in a row from start.
        /// </summary>
        private static List<GameObject> Places(string name, Transform parent, Vector3 start, int count, float spacing = 1)
        {
            // Place i sits at start plus i × spacing in x and is named name + "Place" + i. A count
            // of 0 gives an empty list.
            List<GameObject> _places = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                _places.Add(SceneKit.Obj(name + "Place" + i, parent, start + new Vector3(i * spacing, 0, 0)));
            }
            return _places;
        }
    }
}
