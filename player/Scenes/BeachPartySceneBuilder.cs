/*
 * Assembles the beach party scene entirely in code. Build asks PartySceneKit.Core for the party
 * manager and UI, and each private helper makes one building with its places, props, colliders,
 * sounds and hidden effects. Eight buildings go straight into the manager's list. The rest area
 * and the carousel are first handed to the heart progress manager as locked entries and then
 * appended, so all ten reach BuildingsInParty. Rewards, reward camera, stage and decorations are
 * wired last, the decorations hanging on the drinks stand's food place.
 */
using System;
using System.Collections.Generic;
using Party;
using Party.BeachParty;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The beach party: the party's core parts with beach characters, the drinks stand of the
    /// first-visit guide and the other buildings, the two that hearts open, the rewards, the
    /// stage and the places the supermarket's things fly to.
    /// </summary>
    public static class BeachPartySceneBuilder
    {
        public static void Build()
        {
            // Filled by Core through its out parameter; only its DecorationManager is read, at the
            // end of Build.
            PartyUIManager _ui;
            // CharacterStates is handed over as a callback for the characters' Animator, with
            // three outfits to pick from.
            PartySceneManager _manager = PartySceneKit.Core<BeachPartyCharacter, BeachPartyCharacterAnimatorController>(CharacterStates, new[] { CharacterClothesEnum.Default, CharacterClothesEnum.套装1, CharacterClothesEnum.套装2 }, out _ui);
            // Kept apart from the list because its first FoodPosition anchors the decorations at
            // the end.
            BeachPartyBuildingDrinks _drinks = Drinks();
            // The last argument of PartySceneKit.Building is the place count, as the helpers below
            // index PlayPosition up to it; the bowling alley and the stage get only what the kit
            // makes.
            List<PartyBuildingItem> _buildings = new List<PartyBuildingItem>
            {
                _drinks, Barbecue(), GiftTree(), SwimmingPool(), Toilet(), Trampoline(),
                PartySceneKit.Building<BeachPartyBuildingBowlingAlley>(PartyBuildingEnum.沙滩保龄球馆, new Vector3(-9, 0, 4), 1),
                PartySceneKit.Building<BeachPartyBuildingStage>(PartyBuildingEnum.沙滩舞台, new Vector3(0, 0, 10), 1),
            };

            PartyHeartProgressManager _hearts = SceneKit.Obj<PartyHeartProgressManager>("HeartProgressManager");
            // Created empty here because the loop below only adds to it.
            _hearts.LockedBuildings = new List<PartyHeartProgressUnlockBuildingData>();
            // The locked buildings in the order they open, three hearts each.
            foreach (PartyBuildingItem _locked in new PartyBuildingItem[] { BeachChair(), Carousel() })
            {
                PartyHeartProgressUnlockBuildingData _data = new PartyHeartProgressUnlockBuildingData();
                _data.Building = _locked;
                _data.BuildingType = _locked.BuildingType;
                _data.HeartNumber = 3;
                PartySceneKit.Box(_data.Building);
                _hearts.LockedBuildings.Add(_data);
                // Appended after the eight unlocked ones, so BuildingsInParty ends with the rest
                // area, then the carousel, ten entries in all.
                _buildings.Add(_data.Building);
            }
            // Taken only after the loop; converting earlier would leave the two locked buildings
            // out.
            _manager.BuildingsInParty = _buildings.ToArray();
            // Each of the three rewards costs three hearts and sets just one of effect, toy and
            // buff, with None for the other two.
            _hearts.LockedItems = new List<PartyHeartProgressUnlockItemData>
            {
                Reward(3, PartyDanceEffectEnum.泡泡拖尾特效, BowlingToys.None, BowlingBUFFType.None),
                Reward(3, PartyDanceEffectEnum.None, BowlingToys.狗熊, BowlingBUFFType.None),
                Reward(3, PartyDanceEffectEnum.None, BowlingToys.None, BowlingBUFFType.冰球),
            };
            // Reward items stand at z 12, between the stage building at z 10 and the Stage object
            // at z 14; the reward effect is a hidden child there.
            _hearts.ItemParent = SceneKit.Obj("RewardItems", null, new Vector3(0, 0, 12)).transform;
            _hearts.RewardEffect = SceneKit.Effect("RewardEffect", _hearts.ItemParent);
            // A bare transform, giving a viewpoint only.
            _hearts.ItemCameraPosition = SceneKit.Obj("RewardCamera", null, new Vector3(0, 5, 4)).transform;
            // Made without a parent and passed through Host.AsAsset, as the hat, gift and reward
            // objects are; the field keeps the ParticleSystem read back from what AsAsset returns.
            _hearts.UnlockBuildingEffectPrefab = Host.AsAsset(SceneKit.Effect("UnlockBuildingEffect", null).gameObject).GetComponent<ParticleSystem>();
            // Resources.Load gives null when no clip exists at that path.
            _hearts.CheerAudio = Resources.Load<AudioClip>("Sounds/Background/欢呼");

            _manager.Stage = SceneKit.Obj<PartyStage>("Stage", null, new Vector3(0, 0, 14));
            // The Animator goes on the Stage's own object; the two lights are hidden children.
            _manager.Stage.StageAnimator = _manager.Stage.gameObject.AddComponent<Animator>();
            _manager.Stage.LightEffects = new[] { SceneKit.Effect("Light0", _manager.Stage.transform), SceneKit.Effect("Light1", _manager.Stage.transform) };
            // BeachPartyFood decorations are placed through the UI's decoration manager at the
            // stand's single food place.
            PartySceneKit.Decorations<BeachPartyFood>(_ui.DecorationManager, _drinks.FoodPosition[0]);
        }

        /// <summary>
        /// The beach characters' own Animator states, beside the shared ones the kit adds.
        /// </summary>
        private static void CharacterStates(Animator animator)
        {
            // Each call gives a state name, a number, a looping flag and a further string; for
            // these three the further string repeats the state name.
            animator.AddState("挥手", 2, false, "挥手");
            animator.AddState("开心", 2, false, "开心");
            animator.AddState("吃", 2, false, "吃");
            // Full paths under Base Layer.玩 name the playing states; 坐 loops, while 坐着吃 does not
            // and carries 坐 as a fifth argument, the looping state of the same activity.
            animator.AddState("Base Layer.玩.坐", 1, true, "坐&玩");
            animator.AddState("Base Layer.玩.坐着吃", 2, false, "坐着吃&玩", "Base Layer.玩.坐");
            // One looping state per game, its string being the game plus &玩: 蹦床 gives Base
            // Layer.玩.蹦床 with 蹦床&玩, the state that 蹦床跳 names below.
            foreach (string _game in new[] { "躺椅", "旋转木马", "厕所", "敲礼物", "蹦床", "游泳圈1", "游泳圈2" })
            {
                animator.AddState("Base Layer.玩." + _game, 1, true, _game + "&玩");
            }
            // 滑梯 and 蹦床跳 are the only states given 1.5 rather than 1 or 2.
            animator.AddState("Base Layer.玩.滑梯", 1.5f, false, "滑梯&玩");
            animator.AddState("Base Layer.玩.蹦床跳", 1.5f, false, "蹦床跳", "Base Layer.玩.蹦床");
        }

        /// <summary>
        /// The drinks stand: three seats; on the counter the snacks' place and two cups, with their
        /// drink buttons behind.
        /// </summary>
        private static BeachPartyBuildingDrinks Drinks()
        {
            // Sits at (0, 0, 4) with three places.
            BeachPartyBuildingDrinks _drinks = PartySceneKit.Building<BeachPartyBuildingDrinks>(PartyBuildingEnum.沙滩饮料机, new Vector3(0, 0, 4), 3);
            _drinks.GuidePlayerPosition = SceneKit.Obj("GuidePlayerPosition", _drinks.transform, new Vector3(3.5f, 0, -2)).transform;
            // A single entry; Build reads index 0.
            _drinks.FoodPosition = new List<Transform> { SceneKit.Obj("FoodPosition", _drinks.transform, new Vector3(-1.8f, 2.2f, -0.4f)).transform };
            // FoodPrefab stays empty; the loop below fills the other lists, one entry per cup.
            _drinks.FoodPrefab = new List<GameObject>();
            _drinks.ButtonList = new List<GameObject>();
            _drinks.ButtonModelList = new List<GameObject>();
            _drinks.CupList = new List<BeachPartyBuildingDrinksCup>();
            for (int i = 0; i < 2; i++)
            {
                // x is 0.8 + 0.8i, so 0.8 and 1.6; button i at y 2.9, its model at y about 1.88
                // and cup i at y 2.2, z -0.4 share that x, lining each button up with its cup.
                GameObject _button = SceneKit.Obj("DrinkButton" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 2.9f, 0.5f));
                SceneKit.Box(_button, new Vector3(0.5f, 0.5f, 0.5f));
                _drinks.ButtonList.Add(_button);
                _drinks.ButtonModelList.Add(SceneKit.Obj("ButtonModel" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 1.877607f, 0.5f)));

                BeachPartyBuildingDrinksCup _cup = SceneKit.Obj<BeachPartyBuildingDrinksCup>("Cup" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 2.2f, -0.4f));
                // Cups get the same layer and 0.5 box that Prop gives, set here in place.
                _cup.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
                SceneKit.Box(_cup.gameObject, new Vector3(0.5f, 0.5f, 0.5f));
                // Read after the position is set, so cup 0 keeps (0.8, 2.2, -0.4) and its
                // DragStartPosition is (0.8, 2.5, -0.9), 0.3 up and 0.5 nearer.
                _cup.OriginalPosition = _cup.transform.localPosition;
                _cup.DragStartPosition = _cup.OriginalPosition + new Vector3(0, 0.3f, -0.5f);
                // Cup 0 holds red, cup 1 white.
                _cup.DrinkColor = i == 0 ? Color.red : Color.white;
                // The liquid renderer starts inactive.
                _cup.DrinkLiquid = SceneKit.Obj<MeshRenderer>("Liquid", _cup.transform, default, false);
                _drinks.CupList.Add(_cup);
            }
            return _drinks;
        }

        /// <summary>
        /// A prop of type T that the finger taps or drags by its box.
        /// </summary>
        private static T Prop<T>(string name, Transform parent, Vector3 position) where T : Component
        {
            // Every prop gets the same 0.5 box and the EventTrigger layer, so a change here
            // changes all of them.
            T _prop = SceneKit.Obj<T>(name, parent, position);
            _prop.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
            SceneKit.Box(_prop.gameObject, new Vector3(0.5f, 0.5f, 0.5f));
            return _prop;
        }

        private static AudioSource Audio(Component owner, PartyEffectSounds sound)
        {
            AudioSource _source = owner.gameObject.AddComponent<AudioSource>();
            // The clip comes from SoundPlayManager by the sound's enum value.
            _source.clip = SoundPlayManager.GetEffectSound(sound);
            // With playOnAwake off, the clip sounds only when code plays it.
            _source.playOnAwake = false;
            return _source;
        }

        /// <summary>
        /// The barbecue: the grill (烤架) with three places, three raw foods and the seasoning on
        /// the counter, two seats.
        /// </summary>
        private static BeachPartyBuildingBarbecue Barbecue()
        {
            // At (-6, 0, 1) with two places.
            BeachPartyBuildingBarbecue _barbecue = PartySceneKit.Building<BeachPartyBuildingBarbecue>(PartyBuildingEnum.沙滩烧烤区, new Vector3(-6, 0, 1), 2);
            // The grill gets a flat 1.6 × 0.3 × 0.8 box, wider than a prop's.
            GameObject _grill = SceneKit.Obj("烤架", _barbecue.transform, new Vector3(1, 2, -1));
            SceneKit.Box(_grill, new Vector3(1.6f, 0.3f, 0.8f));
            _barbecue.FoodPositions = new List<Transform>();
            _barbecue.FoodList = new List<BeachPartyBuildingBarbecueFood>();
            for (int i = 0; i < 3; i++)
            {
                // Grill spots sit at x -0.5, 0 and 0.5 on the grill, raw foods at x -1.8, -1.2 and
                // -0.6 on the counter, each pair sharing index i.
                _barbecue.FoodPositions.Add(SceneKit.Obj("FoodPosition" + i, _grill.transform, new Vector3(i * 0.5f - 0.5f, 0.2f, 0)).transform);
                BeachPartyBuildingBarbecueFood _food = Prop<BeachPartyBuildingBarbecueFood>("Food" + i, _barbecue.transform, new Vector3(i * 0.6f - 1.8f, 2.2f, -1));
                // Each food has one renderer, a MeshRenderer on itself.
                _food.FoodRenderer = new Renderer[] { _food.gameObject.AddComponent<MeshRenderer>() };
                _food.BakedEffect = SceneKit.Effect("BakedEffect", _food.transform);
                _barbecue.FoodList.Add(_food);
            }
            // The only seasoning, at x 1.9 past the grill, carries its Animator, scatter effect
            // and sound; SeasoningList holds it alone.
            BeachPartyBuildingBarbecueSeasoning _seasoning = Prop<BeachPartyBuildingBarbecueSeasoning>("Seasoning", _barbecue.transform, new Vector3(1.9f, 2.4f, -1));
            _seasoning.SeasoningAnimator = _seasoning.gameObject.AddComponent<Animator>();
            _seasoning.ScatterEffect = SceneKit.Effect("ScatterEffect", _seasoning.transform);
            _seasoning.ScatterSound = Audio(_seasoning, PartyEffectSounds.撒调料);
            _barbecue.SeasoningList = new List<BeachPartyBuildingBarbecueSeasoning> { _seasoning };
            return _barbecue;
        }

        /// <summary>
        /// The rest area: three loungers (沙滩椅), two hats, two coconut drinks, the sunscreen
        /// spray and an umbrella.
        /// </summary>
        private static BeachPartyBuildingBeachChair BeachChair()
        {
            // At (-5, 0, 7) with three places, one lounger each.
            BeachPartyBuildingBeachChair _chair = PartySceneKit.Building<BeachPartyBuildingBeachChair>(PartyBuildingEnum.沙滩休息区, new Vector3(-5, 0, 7), 3);
            for (int i = 0; i < 3; i++)
            {
                // The kit's place objects are renamed and boxed; height 0.4 with centre 0.2 puts
                // each box's bottom on its place's origin.
                _chair.PlayPosition[i].name = "沙滩椅" + i;
                SceneKit.Box(_chair.PlayPosition[i].gameObject, new Vector3(1.2f, 0.4f, 2)).center = new Vector3(0, 0.2f, 0);
            }
            _chair.HatsParent = SceneKit.Obj("Hats", _chair.transform).transform;
            for (int i = 0; i < 2; i++)
            {
                // Counter props run 0.6 apart at y 2.2: hats at -1.8 and -1.2, coconuts at -0.6
                // and 0, the spray at 0.6, then the umbrella apart at 1.6 and y 2.4.
                BeachPartyHat _hat = Prop<BeachPartyHat>("Hat" + i, _chair.HatsParent, new Vector3(i * 0.6f - 1.8f, 2.2f, -1));
                // The worn hat is a separate parentless object passed through Host.AsAsset.
                _hat.HatPrefab = Host.AsAsset(SceneKit.Obj("WornHat" + i));
                // Six scale entries, one for each value 0 to 5 cast to CharactersEnum, all at unit
                // scale.
                _hat.ScaleConfig = new BeachPartyHat.CharacterHatScale[6];
                for (int j = 0; j < 6; j++)
                {
                    _hat.ScaleConfig[j] = new BeachPartyHat.CharacterHatScale();
                    _hat.ScaleConfig[j].PlayerType = (CharactersEnum)j;
                    _hat.ScaleConfig[j].Scale = Vector3.one;
                }
            }
            _chair.Foods = new[] { Prop<BeachPartyCoconutMilk>("Coconut0", _chair.transform, new Vector3(-0.6f, 2.2f, -1)), Prop<BeachPartyCoconutMilk>("Coconut1", _chair.transform, new Vector3(0, 2.2f, -1)) };
            _chair.Spray = Prop<BeachPartySpray>("Spray", _chair.transform, new Vector3(0.6f, 2.2f, -1));
            _chair.Spray.SprayEffect = SceneKit.Effect("SprayEffect", _chair.Spray.transform);
            _chair.Spray.SpraySound = Audio(_chair.Spray, PartyEffectSounds.喷防晒);
            BeachPartyUmbrella _umbrella = Prop<BeachPartyUmbrella>("Umbrella", _chair.transform, new Vector3(1.6f, 2.4f, -1));
            // The umbrella's own object carries its SkinnedMeshRenderer.
            _umbrella.Umbrella = _umbrella.gameObject.AddComponent<SkinnedMeshRenderer>();
            _chair.umbrellas = new List<BeachPartyUmbrella> { _umbrella };
            // HideObject is an empty child.
            _chair.HideObject = SceneKit.Obj("HideObject", _chair.transform);
            _chair.SunEffect = SceneKit.Effect("SunEffect", _chair.transform);
            return _chair;
        }

        /// <summary>
        /// The carousel: four seats, its turning model, the start button and the up-and-down lever.
        /// </summary>
        private static BeachPartyBuildingCarousel Carousel()
        {
            // At (5, 0, 7) with four places; the Animator goes on BuildingObject, which the kit
            // supplies.
            BeachPartyBuildingCarousel _carousel = PartySceneKit.Building<BeachPartyBuildingCarousel>(PartyBuildingEnum.沙滩旋转木马, new Vector3(5, 0, 7), 4);
            _carousel.CarouselAnimator = _carousel.BuildingObject.AddComponent<Animator>();
            // Two looping states; the second carries UpDown as its extra string.
            _carousel.CarouselAnimator.AddState("普通旋转", 4, true);
            _carousel.CarouselAnimator.AddState("高低旋转", 4, true, "UpDown");
            // Prop<Transform> makes a bare tappable object: the button at x -1.2, the lever at x
            // 1.2, each given its own SkinnedMeshRenderer.
            _carousel.SpeedUpButton = Prop<Transform>("SpeedUpButton", _carousel.transform, new Vector3(-1.2f, 2.4f, -1)).gameObject;
            _carousel.SpeedUpButtonRenderer = _carousel.SpeedUpButton.AddComponent<SkinnedMeshRenderer>();
            _carousel.UpDownSwitch = Prop<Transform>("UpDownSwitch", _carousel.transform, new Vector3(1.2f, 2.4f, -1)).gameObject;
            _carousel.UpDownSwitchRenderer = _carousel.UpDownSwitch.AddComponent<SkinnedMeshRenderer>();
            _carousel.UpDownEffect = SceneKit.Effect("UpDownEffect", _carousel.transform);
            _carousel.SpeedUpEffect = new[] { SceneKit.Effect("SpeedUpEffect", _carousel.transform) };
            // The press effect is a child of the button, so it appears where the button is.
            _carousel.PressButtonEffect = SceneKit.Effect("PressButtonEffect", _carousel.SpeedUpButton.transform);
            return _carousel;
        }

        /// <summary>
        /// The gift tree: its box hanging over the spot, a stick for each character and a gift.
        /// </summary>
        private static BeachPartyBuildingGiftTree GiftTree()
        {
            // At (-9, 0, 13) with one place.
            BeachPartyBuildingGiftTree _tree = PartySceneKit.Building<BeachPartyBuildingGiftTree>(PartyBuildingEnum.沙滩礼物树, new Vector3(-9, 0, 13), 1);
            // The box hangs 2.6 up and 1.5 in front; it serves as BoxTrigger, as the only GiftBox
            // entry and as the holder of ClickHit.
            _tree.BoxTrigger = Prop<ColliderTrigger>("GiftBox", _tree.transform, new Vector3(0, 2.6f, -1.5f));
            _tree.GiftBox = new List<GameObject> { _tree.BoxTrigger.gameObject };
            _tree.ClickHit = _tree.BoxTrigger.gameObject.AddComponent<DynamicBoneCollider>();
            _tree.Sticks = new List<BeachPartyBuildingGiftTreeStick>();
            // One stick for every CharactersEnum value, all parented to the single place, each
            // with its own Animator, collider and AudioSource.
            foreach (CharactersEnum _type in Enum.GetValues(typeof(CharactersEnum)))
            {
                BeachPartyBuildingGiftTreeStick _stick = SceneKit.Obj<BeachPartyBuildingGiftTreeStick>("Stick" + _type, _tree.PlayPosition[0]);
                _stick.CharacterType = _type;
                _stick.StickAnimator = _stick.gameObject.AddComponent<Animator>();
                _stick.StickTrigger = _stick.gameObject.AddComponent<DynamicBoneCollider>();
                _stick.CharacterAudioSource = _stick.gameObject.AddComponent<AudioSource>();
                _tree.Sticks.Add(_stick);
            }
            // One gift, parentless and passed through Host.AsAsset.
            _tree.GiftList = new List<GameObject> { Host.AsAsset(SceneKit.Obj("Gift")) };
            // All six character positions point at the same place transform.
            _tree.QiqiPosition = _tree.MiaomiaoPosition = _tree.TuziPosition = _tree.ChangjingluPosition = _tree.FenghouPosition = _tree.HuliPosition = _tree.PlayPosition[0];
            _tree.ExitPosition = SceneKit.Obj("ExitPosition", _tree.transform, new Vector3(3, 0, -3)).transform;
            _tree.HitBoxEffect = SceneKit.Effect("HitBoxEffect", _tree.BoxTrigger.transform);
            _tree.ShowBoxEffect = SceneKit.Effect("ShowBoxEffect", _tree.transform);
            _tree.BreakEffect = SceneKit.Effect("BreakEffect", _tree.transform);
            return _tree;
        }

        /// <summary>
        /// The pool: its slide, a buoy under each of three places, and in the water beside them two
        /// balls and a toy sailing its path.
        /// </summary>
        private static BeachPartyBuildingSwimmingPool SwimmingPool()
        {
            // At (9, 0, 4) with three places.
            BeachPartyBuildingSwimmingPool _pool = PartySceneKit.Building<BeachPartyBuildingSwimmingPool>(PartyBuildingEnum.沙滩游泳池, new Vector3(9, 0, 4), 3);
            _pool.StartSlidePos = SceneKit.Obj("StartSlidePos", _pool.transform, new Vector3(2.5f, 2, -1)).transform;
            _pool.WaterEffect = SceneKit.Effect("WaterEffect", _pool.transform);
            _pool.BuoyList = new List<Animator>();
            for (int i = 0; i < 3; i++)
            {
                // A bobbing buoy under each place.
                _pool.BuoyList.Add(Floating("Buoy", _pool.PlayPosition[i]));
            }
            // Water holds the balls, the toy and the path points, all placed relative to it at
            // (3.5, 0.3, -1).
            BeachPartyBuildingSwimmingPoolShip _water = SceneKit.Obj<BeachPartyBuildingSwimmingPoolShip>("Water", _pool.transform, new Vector3(3.5f, 0.3f, -1));
            for (int i = 0; i < 2; i++)
            {
                // Balls at x -0.9 and 0.9; each gets a BeachPartySwimmingPoolBall whose Ball is a
                // bobbing Model child.
                BeachPartyBuildingSwimmingPoolBall _ball = Prop<BeachPartyBuildingSwimmingPoolBall>("Ball" + i, _water.transform, new Vector3(i * 1.8f - 0.9f, 0, 0));
                _ball.WaterEffect = SceneKit.Effect("BallWaterEffect", _ball.transform);
                _ball.gameObject.AddComponent<BeachPartySwimmingPoolBall>().Ball = Floating("Model", _ball.transform);
            }
            _water.Toy = Prop<BeachPartyBuildingSwimmingPoolToy>("PoolToy", _water.transform, Vector3.zero);
            // The toy's object is the toy itself, at the water's centre.
            _water.Toy.ToyObject = _water.Toy.gameObject;
            _water.Toy.ToyAnimator = _water.Toy.gameObject.AddComponent<Animator>();
            _water.Toy.ToyAnimator.AddState("Idle", 1, true);
            _water.Toy.ToyAnimator.AddState("点击", 2, false, "点击");
            // Four points 0.4 from the water's centre at 0°, 90°, 180° and 270° about y; with the
            // engine's rotation, i 0 gives (0.4, 0, 0) and i 1 about (0, 0, -0.4).
            _water.PathPoint = new Transform[4];
            for (int i = 0; i < 4; i++)
            {
                _water.PathPoint[i] = SceneKit.Obj("PathPoint" + i, _water.transform, Quaternion.Euler(0, 90 * i, 0) * new Vector3(0.4f, 0, 0)).transform;
            }
            return _pool;
        }

        /// <summary>
        /// An Animator that bobs (浮动).
        /// </summary>
        private static Animator Floating(string name, Transform parent)
        {
            // The child is created at the parent's origin.
            Animator _animator = SceneKit.Obj<Animator>(name, parent);
            _animator.AddState("浮动", 2, true);
            return _animator;
        }

        /// <summary>
        /// The toilet: one place behind its open curtain, the giraffe's place and the way out.
        /// </summary>
        private static BeachPartyBuildingToilet Toilet()
        {
            // At (9, 0, 13) with one place.
            BeachPartyBuildingToilet _toilet = PartySceneKit.Building<BeachPartyBuildingToilet>(PartyBuildingEnum.沙滩厕所, new Vector3(9, 0, 13), 1);
            _toilet.Drape = SceneKit.Obj<SkinnedMeshRenderer>("Drape", _toilet.transform);
            // Blend shape 0 is set to 100, the top of the usual 0 to 100 weight range.
            _toilet.Drape.SetBlendShapeWeight(0, 100);
            _toilet.ExitPosition = SceneKit.Obj("ExitPosition", _toilet.transform, new Vector3(3, 0, -3)).transform;
            // ChangjingluPosition stands 2.5 in front of the building, the exit at (3, 0, -3).
            _toilet.ChangjingluPosition = SceneKit.Obj("ChangjingluPosition", _toilet.transform, new Vector3(0, 0, -2.5f)).transform;
            return _toilet;
        }

        /// <summary>
        /// The trampolines: one on each of the two places, tapped through its rider.
        /// </summary>
        private static BeachPartyBuildingTrampoline Trampoline()
        {
            // At (8, 0, -2) with two places.
            BeachPartyBuildingTrampoline _trampoline = PartySceneKit.Building<BeachPartyBuildingTrampoline>(PartyBuildingEnum.沙滩蹦床, new Vector3(8, 0, -2), 2);
            _trampoline.TrampolineItem = new List<BeachPartyBuildingTrampolineItem>();
            foreach (Transform _place in _trampoline.PlayPosition)
            {
                // The item goes on the place object itself, so its 1.4 × 0.2 × 1.4 box, Animator
                // and jump effect share the place's position.
                BeachPartyBuildingTrampolineItem _item = _place.gameObject.AddComponent<BeachPartyBuildingTrampolineItem>();
                SceneKit.Box(_item.gameObject, new Vector3(1.4f, 0.2f, 1.4f));
                _item.TrampolineAnimator = _item.gameObject.AddComponent<Animator>();
                _item.JumpEffect = SceneKit.Effect("JumpEffect", _place);
                _trampoline.TrampolineItem.Add(_item);
            }
            return _trampoline;
        }

        /// <summary>
        /// Takes one reward's heart cost and its three kinds, any of which may be None.
        /// </summary>
        private static PartyHeartProgressUnlockItemData Reward(int hearts, PartyDanceEffectEnum effect, BowlingToys toy, BowlingBUFFType buff)
        {
            PartyHeartProgressUnlockItemData _reward = new PartyHeartProgressUnlockItemData();
            _reward.HeartNumber = hearts;
            _reward.DanceEffect = effect;
            _reward.BowlingToy = toy;
            _reward.BowlingBallBuff = buff;
            // Named by joining the three enum names, so the first reward gives
            // Reward泡泡拖尾特效NoneNone.
            _reward.RewardItem = Host.AsAsset(SceneKit.Obj("Reward" + effect + toy + buff));
            return _reward;
        }
    }
}
