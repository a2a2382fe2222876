/*
 * Builds the Halloween party scene. Build takes the core parts and UI from PartySceneKit.Core,
 * then makes the buildings: the juicer and the stage go straight into the party's list, and seven
 * more are boxed and listed as locked behind three hearts each, before the rewards and the walls
 * are set up. Item, Asset and Machine are shared helpers for the per-building methods. Photo needs
 * the UI's canvas, so it runs after Core, and BuildingsInParty is set only once the list holds all
 * nine buildings.
 */
using System;
using System.Collections.Generic;
using Party;
using Party.Halloween;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The Halloween party: the party's core parts with Halloween characters, the juicer and the
    /// stage open, the other buildings locked until hearts open them, the coconut milk, the walls
    /// and pillars round the room, the rewards and the places the supermarket's things fly to.
    /// </summary>
    public static class HalloweenPartySceneBuilder
    {
        private static readonly CharacterClothesEnum[] Costumes = { CharacterClothesEnum.南瓜装, CharacterClothesEnum.魔法装, CharacterClothesEnum.海盗装 };

        public static void Build()
        {
            PartyUIManager _ui;
            // CharacterStates is passed in to add the Halloween states, and the clothes list is
            // Default followed by the three costumes.
            PartySceneManager _manager = PartySceneKit.Core<HalloweenPartyCharacter, HalloweenPartyCharacterAnimatorController>(CharacterStates, new[] { CharacterClothesEnum.Default, Costumes[0], Costumes[1], Costumes[2] }, out _ui);
            _manager.CharacterManager.AnimHashs = _manager.CharacterManager.gameObject.AddComponent<HalloweenPartyCharacterAnimationHashs>();
            // One BubbleGum object is made, and the same one is given to every character prefab.
            GameObject _gum = Asset("BubbleGum");
            foreach (PartyCharacter _character in _manager.CharacterManager.CharacterPrefab)
            {
                ((HalloweenPartyCharacter)_character).CandyPrefab = _gum;
            }
            PartySceneKit.Decorations<HalloweenPartyFood>(_ui.DecorationManager, SceneKit.Obj("SnackTable", null, new Vector3(-4, 0.8f, 10)).transform);

            // The stage stands at the back centre (0, 0, 15), with the PartyStage, its Animator
            // and light under it.
            HalloweenPartyBuildingStage _stage = PartySceneKit.Building<HalloweenPartyBuildingStage>(PartyBuildingEnum.万圣节舞台, new Vector3(0, 0, 15), 1);
            _manager.Stage = SceneKit.Obj<PartyStage>("PartyStage", _stage.transform);
            _manager.Stage.StageAnimator = _manager.Stage.gameObject.AddComponent<Animator>();
            _manager.Stage.LightEffects = new[] { SceneKit.Effect("Light", _manager.Stage.transform) };
            // The juicer and the stage start the list and never enter LockedBuildings, so they are
            // the two open from the start.
            List<PartyBuildingItem> _buildings = new List<PartyBuildingItem> { Drinks(new Vector3(-7, 0, -3)), _stage };
            PartyHeartProgressManager _hearts = SceneKit.Obj<PartyHeartProgressManager>("HeartProgressManager");
            _hearts.LockedBuildings = new List<PartyHeartProgressUnlockBuildingData>();
            // The buildings form a 3 by 3 grid, x at -7, 0 and 7 and z at -3, 6 and 15; the photo
            // booth gets the parent of the UI's AllUI object as its canvas.
            foreach (PartyBuildingItem _building in new PartyBuildingItem[] { TV(new Vector3(0, 0, -3)), Train(new Vector3(7, 0, -3)), Toilet(new Vector3(-7, 0, 6)), Photo(new Vector3(0, 0, 6), _ui.AllUI.transform.parent), Gifts(new Vector3(7, 0, 6)), Candy(new Vector3(-7, 0, 15)), Dressing(new Vector3(7, 0, 15)) })
            {
                PartyHeartProgressUnlockBuildingData _data = new PartyHeartProgressUnlockBuildingData();
                _data.Building = _building;
                _data.BuildingType = _building.BuildingType;
                // Every locked building needs 3 hearts.
                _data.HeartNumber = 3;
                // Only the locked buildings go through PartySceneKit.Box; the open two do not.
                PartySceneKit.Box(_building);
                _hearts.LockedBuildings.Add(_data);
                _buildings.Add(_building);
            }
            _manager.BuildingsInParty = _buildings.ToArray();
            // One reward is a dance effect with no bowling buff (None), the other a bowling buff
            // with no dance effect (None), each at 3 hearts.
            _hearts.LockedItems = new List<PartyHeartProgressUnlockItemData> { Reward(PartyDanceEffectEnum.星星拖尾特效, BowlingBUFFType.None), Reward(PartyDanceEffectEnum.None, BowlingBUFFType.火球) };
            _hearts.ItemParent = SceneKit.Obj("RewardItems", null, new Vector3(0, 0, 14)).transform;
            _hearts.RewardEffect = SceneKit.Effect("RewardEffect", _hearts.ItemParent);
            _hearts.ItemCameraPosition = SceneKit.Obj("RewardCamera", null, new Vector3(0, 5, 4)).transform;
            _hearts.UnlockBuildingEffectPrefab = Asset("UnlockBuildingEffect").AddComponent<ParticleSystem>();
            _hearts.CheerAudio = Resources.Load<AudioClip>("Sounds/Background/欢呼");
            // The walls come last and are tied to no other part made here.
            Walls();
        }

        /// <summary>
        /// The Halloween characters' own Animator states, beside the shared ones the kit adds.
        /// </summary>
        private static void CharacterStates(Animator animator)
        {
            animator.AddState("吃东西", 2, false, "吃东西");
            // The fifth argument of 吃糖果 is the full path of 吹泡泡, which is added on the next line
            // under that same path.
            animator.AddState("吃糖果", 1, false, "吃糖果", "Base Layer.吃糖果.吹泡泡");
            animator.AddState("Base Layer.吃糖果.吹泡泡", 2);
            animator.AddState("Base Layer.玩.开心", 2);
            animator.AddState("Base Layer.玩.敲礼物.吓一跳", 2, false, "惊吓");
            foreach (string _play in new[] { "坐", "看电视", "拍照", "坐火车", "敲礼物" })
            {
                // Each of the five play states goes under Base Layer.玩, its fourth argument being
                // its name with &玩 added, e.g. 坐&玩.
                animator.AddState("Base Layer.玩." + _play, 1, true, _play + "&玩");
            }
        }

        /// <summary>
        /// A prop the finger taps or drags: a small box on the EventTrigger layer carrying T.
        /// </summary>
        private static T Item<T>(string name, Transform parent, Vector3 position, float size = 0.5f) where T : Component
        {
            GameObject _item = SceneKit.Obj(name, parent, position);
            // Every prop is put on the layer named by LayersName.EventTrigger.
            _item.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
            SceneKit.Box(_item, Vector3.one * size);
            // Looking for T first lets a component the object already has be returned instead of
            // added again, as for Item<Transform>, since every GameObject already has a Transform.
            T _component = _item.GetComponent<T>();
            return _component != null ? _component : _item.AddComponent<T>();
        }

        private static GameObject Asset(string name)
        {
            // The object is made at the origin with no parent, and what Host.AsAsset returns is
            // given back.
            return Host.AsAsset(SceneKit.Obj(name));
        }

        /// <summary>
        /// An Animator with a default state and a behaviour that reports entering and leaving
        /// each of the states the caller adds.
        /// </summary>
        private static Animator Machine(string name, Transform parent)
        {
            Animator _animator = SceneKit.Obj<Animator>(name, parent);
            _animator.AddState("Idle", 1, true);
            // The behaviour goes on Base Layer, so states added later on that layer come under it.
            _animator.AddBehaviour("Base Layer", ScriptableObject.CreateInstance<AnimationStateMachine>());
            return _animator;
        }

        /// <summary>
        /// The TV: its three programmes, the screen to tap and three snacks on the table.
        /// </summary>
        private static PartyBuildingItem TV(Vector3 position)
        {
            // The TV stands in the front row's centre, at (0, 0, -3).
            HalloweenPartyBuildingTelevision _tv = PartySceneKit.Building<HalloweenPartyBuildingTelevision>(PartyBuildingEnum.万圣节电视, position, 3);
            _tv.PartyTV = SceneKit.Obj<HalloweenPartyTV>("PartyTV", _tv.transform);
            _tv.PartyTV.TVItems = new List<HalloweenPartyTVItem>();
            foreach (PartyTVProgramType _type in Enum.GetValues(typeof(PartyTVProgramType)))
            {
                // One programme per PartyTVProgramType value, each hidden at first and each given
                // a TVTime of 10.
                HalloweenPartyTVItem _item = SceneKit.Obj<HalloweenPartyTVItem>(_type.ToString(), _tv.PartyTV.transform, default, false);
                _item.TVType = _type;
                _item.TVTime = 10;
                _tv.PartyTV.TVItems.Add(_item);
            }
            // The TV camera starts disabled.
            _tv.PartyTV.TVCamera = SceneKit.Obj<Camera>("TVCamera", _tv.PartyTV.transform, default, false);
            _tv.PartyTV.TVScreen = SceneKit.Obj("TVScreen", _tv.transform, new Vector3(1.3f, 1.6f, -1), false);
            _tv.PartyTV.TVEffect = SceneKit.Effect("TVEffect", _tv.transform);
            // The screen and its 0.8 click box share the local point (1.3, 1.6, -1), so tapping
            // the screen hits the box.
            _tv.TVClickObject = Item<Transform>("TVClickObject", _tv.transform, new Vector3(1.3f, 1.6f, -1), 0.8f).gameObject;
            _tv.Foods = new List<HalloweenPartyFood>();
            for (int i = 0; i < 3; i++)
            {
                // The snacks sit at x = -1.5, -0.5 and 0.5 on the table.
                _tv.Foods.Add(Item<HalloweenPartyFood>("Snack" + i, _tv.transform, new Vector3(i - 1.5f, 2.3f, -0.5f)));
            }
            return _tv;
        }

        /// <summary>
        /// The train with its lever beside it.
        /// </summary>
        private static PartyBuildingItem Train(Vector3 position)
        {
            HalloweenPartyBuildingTrain _train = PartySceneKit.Building<HalloweenPartyBuildingTrain>(PartyBuildingEnum.万圣节小火车, position, 3);
            _train.TrainAnimator = Machine("Train", _train.transform);
            // The train's loop state 开一圈 is added after Machine's Idle, with Run as its fourth
            // argument.
            _train.TrainAnimator.AddState("开一圈", 4, true, "Run");
            _train.TrainMoveEffect = SceneKit.Effect("TrainMoveEffect", _train.transform);
            // The lever is a 0.6 tap box 2.6 to the right of the train's origin; its Transform and
            // its GameObject are stored separately.
            _train.SpeedJoystickTransform = Item<Transform>("SpeedJoystick", _train.transform, new Vector3(2.6f, 0.5f, -1), 0.6f);
            _train.SpeedJoystick = _train.SpeedJoystickTransform.gameObject;
            return _train;
        }

        private static PartyBuildingItem Toilet(Vector3 position)
        {
            HalloweenPartyBuildingToilet _toilet = PartySceneKit.Building<HalloweenPartyBuildingToilet>(PartyBuildingEnum.万圣节厕所, position, 1);
            _toilet.Drape = SceneKit.Obj<SkinnedMeshRenderer>("Drape", _toilet.transform);
            // Blend shape 0 starts at 100.
            _toilet.Drape.SetBlendShapeWeight(0, 100);
            _toilet.ExitPosition = SceneKit.Obj("ExitPosition", _toilet.transform, new Vector3(2.5f, 0, -2.5f)).transform;
            // The toilet's ChangjingluPosition and ExitPosition use the same offsets as the photo
            // booth's.
            _toilet.ChangjingluPosition = SceneKit.Obj("ChangjingluPosition", _toilet.transform, new Vector3(0, 0, -1.5f)).transform;
            return _toilet;
        }

        /// <summary>
        /// The photo booth: the camera prop to tap, the camera that takes the picture and the
        /// picture that pops up on the UI.
        /// </summary>
        private static PartyBuildingItem Photo(Vector3 position, Transform canvas)
        {
            HalloweenPartyBuildingTakePicture _photo = PartySceneKit.Building<HalloweenPartyBuildingTakePicture>(PartyBuildingEnum.万圣节拍照, position, 1);
            _photo.ChangjingluPosition = SceneKit.Obj("ChangjingluPosition", _photo.transform, new Vector3(0, 0, -1.5f)).transform;
            _photo.ExitPosition = SceneKit.Obj("ExitPosition", _photo.transform, new Vector3(2.5f, 0, -2.5f)).transform;
            // The photo camera starts disabled, 5 behind the booth's origin.
            _photo.PhotoCamera = SceneKit.Obj<Camera>("PhotoCamera", _photo.transform, new Vector3(0, 1, -5), false);
            _photo.ScenePhotoPrefab = Asset("ScenePhoto");
            _photo.FlashEffect = SceneKit.Effect("FlashEffect", _photo.transform);
            _photo.CameraObject = Item<Transform>("CameraObject", _photo.transform, new Vector3(1.8f, 1, -3.5f), 0.6f).gameObject;
            _photo.UIPhoto = SceneKit.UIImage("UIPhoto", canvas, Vector2.zero, new Vector2(300, 300), false).gameObject.AddComponent<HalloweenPartyPhoto>();
            // The picture's Image is the one UIImage made on the same GameObject.
            _photo.UIPhoto.CharacterImage = _photo.UIPhoto.GetComponent<UnityEngine.UI.Image>();
            return _photo;
        }

        /// <summary>
        /// Three gift boxes in front of the three places, each with its hammer and its gifts,
        /// ghost and spring devil.
        /// </summary>
        private static PartyBuildingItem Gifts(Vector3 position)
        {
            HalloweenPartyBuildingGifts _gifts = PartySceneKit.Building<HalloweenPartyBuildingGifts>(PartyBuildingEnum.万圣节抽奖盒, position, 3);
            _gifts.GiftBox = new List<HalloweenPartyBuildingGiftItem>();
            // The two gift prefabs, the ghost and the spring devil are made once, and the same
            // objects and the same list are given to all three boxes.
            List<GameObject> _presents = new List<GameObject> { Asset("Gift0"), Asset("Gift1") };
            GameObject _ghost = Asset("Ghost");
            GameObject _devil = Asset("SpringDevil");
            for (int i = 0; i < 3; i++)
            {
                // Each box sits 1.2 in front (-z) of one of the building's play places, so
                // PlayPosition needs at least three entries once Building returns.
                HalloweenPartyBuildingGiftItem _box = SceneKit.Obj<HalloweenPartyBuildingGiftItem>("GiftBox" + i, _gifts.transform, _gifts.PlayPosition[i].localPosition + new Vector3(0, 0, -1.2f));
                _box.GiftBoxAnimator = SceneKit.Obj<Animator>("Box", _box.transform);
                _box.GiftBoxAnimator.AddState("Idle", 1, true);
                _box.GiftBoxAnimator.AddState("Open", 1, true, "Open");
                _box.HammerAnimator = Machine("Hammer", _box.transform);
                _box.HammerAnimator.AddState("锤", 1, false, "Play");
                // The hammer starts hidden.
                _box.HammerAnimator.gameObject.SetActive(false);
                _box.GiftPosition = Item<Transform>("GiftPosition" + i, _box.transform, new Vector3(0, 0.4f, 0), 0.8f).gameObject;
                _box.Gifts = _presents;
                _box.Ghost = _ghost;
                _box.SpringDevil = _devil;
                _box.HitEffect = SceneKit.Effect("HitEffect", _box.transform);
                _gifts.GiftBox.Add(_box);
            }
            return _gifts;
        }

        private static PartyBuildingItem Candy(Vector3 position)
        {
            HalloweenPartyBuildingCandyMachine _candy = PartySceneKit.Building<HalloweenPartyBuildingCandyMachine>(PartyBuildingEnum.万圣节糖果机, position, 3);
            _candy.CandyMachineAnimator = SceneKit.Obj<Animator>("Machine", _candy.transform);
            _candy.CandyMachineAnimator.AddState("Idle", 1, true);
            _candy.CandyMachineAnimator.AddState("Play", 1, false, "Play");
            // The tap box and the hidden candy ball share the local point (1.3, 1.6, -1).
            _candy.CandyMachineObject = Item<Transform>("CandyMachineObject", _candy.transform, new Vector3(1.3f, 1.6f, -1), 0.8f).gameObject;
            _candy.CandyParent = SceneKit.Obj("CandyParent", _candy.transform, new Vector3(-1.2f, 2.3f, -0.5f));
            _candy.CandyBall = SceneKit.Obj("CandyBall", _candy.transform, new Vector3(1.3f, 1.6f, -1), false);
            _candy.CandyPrefabs = new List<GameObject>();
            for (int i = 0; i < 2; i++)
            {
                // The two candy prefabs are made with no parent and each passes through
                // Host.AsAsset.
                _candy.CandyPrefabs.Add(Host.AsAsset(Item<HalloweenPartyBuildingCandyMachineCandy>("Candy" + i, null, Vector3.zero).gameObject));
            }
            // The effect sits under CandyParent, where the candy appears.
            _candy.ShowCandyEffect = SceneKit.Effect("ShowCandyEffect", _candy.CandyParent.transform);
            return _candy;
        }

        /// <summary>
        /// The dressing corner: a costume on each of its three hangers.
        /// </summary>
        private static PartyBuildingItem Dressing(Vector3 position)
        {
            HalloweenPartyBuildingDressing _dress = PartySceneKit.Building<HalloweenPartyBuildingDressing>(PartyBuildingEnum.万圣节服装, position, 3);
            // One change effect is made and shared by all three costumes.
            ParticleSystem _effect = Asset("ChangeClothEffect").AddComponent<ParticleSystem>();
            _dress.ClothPosition = new Transform[Costumes.Length];
            for (int i = 0; i < Costumes.Length; i++)
            {
                // The hangers stand at x = -1.2, 0 and 1.2, 2.3 up.
                _dress.ClothPosition[i] = SceneKit.Obj("ClothPosition" + i, _dress.transform, new Vector3(i * 1.2f - 1.2f, 2.3f, -0.5f)).transform;
                HalloweenPartyCloth _cloth = Item<HalloweenPartyCloth>(Costumes[i].ToString(), _dress.ClothPosition[i], Vector3.zero);
                _cloth.ClothType = Costumes[i];
                _cloth.ChangeClothEffect = _effect;
            }
            return _dress;
        }

        /// <summary>
        /// The juicer with its cup, two fruits, three bottles of the three colours and the coconut
        /// milk on the counter.
        /// </summary>
        private static PartyBuildingItem Drinks(Vector3 position)
        {
            HalloweenPartyBuildingDrinks _drinks = PartySceneKit.Building<HalloweenPartyBuildingDrinks>(PartyBuildingEnum.万圣节榨汁机, position, 3);
            HalloweenPartyBuildingDrinksJuicer _juicer = Item<HalloweenPartyBuildingDrinksJuicer>("Juicer", _drinks.transform, new Vector3(-1.2f, 2.6f, 0), 1);
            _juicer.JuicerAnimator = Machine("Model", _juicer.transform);
            // 关上 and 榨汁循环 each take as fifth argument the full path of the state added just after
            // it, making the chain 关上, 榨汁循环, 结束; 结束 has none.
            _juicer.JuicerAnimator.AddState("关上", 0.5f, false, "Start", "Base Layer.榨汁循环");
            _juicer.JuicerAnimator.AddState("榨汁循环", 1, false, null, "Base Layer.结束");
            _juicer.JuicerAnimator.AddState("结束", 0.5f);
            _juicer.FruitParent = SceneKit.Obj("FruitParent", _juicer.transform).transform;
            _juicer.Liquid = SceneKit.Obj<MeshRenderer>("Liquid", _juicer.transform, default, false);
            _juicer.LiquidFullValue = 1;
            _drinks.Juicer = _juicer;
            // One cup object is stored on both the drinks building and the juicer.
            _drinks.Cup = _juicer.Cup = Item<HalloweenPartyBuildingDrinksCup>("Cup", _drinks.transform, new Vector3(0, 2.3f, -0.5f));
            _drinks.Cup.Liquid = SceneKit.Obj<MeshRenderer>("Liquid", _drinks.Cup.transform, default, false);
            _drinks.Cup.FullValue = 1;
            _drinks.Cup.CanDragPos = new Vector3(0, 2.5f, -1.2f);
            Color[] _colours = { Color.red, Color.white };
            _drinks.FruitPosition = new Transform[2];
            for (int i = 0; i < 2; i++)
            {
                // The fruits stand at x = -1.8 and -1.1; fruit 0 gets red and fruit 1 white from
                // _colours.
                _drinks.FruitPosition[i] = SceneKit.Obj("FruitPosition" + i, _drinks.transform, new Vector3(i * 0.7f - 1.8f, 2.3f, -1)).transform;
                HalloweenPartyBuildingDrinksFruits _fruit = Item<HalloweenPartyBuildingDrinksFruits>("Fruit" + i, _drinks.FruitPosition[i], Vector3.zero);
                _fruit.FruitPrefab = Asset("FruitModel" + i);
                _fruit.FruitColor = _colours[i];
            }
            _drinks.DrinkParent = SceneKit.Obj("DrinkParent", _drinks.transform, new Vector3(1, 2.3f, -0.5f)).transform;
            for (int i = 0; i < 3; i++)
            {
                HalloweenPartyDrink _bottle = Item<HalloweenPartyDrink>("Bottle" + i, _drinks.DrinkParent, new Vector3(i * 0.6f, 0, 0));
                // Bottle i gets MaterialColor value i, 0 to 2, and stands 0.6 to the right of the
                // one before it under DrinkParent.
                _bottle.DrinkColor = (MaterialColor)i;
                _bottle.DrinkRenderer = _bottle.gameObject.AddComponent<MeshRenderer>();
            }
            _drinks.HideObject = SceneKit.Obj("HideObject", _drinks.transform, new Vector3(0, 3, 0));
            // The coconut milk is kept in no field; it lives only as a child of the drinks
            // building.
            Item<HalloweenPartyCoconutMilk>("CoconutMilk", _drinks.transform, new Vector3(2.6f, 1, -1.2f));
            return _drinks;
        }

        private static PartyHeartProgressUnlockItemData Reward(PartyDanceEffectEnum effect, BowlingBUFFType buff)
        {
            PartyHeartProgressUnlockItemData _reward = new PartyHeartProgressUnlockItemData();
            _reward.HeartNumber = 3;
            _reward.DanceEffect = effect;
            _reward.BowlingBallBuff = buff;
            // The asset name joins both enum names, e.g. Reward星星拖尾特效None and RewardNone火球 for the
            // two rewards Build asks for.
            _reward.RewardItem = Asset("Reward" + effect + buff);
            return _reward;
        }

        /// <summary>
        /// Eight pillars round the room, one every 45 degrees of the camera's turn (pillar i stands
        /// between the camera at 45i degrees and the party), with a wall between each two; the
        /// ones before the camera's start are hidden, as the scene is saved.
        /// </summary>
        private static void Walls()
        {
            HalloweenPartyWallManager _manager = SceneKit.Obj<HalloweenPartyWallManager>("WallManager");
            _manager.Pillars = new List<HalloweenPartyPillar>();
            _manager.Walls = new List<GameObject>();
            for (int i = 0; i < 8; i++)
            {
                Quaternion _turn = Quaternion.Euler(0, i * 45, 0);
                // Pillar i stands 14 from the point (0, 0, 5), turned 45i degrees about y: pillar
                // 0 at (0, 0, -9), pillar 2 at (-14, 0, 5); only pillars 2 to 6 start shown.
                HalloweenPartyPillar _pillar = SceneKit.Obj<HalloweenPartyPillar>("Pillar" + i, null, new Vector3(0, 0, 5) + _turn * new Vector3(0, 0, -14), i > 1 && i < 7);
                _pillar.PillarDistance = new Vector3(0, i * 45, 0);
                _manager.Pillars.Add(_pillar);
                // Wall i lies half a step (22.5 degrees) past pillar i and 13 from the centre,
                // between pillars i and i + 1; only walls 2 to 5 start shown.
                _manager.Walls.Add(SceneKit.Obj("Wall" + i, null, new Vector3(0, 0, 5) + _turn * Quaternion.Euler(0, 22.5f, 0) * new Vector3(0, 0, -13), i > 1 && i < 6));
            }
            for (int i = 0; i < 8; i++)
            {
                // Neighbours wrap round the ring, so pillar 0's left pillar is 7 and pillar 7's
                // right pillar is 0.
                _manager.Pillars[i].LeftPillar = _manager.Pillars[(i + 7) % 8];
                _manager.Pillars[i].RightPillar = _manager.Pillars[(i + 1) % 8];
                // A pillar's right wall is wall i and its left wall wall i - 1 (mod 8), matching
                // where each wall was placed.
                _manager.Pillars[i].LeftWall = _manager.Walls[(i + 7) % 8];
                _manager.Pillars[i].RightWall = _manager.Walls[i];
            }
        }
    }
}
