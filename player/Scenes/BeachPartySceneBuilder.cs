using System;
using System.Collections.Generic;
using Party;
using Party.BeachParty;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The beach party: the party's core parts with beach characters, the drinks stand of the
    /// first-visit guide, the locked buildings with the hearts that open them, the rewards, the
    /// stage and the places the supermarket's things fly to.
    /// </summary>
    public static class BeachPartySceneBuilder
    {
        /// <summary>
        /// The locked buildings in the order they open: hearts needed, place and play positions.
        /// </summary>
        private static readonly (PartyBuildingEnum Type, int Hearts, Vector3 Position, int Seats)[] Locked =
        {
            (PartyBuildingEnum.沙滩休息区, 3, new Vector3(-5, 0, 7), 3),
            (PartyBuildingEnum.沙滩旋转木马, 3, new Vector3(5, 0, 7), 4),
        };

        public static void Build()
        {
            PartyUIManager _ui;
            PartySceneManager _manager = PartySceneKit.Core<BeachPartyCharacter, BeachPartyCharacterAnimatorController>(CharacterStates, new[] { CharacterClothesEnum.Default, CharacterClothesEnum.套装1, CharacterClothesEnum.套装2 }, out _ui);
            BeachPartyBuildingDrinks _drinks = Drinks();
            List<PartyBuildingItem> _buildings = new List<PartyBuildingItem> { _drinks };

            PartyHeartProgressManager _hearts = SceneKit.Obj<PartyHeartProgressManager>("HeartProgressManager");
            _hearts.LockedBuildings = new List<PartyHeartProgressUnlockBuildingData>();
            foreach (var _locked in Locked)
            {
                PartyHeartProgressUnlockBuildingData _data = new PartyHeartProgressUnlockBuildingData();
                _data.Building = PartySceneKit.Building<PartyBuildingItem>(_locked.Type, _locked.Position, _locked.Seats);
                _data.BuildingType = _locked.Type;
                _data.HeartNumber = _locked.Hearts;
                PartySceneKit.Box(_data.Building);
                _hearts.LockedBuildings.Add(_data);
                _buildings.Add(_data.Building);
            }
            _manager.BuildingsInParty = _buildings.ToArray();
            _hearts.LockedItems = new List<PartyHeartProgressUnlockItemData>
            {
                Reward(3, PartyDanceEffectEnum.泡泡拖尾特效, BowlingToys.None, BowlingBUFFType.None),
                Reward(3, PartyDanceEffectEnum.None, BowlingToys.狗熊, BowlingBUFFType.None),
                Reward(3, PartyDanceEffectEnum.None, BowlingToys.None, BowlingBUFFType.冰球),
            };
            _hearts.ItemParent = SceneKit.Obj("RewardItems", null, new Vector3(0, 0, 12)).transform;
            _hearts.RewardEffect = SceneKit.Effect("RewardEffect", _hearts.ItemParent);
            _hearts.ItemCameraPosition = SceneKit.Obj("RewardCamera", null, new Vector3(0, 5, 4)).transform;
            _hearts.UnlockBuildingEffectPrefab = Host.AsAsset(SceneKit.Effect("UnlockBuildingEffect", null).gameObject).GetComponent<ParticleSystem>();
            _hearts.CheerAudio = Resources.Load<AudioClip>("Sounds/Background/欢呼");

            _manager.Stage = SceneKit.Obj<PartyStage>("Stage", null, new Vector3(0, 0, 14));
            _manager.Stage.StageAnimator = _manager.Stage.gameObject.AddComponent<Animator>();
            _manager.Stage.LightEffects = new[] { SceneKit.Effect("Light0", _manager.Stage.transform), SceneKit.Effect("Light1", _manager.Stage.transform) };
            Decorations(_ui.DecorationManager, _drinks.FoodPosition[0]);
        }

        /// <summary>
        /// The states of the beach characters' Animators.
        /// </summary>
        private static void CharacterStates(Animator animator)
        {
            animator.AddState("Idle", 1, true);
            animator.AddState("走", 1, true, "走");
            animator.AddState("拿起", 1, true, "PickUp");
            animator.AddState("欢呼", 1, true, "欢呼");
            animator.AddState("挥手", 2, false, "挥手");
            animator.AddState("开心", 2, false, "开心");
            animator.AddState("吃", 2, false, "吃");
            animator.AddState("Base Layer.玩.坐", 1, true, "坐&玩");
            animator.AddState("Base Layer.玩.坐着吃", 2, false, "坐着吃&玩", "Base Layer.玩.坐");
        }

        /// <summary>
        /// The drinks stand: three seats; on the counter the snacks' place and two cups, with their
        /// drink buttons behind.
        /// </summary>
        private static BeachPartyBuildingDrinks Drinks()
        {
            BeachPartyBuildingDrinks _drinks = PartySceneKit.Building<BeachPartyBuildingDrinks>(PartyBuildingEnum.沙滩饮料机, new Vector3(0, 0, 4), 3);
            _drinks.GuidePlayerPosition = SceneKit.Obj("GuidePlayerPosition", _drinks.transform, new Vector3(3.5f, 0, -2)).transform;
            _drinks.FoodPosition = new List<Transform> { SceneKit.Obj("FoodPosition", _drinks.transform, new Vector3(-1.8f, 2.2f, -0.4f)).transform };
            _drinks.FoodPrefab = new List<GameObject>();
            _drinks.ButtonList = new List<GameObject>();
            _drinks.ButtonModelList = new List<GameObject>();
            _drinks.CupList = new List<BeachPartyBuildingDrinksCup>();
            for (int i = 0; i < 2; i++)
            {
                GameObject _button = SceneKit.Obj("DrinkButton" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 2.9f, 0.5f));
                SceneKit.Box(_button, new Vector3(0.5f, 0.5f, 0.5f));
                _drinks.ButtonList.Add(_button);
                _drinks.ButtonModelList.Add(SceneKit.Obj("ButtonModel" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 1.877607f, 0.5f)));

                BeachPartyBuildingDrinksCup _cup = SceneKit.Obj<BeachPartyBuildingDrinksCup>("Cup" + i, _drinks.transform, new Vector3(0.8f + i * 0.8f, 2.2f, -0.4f));
                _cup.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
                SceneKit.Box(_cup.gameObject, new Vector3(0.5f, 0.5f, 0.5f));
                _cup.OriginalPosition = _cup.transform.localPosition;
                _cup.DragStartPosition = _cup.OriginalPosition + new Vector3(0, 0.3f, -0.5f);
                _cup.DrinkColor = i == 0 ? Color.red : Color.white;
                _cup.DrinkLiquid = SceneKit.Obj<MeshRenderer>("Liquid", _cup.transform, default, false);
                _drinks.CupList.Add(_cup);
            }
            return _drinks;
        }

        private static PartyHeartProgressUnlockItemData Reward(int hearts, PartyDanceEffectEnum effect, BowlingToys toy, BowlingBUFFType buff)
        {
            PartyHeartProgressUnlockItemData _reward = new PartyHeartProgressUnlockItemData();
            _reward.HeartNumber = hearts;
            _reward.DanceEffect = effect;
            _reward.BowlingToy = toy;
            _reward.BowlingBallBuff = buff;
            _reward.RewardItem = Host.AsAsset(SceneKit.Obj("Reward" + effect + toy + buff));
            return _reward;
        }

        /// <summary>
        /// An icon of the decorations strip for each thing the supermarket sells, and the places
        /// in the party each kind flies to: decorations round the stage, snacks on the drinks
        /// stand's counter, toys, fruit and drinks on the sand.
        /// </summary>
        private static void Decorations(PartyUIDecorationManager icons, Transform counter)
        {
            PartyItemPositionManager _places = SceneKit.Obj<PartyItemPositionManager>("ItemPositionManager");
            _places.DecorationPositions = new List<PartyDecorationPosition>();
            foreach (DecorateType _type in Enum.GetValues(typeof(DecorateType)))
            {
                if (_type != DecorateType.None)
                {
                    PartyDecorationPosition _place = new PartyDecorationPosition();
                    _place.DecorationType = _type;
                    _place.Positions = Places(_type.ToString(), null, new Vector3((int)_type - 8, 0, 15), 1);
                    _places.DecorationPositions.Add(_place);
                    Icon(icons.DecorationList, icons, _type.ToString(), x => x.DecorationType = _type);
                }
            }
            PartyFoodPosition _food = new PartyFoodPosition();
            _food.FoodType = Icons<SnackType>(icons.FoodList, icons, (x, type) => x.FoodType = type);
            _food.Positions = Places("Food", counter, Vector3.zero, 4, 0.6f);
            _places.FoodPositions = new List<PartyFoodPosition> { _food };
            PartyItemPosition _toys = new PartyItemPosition();
            _toys.ItemType = Icons<ToyType>(icons.ItemList, icons, (x, type) => x.ItemType = type);
            _toys.Positions = Places("Toy", null, new Vector3(-9, 0, 10), 4);
            _places.ItemPositions = new List<PartyItemPosition> { _toys };
            PartyFruitPosition _fruit = new PartyFruitPosition();
            _fruit.FuiteType = Icons<FruitType>(icons.FruitList, icons, (x, type) => x.Fruit = type);
            _fruit.Positions = Places("Fruit", null, new Vector3(4, 0, 10), 2);
            _places.FruitPositions = new List<PartyFruitPosition> { _fruit };
            PartyDrinkPosition _drink = new PartyDrinkPosition();
            _drink.DrinkType = Icons<Beverage>(icons.DrinkList, icons, (x, type) => x.DrinkType = type);
            _drink.Positions = Places("Drink", null, new Vector3(8, 0, 10), 1);
            _places.DrinkPositions = new List<PartyDrinkPosition> { _drink };
        }

        /// <summary>
        /// An icon for each value of the enum but None; returns those values.
        /// </summary>
        private static List<T> Icons<T>(List<PartyUIDecorationItem> list, PartyUIDecorationManager icons, Action<PartyUIDecorationItem, T> setType) where T : Enum
        {
            List<T> _types = new List<T>();
            foreach (T _type in Enum.GetValues(typeof(T)))
            {
                if (_type.ToString() != "None")
                {
                    _types.Add(_type);
                    Icon(list, icons, _type.ToString(), x => setType(x, _type));
                }
            }
            return _types;
        }

        private static void Icon(List<PartyUIDecorationItem> list, PartyUIDecorationManager icons, string name, Action<PartyUIDecorationItem> setType)
        {
            PartyUIDecorationItem _icon = SceneKit.UIImage(name, icons.DecorationContents, Vector2.zero, new Vector2(100, 100), false).gameObject.AddComponent<PartyUIDecorationItem>();
            _icon.IconImage = _icon.GetComponent<Image>();
            _icon.DecorationType = DecorateType.None;
            _icon.FoodType = SnackType.None;
            _icon.ItemType = ToyType.None;
            _icon.Fruit = FruitType.None;
            _icon.DrinkType = Beverage.None;
            setType(_icon);
            _icon.FlyEffectPrefab = Host.AsAsset(SceneKit.Effect("FlyEffect", null).gameObject).GetComponent<ParticleSystem>();
            _icon.ItemPrefab = SceneKit.Obj(name);
            if (_icon.FoodType != SnackType.None)
            {
                _icon.ItemPrefab.AddComponent<BeachPartyFood>();
                _icon.ItemPrefab.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
                SceneKit.Box(_icon.ItemPrefab, new Vector3(0.5f, 0.5f, 0.5f));
            }
            Host.AsAsset(_icon.ItemPrefab);
            list.Add(_icon);
        }

        /// <summary>
        /// Places spacing apart in a row from start.
        /// </summary>
        private static List<GameObject> Places(string name, Transform parent, Vector3 start, int count, float spacing = 1)
        {
            List<GameObject> _places = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                _places.Add(SceneKit.Obj(name + "Place" + i, parent, start + new Vector3(i * spacing, 0, 0)));
            }
            return _places;
        }
    }
}
