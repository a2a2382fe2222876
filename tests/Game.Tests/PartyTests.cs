/*
 * Exercises the beach party scene opened directly from a prepared store. The tests cover the
 * first-visit decorations and drink guide, where bought things are placed, camera pan and turn,
 * the twelve-character limit, wandering and dropped characters, wanted buildings and hearts,
 * focusing a building and returning, heart-driven unlocks and rewards, the drinks stand, a full
 * building, and the reward order wrapping round. Open writes PlayerStorageData and CommonData
 * before TestGame.Open, so the scene starts from them. The small helpers turn scene objects and
 * ground points into screen points for taps and drags, and most tests end by requiring
 * TestGame.Errors to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using Party;
using Party.BeachParty;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PartyTests
    {
        private static T One<T>() where T : Object
        {
            // FindObjectOfType returns one active object of the type, or null, so this helper fits
            // types that have a single instance in the scene.
            return Object.FindObjectOfType<T>();
        }

        private static BeachPartyCharacter[] Characters
        {
            get { return Object.FindObjectsOfType<BeachPartyCharacter>(); }
        }

        private static string Sound(PartyEffectSounds sound)
        {
            // TestGame.Played matches clips by name, so effect enums are resolved to their clip's
            // name through SoundPlayManager.
            return SoundPlayManager.GetEffectSound(sound).name;
        }

        /// <summary>
        /// Opens the beach party (characters come and go the same way each time) with what the
        /// supermarket sold; guideDone: a visit after the drink guide, with these hearts and, when
        /// allOpen, every building open and the rewards at that one.
        /// </summary>
        private static void Open(bool guideDone, int hearts = 0, bool allOpen = false, int reward = 0)
        {
            TestGame.NewInstall();
            Random.InitState(1);
            // guideDone sets both the stored drink-guide flag and HasEnterPartyBefore, so true
            // means a returning visit.
            PlayerStorageData.HasGuideBeachDrinkBefore = guideDone;
            if (allOpen)
            {
                // allOpen stores as unlocked the two buildings that heart progress otherwise
                // opens.
                PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.沙滩派对, PartyBuildingEnum.沙滩休息区);
                PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.沙滩派对, PartyBuildingEnum.沙滩旋转木马);
            }
            // reward sets the stored unlock-item index, which decides which reward a full heart
            // row gives; index 2 grants the bowling buff and wraps back to 0.
            PlayerStorageData.UnlockItemUpdateIndex(PartyTypeEnum.沙滩派对, reward);
            CommonData.CurrentHeartNumber = hearts;
            CommonData.HasEnterPartyBefore = guideDone;
            CommonData.SelectedParty = PartyTypeEnum.沙滩派对;
            CommonData.BoughtDecoration = new List<DecorateType> { DecorateType.气球 };
            CommonData.BoughtSnack = new List<SnackType> { SnackType.零食1, SnackType.零食2 };
            CommonData.BoughtFruit = new List<FruitType>();
            CommonData.BoughtItem = new List<ToyType> { ToyType.玩具1 };
            CommonData.BoughtBeverage = new List<Beverage> { Beverage.饮料 };
            TestGame.Open(ProjectSceneEnum.沙滩派对);
            if (guideDone)
            {
                // On returning visits the 1.2 wait lets the opening finish before the test acts.
                Host.Run(1.2f);
            }
        }

        private static BeachPartyBuildingDrinks Drinks
        {
            get { return One<BeachPartyBuildingDrinks>(); }
        }

        /// <summary>
        /// Taps the drinks stand and waits for the camera.
        /// </summary>
        private static void EnterDrinks()
        {
            GamePlayer.Tap("沙滩饮料机");
            // The 1.1 wait lets the camera reach the building's EnterCameraTransform.
            Host.Run(1.1f);
        }

        /// <summary>
        /// Presses on the object, moves the finger to the screen point and lets go.
        /// </summary>
        private static void Drag(Component item, Vector2 to)
        {
            GamePlayer.Drag(GamePlayer.ScreenPointOf(item.gameObject), to);
        }

        private static Vector2 Ground(float x, float z)
        {
            return Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
        }

        private static Vector2 On(Component target)
        {
            return GamePlayer.ScreenPointOf(target.gameObject);
        }

        [Fact]
        public void FirstVisitFliesTheDecorationsInAndRunsTheDrinkGuideOnce()
        {
            Open(false);
            // On a first visit the decoration fly-in sound plays within 1.2, and the guide's first
            // voice line is then awaited for up to 10.
            Host.Run(1.2f);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.装饰物飞入)));
            TestGame.RunUntil(() => TestGame.Played("奇奇想坐在凳子上把他拖上去吧"), 10);
            BeachPartyBuildingDrinks _drinks = One<BeachPartyBuildingDrinks>();
            // During the guide one balloon sits on its place, the first food place holds four
            // foods, 奇奇 waits at GuidePlayerPosition, and the main UI stays hidden.
            Assert.Equal(1, GameObject.Find("气球Place0").transform.childCount);
            Assert.Equal(4, _drinks.FoodPosition[0].GetComponentsInChildren<BeachPartyFood>().Length);
            BeachPartyCharacter _qiqi = Characters.First(x => x.CharacterType == CharactersEnum.奇奇);
            Assert.Equal(_drinks.GuidePlayerPosition.position, _qiqi.transform.position);
            GameObject _finger = One<PartyGuideFinger>().gameObject;
            Assert.False(One<PartyUIManager>().AllUI.activeSelf);

            // Seating 奇奇 hides the guide finger and asks for two more guests; the two cards
            // dropped after it complete the step, which is then stored.
            Drag(_qiqi, On(_drinks));
            Assert.Equal(_drinks.PlayPosition[0], _qiqi.transform.parent);
            Assert.True(TestGame.Played("还有空位子呢再拖2个小伙伴上去吧"));
            Assert.False(_finger.activeSelf);
            Host.Run(1);
            TestGame.DropCard(On(_drinks));
            Host.Run(1);
            TestGame.DropCard(On(_drinks));
            Assert.True(TestGame.Played("好多小零食呀快拖给他们吃"));
            Assert.True(PlayerStorageData.HasGuideBeachPutQiqiToChairBefore);

            // Feeding 奇奇 a snack ends the guide: within 1.1 the drink prompt plays, the
            // drink-guide flag is stored and the main UI returns.
            Drag(_drinks.FoodPosition[0].GetComponentInChildren<BeachPartyFood>(), On(_qiqi));
            Assert.True(_qiqi.isEating);
            Host.Run(1.1f);
            Assert.True(TestGame.Played("再倒点饮料给他们吧"));
            Assert.True(PlayerStorageData.HasGuideBeachDrinkBefore);
            Assert.True(One<PartyUIManager>().AllUI.activeSelf);
            Assert.Empty(TestGame.Errors);

            // Reopening without a new install: the decorations are already in place, neither the
            // start line nor the fly-in sound plays, the rig waits at CameraStart and dragging
            // works at once.
            TestGame.Open(ProjectSceneEnum.沙滩派对);
            int _mark = TestGame.Mark;
            Assert.Equal(1, GameObject.Find("气球Place0").transform.childCount);
            Host.Run(1.1f);
            Assert.False(TestGame.Played("派对开始啦和小伙伴一起去玩吧", _mark));
            Assert.False(TestGame.Played(Sound(PartyEffectSounds.装饰物飞入), _mark));
            Assert.Equal(GameObject.Find("CameraStart").transform.position, One<PartyCameraController>().transform.position);
            Assert.True(PartySceneManager.Instance.CanDrag);
            Assert.Empty(TestGame.Errors);
        }
    

        /// <summary>
        /// Each thing bought stands on a place of its kind (Food, Toy, Fruit, Drink or its own).
        /// </summary>
        private static void AssertPlaced(string[] bought)
        {
            // Lookup is by clone name, so each bought name must be unique among active objects; a
            // local position of zero means the object sits exactly on its parent, whose name must
            // contain Place.
            Assert.All(bought, x => Assert.Equal(Vector3.zero, GameObject.Find(x).transform.localPosition));
            Assert.All(bought, x => Assert.Contains("Place", GameObject.Find(x).transform.parent.name));
        }

        [Theory]
        [InlineData(PartyTypeEnum.沙滩派对, DecorateType.沙滩装饰1)]
        [InlineData(PartyTypeEnum.万圣节派对, DecorateType.万圣节装饰1)]
        public void EverythingBoughtFliesInOnTheFirstVisitAndStandsThereAtOnceLater(PartyTypeEnum party, DecorateType decoration)
        {
            TestGame.ShopAndOpenParty(party);
            Assert.Contains(decoration, CommonData.BoughtDecoration);
            // Flattens the five bought lists into instance names: each value's ToString plus the
            // (Clone) suffix that Unity's Instantiate gives copies.
            string[] _bought = new System.Collections.IEnumerable[] { CommonData.BoughtDecoration, CommonData.BoughtSnack, CommonData.BoughtItem, CommonData.BoughtFruit, CommonData.BoughtBeverage }.SelectMany(x => x.Cast<object>()).Select(x => x + "(Clone)").ToArray();
            Assert.Equal(8, _bought.Length);
            Host.Run(1.2f);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.装饰物飞入)));
            // With eight items this waits 0.5 × 8 + 1 = 5, time for each one to fly in.
            Host.Run(0.5f * _bought.Length + 1);
            AssertPlaced(_bought);

            GamePlayer.Execute("load " + party);
            int _mark = TestGame.Mark;
            // After a reload through the console command the items are in place at once and no
            // fly-in sound follows.
            AssertPlaced(_bought);
            Host.Run(1.2f);
            Assert.False(TestGame.Played(Sound(PartyEffectSounds.装饰物飞入), _mark));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void OneFingerPansWithInertiaTwoTurnButNotFromTheUIOrInABuilding()
        {
            Open(true);
            Transform _rig = One<PartyCameraController>().transform;
            Vector3 _start = _rig.position;
            GamePlayer.Drag(new Vector2(800, 500), new Vector2(1000, 500));
            Vector3 _released = _rig.position;
            // A 200 pixel rightward drag moves the rig left by more than 1, and inertia carries it
            // at least 0.1 further within 0.5 of release.
            Assert.True(_released.x < _start.x - 1);
            Host.Run(0.5f);
            Assert.True(_rig.position.x < _released.x - 0.1f);
            Host.Run(3);
            GamePlayer.Turn(30);
            Assert.InRange(_rig.eulerAngles.y, 20, 40);

            Vector3 _turned = _rig.position;
            GamePlayer.Drag(GamePlayer.ScreenPointOf("SwitchButton"), GamePlayer.ScreenPointOf("SwitchButton") - new Vector2(100, 0));
            Host.Run(1);
            // A drag that starts on the switch button must not pan the camera.
            Assert.Equal(_turned, _rig.position);
            EnterDrinks();
            GamePlayer.Drag(new Vector2(300, 900), new Vector2(600, 900));
            GamePlayer.Turn(30);
            Host.Run(1);
            // Inside a building neither the one-finger drag nor the turn acts: the position stays
            // and the yaw keeps its earlier 20 to 40.
            Assert.Equal(_turned, _rig.position);
            Assert.InRange(_rig.eulerAngles.y, 20, 40);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheListOpensAndClosesAndSendsCharactersOutTwelveAtMost()
        {
            Open(true);
            EnterDrinks();
            RectTransform _list = One<PartyUICharacterSelectUI>().ListTransform;
            // The list starts off screen, left of -1000, and each switch tap slides it to 0 or
            // back within 0.6.
            Assert.True(_list.anchoredPosition.x < -1000);
            GamePlayer.Tap("SwitchButton");
            Host.Run(0.6f);
            Assert.Equal(0, _list.anchoredPosition.x, 1);
            GamePlayer.Tap("SwitchButton");
            Host.Run(0.6f);
            Assert.True(_list.anchoredPosition.x < -1000);

            TestGame.DropCard(Ground(-4, 2));
            // Open(true) starts with three characters, so one ground drop makes four; the next
            // drop, on the stand, is seated in the first play position.
            Assert.Equal(4, Characters.Length);
            TestGame.DropCard(On(Drinks));
            Assert.NotNull(Drinks.PlayPosition[0].GetComponentInChildren<BeachPartyCharacter>());
            Assert.Equal("7", One<PartyUICharacterSelectUI>().CharacterNumber.text);
            // The manager's first child is the oldest character, the one removed once a drop would
            // pass twelve.
            BeachPartyCharacter _oldest = One<PartyCharacterManager>().transform.GetChild(0).GetComponent<BeachPartyCharacter>();
            for (int i = 0; i < 8; i++)
            {
                Host.Run(0.2f);
                TestGame.DropCard(Ground(-4, 2));
            }
            Host.Run(1);
            Assert.Equal(12, Characters.Length);
            // Three plus two plus eight would make thirteen, so the oldest is destroyed; Unity's
            // overloaded == reports a destroyed object as null.
            Assert.True(_oldest == null);
            Assert.Equal("0", One<PartyUICharacterSelectUI>().CharacterNumber.text);
            Assert.Equal(12, Object.FindObjectsOfType<PartyUICharacterSelectUIItem>().Count(x => x.IsSelected));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void CharactersWanderAndLandWhereTheyAreDropped()
        {
            Open(true);
            BeachPartyCharacter _character = Characters[0];
            Vector3 _before = _character.transform.position;
            Host.Run(8);
            Assert.NotEqual(_before, _character.transform.position);
            // Over 8 units every character has stayed on y = 0 and within 12 of the centre in x.
            Assert.True(Characters.All(x => x.transform.position.y == 0 && Mathf.Abs(x.transform.position.x) <= 12));

            Drag(_character, Ground(5, 0));
            // A drop on the ground lands within 0.1 of the point, and a drop at the screen point
            // (960, 1070) leaves the character where it was.
            Assert.InRange(Vector3.Distance(new Vector3(5, 0, 0), _character.transform.position), 0, 0.1f);
            Drag(_character, new Vector2(960, 1070));
            Assert.InRange(Vector3.Distance(new Vector3(5, 0, 0), _character.transform.position), 0, 0.1f);
            Drag(_character, On(Drinks));
            Assert.True(_character.IsInBuilding);
            // Dropping a character on the stand seats it, focuses the scene and plays the enter
            // sound.
            Assert.True(PartySceneManager.Instance.IsFocus);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.进入旋转木桶)));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TwoCharactersShowTheBuildingTheyWantAndGiveAHeartInIt()
        {
            Open(true);
            TestGame.RunUntil(() => Characters.Count(x => x.BillBoard.gameObject.activeSelf) == 2, 60);
            PartyBuildingItem[] _open = Object.FindObjectsOfType<PartyBuildingItem>();
            // Waits up to 60 for exactly two billboards; both wanting characters must want a
            // building that is active in the scene.
            Assert.Equal(2, Characters.Count(x => _open.Any(y => y.BuildingType == x.TargetType)));
            BeachPartyCharacter _character = Characters.First(x => x.BillBoard.gameObject.activeSelf);
            int _mark = TestGame.Mark;
            Drag(_character, On(_open.First(x => x.BuildingType == _character.TargetType)));
            // Taking a wanting character to its target gives one heart at once and hides its sign;
            // the collect sound and the first filled heart icon follow within 1.
            Assert.Equal(1, CommonData.CurrentHeartNumber);
            Assert.False(_character.BillBoard.gameObject.activeSelf);
            Host.Run(1);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.爱心收集), _mark));
            Assert.True(One<PartyUIManager>().HeartItems[0].IsFilled);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ABuildingTappedIsFocusedTipsAndReturnsEveryoneWithAHeart()
        {
            Open(true);
            EnterDrinks();
            Assert.Equal(Drinks.EnterCameraTransform.position, Camera.main.transform.position);
            Assert.True(One<PartyUIManager>().BuildingUI.activeSelf);
            Assert.True(One<PartyUICharacterSelectUI>().ListTransform.gameObject.activeSelf);
            Assert.True(TestGame.Played("沙滩饮料机"));
            Host.Run(4.1f);
            // After about four units the building's scale is no longer one, the idle tip shown
            // while nothing is placed.
            Assert.NotEqual(Vector3.one, Drinks.BuildingObject.transform.localScale);

            TestGame.DropCard(On(Drinks));
            TestGame.DropCard(On(Drinks));
            int _mark = TestGame.Mark;
            GamePlayer.Tap("ReturnButton");
            // Returning with two guests inside gives two hearts, one per guest, sends everyone out
            // and hides the building UI; within 1.1 the camera is back at local (0, 12, -16) with
            // control restored.
            Assert.Equal(2, CommonData.CurrentHeartNumber);
            Assert.True(Characters.All(x => !x.IsInBuilding));
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.通用按钮), _mark));
            Assert.False(One<PartyUIManager>().BuildingUI.activeSelf);
            Host.Run(1.1f);
            Assert.Equal(new Vector3(0, 12, -16), Camera.main.transform.localPosition);
            Assert.True(PartySceneManager.Instance.CanControl);
            Assert.False(PartySceneManager.Instance.IsEnterBuildingState);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void HeartsOpenTheNextBuildingThenRewardsAndItIsSaved()
        {
            Open(true);
            PartyBuildingBox _box = GameObject.Find("沙滩旋转木马Box").GetComponent<PartyBuildingBox>();
            // The second locked building's box shows 2, and tapping it without enough hearts plays
            // a refusal line.
            Assert.Equal("2", _box.NumberText[0].text);
            GamePlayer.Tap("沙滩旋转木马Box");
            Assert.True(TestGame.Played("爱心还不够哦不能打开礼盒"));

            EnterDrinks();
            for (int i = 0; i < 3; i++)
            {
                TestGame.DropCard(On(Drinks));
            }
            GamePlayer.Tap("ReturnButton");
            Host.Run(2);
            // Three guests and a return give three hearts, which store the first locked building
            // as open and lower the other box's number to 1; the open animation, the building and
            // a voice line follow, and the hearts reset to 0.
            Assert.True(PlayerStorageData.IsBuildingUnlocked(PartyTypeEnum.沙滩派对, PartyBuildingEnum.沙滩休息区));
            Assert.Equal("1", _box.NumberText[0].text);
            Animator _open = GameObject.Find("沙滩休息区Box").GetComponent<PartyBuildingBox>().BoxAnimator;
            Host.Run(1);
            Assert.True(_open.GetCurrentAnimatorStateInfo(0).IsName("Open"));
            TestGame.RunUntil(() => TestGame.Played("天气好热啊快休息一下吧"), 10);
            Assert.True(GameObject.Find("沙滩休息区").activeSelf);
            Assert.Equal(0, CommonData.CurrentHeartNumber);
            GamePlayer.Tap("ReturnButton");
            Assert.False(PartySceneManager.Instance.IsFocus);
            Assert.Empty(TestGame.Errors);

            Open(true, 3, true);
            // With every building open and three hearts, opening grants the reward at index 0, a
            // dance effect, moves the stored index to 1 and shows its reward object within 4.
            Assert.Equal(PartyDanceEffectEnum.泡泡拖尾特效, CommonData.CurrentDanceEffect);
            Assert.Equal(1, PlayerStorageData.GetCurrentUnlockItemIndex(PartyTypeEnum.沙滩派对));
            Host.Run(4);
            Assert.NotNull(GameObject.Find("RewardItems/Reward泡泡拖尾特效NoneNone(Clone)"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ABuildingWithoutABoxStillOpensAndLetsTheNextOneOpen()
        {
            Open(true);
            // With the first locked building's box removed, the unlock must still show the
            // building and clear IsUnlocking.
            One<PartyHeartProgressManager>().LockedBuildings[0].Building.BuildingBox = null;
            EnterDrinks();
            for (int i = 0; i < 3; i++)
            {
                TestGame.DropCard(On(Drinks));
            }
            GamePlayer.Tap("ReturnButton");
            TestGame.RunUntil(() => TestGame.Played("天气好热啊快休息一下吧"), 12);
            Assert.True(GameObject.Find("沙滩休息区").activeSelf);
            Assert.False(PartyHeartProgressManager.Instance.IsUnlocking);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void APartyLoadedBeforeAnyShoppingStillStartsItsGuide()
        {
            TestGame.NewInstall();
            // On a fresh install with nothing bought, loading through the console command must
            // still start the guide.
            GamePlayer.Execute("load " + ProjectSceneEnum.沙滩派对);
            TestGame.RunUntil(() => TestGame.Played("奇奇想坐在凳子上把他拖上去吧"), 10);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void SignsOfCharactersSentOutForNewOnesGoToOthers()
        {
            Open(true);
            TestGame.RunUntil(() => Characters.Count(x => x.TargetType != PartyBuildingEnum.None) == 2, 30);
            EnterDrinks();
            for (int i = 0; i < 12; i++)
            {
                Host.Run(0.2f);
                TestGame.DropCard(Ground(-4, 2));
            }
            Host.Run(11);
            Assert.Equal(12, Characters.Length);
            // Once two characters want buildings, twelve drops replace the earlier ones, and the
            // wanting signs pass to those who stay, so exactly two still want a building.
            Assert.Equal(2, Characters.Count(x => x.TargetType != PartyBuildingEnum.None));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheDrinksStandPoursDrinksAndRefillsTheSnacks()
        {
            Open(true);
            EnterDrinks();
            foreach (BeachPartyCharacter _guest in Characters)
            {
                Drag(_guest, On(Drinks));
            }
            // The character in the first seat is the one served below.
            BeachPartyCharacter _character = Drinks.PlayPosition[0].GetComponentInChildren<BeachPartyCharacter>();
            BeachPartyBuildingDrinksCup _cup = Drinks.CupList[0];
            GamePlayer.Tap("DrinkButton0");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.倒饮料)));
            Assert.True(_cup.DrinkLiquid.gameObject.activeSelf);
            Host.Run(1.1f);
            // DrinkButton0 pours into the first cup, and within 1.1 the cup waits at
            // DragStartPosition, ready to drag.
            Assert.Equal(_cup.DragStartPosition, _cup.transform.localPosition);
            Drag(_cup, On(_character));
            Assert.True(_character.isEating);
            Assert.True(_character.EatEffect.gameObject.activeSelf);
            Host.Run(1.6f);
            Assert.False(_cup.DrinkLiquid.gameObject.activeSelf);
            // After 1.6 of drinking the cup is empty and back at OriginalPosition.
            Assert.Equal(_cup.OriginalPosition, _cup.transform.localPosition);

            BeachPartyFood[] _snacks = Drinks.FoodPosition[0].GetComponentsInChildren<BeachPartyFood>();
            foreach (BeachPartyFood _snack in _snacks)
            {
                // Each snack goes to a character who is not eating, waiting up to 3 for one to be
                // free; within 1.1 of the last, every snack is shown again.
                TestGame.RunUntil(() => Characters.Any(x => !x.isEating), 3);
                Drag(_snack, On(Characters.First(x => !x.isEating)));
            }
            Host.Run(1.1f);
            Assert.True(_snacks.All(x => x.gameObject.activeSelf));
            Assert.Empty(TestGame.Errors);
        }
    

        [Fact]
        public void AFullBuildingSendsItsFirstGuestOutAndADropOnAnotherLandsOnTheGround()
        {
            Open(true, 0, true);
            EnterDrinks();
            for (int i = 0; i < 3; i++)
            {
                TestGame.DropCard(On(Drinks));
            }
            BeachPartyCharacter _first = Drinks.PlayPosition[0].GetComponentInChildren<BeachPartyCharacter>();
            TestGame.DropCard(On(Drinks));
            // A fourth guest on the full stand pushes out the one in the first seat, so three
            // remain inside.
            Assert.False(_first.IsInBuilding);
            Assert.Equal(3, Characters.Count(x => x.IsInBuilding));

            BeachPartyCharacter _guest2 = Drinks.PlayPosition[1].GetComponentInChildren<BeachPartyCharacter>();
            Drag(_guest2, On(GameObject.Find("沙滩休息区").GetComponent<Collider>()));
            Assert.False(_guest2.IsInBuilding);
            Assert.Equal(0, _guest2.transform.position.y);
            // Dragging a seated guest onto another building while the stand is focused puts it on
            // the ground at y = 0, and focus stays.
            Assert.True(PartySceneManager.Instance.IsFocus);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void RewardsComeRoundAgainAfterTheLast()
        {
            Open(true, 3, true, 2);
            Assert.Equal(new List<BowlingBUFFType> { BowlingBUFFType.冰球 }, CommonData.UnlockedBowlingBuffs);
            // Stored index 2 is the last reward: granting it adds the bowling buff, stores the
            // named party item, wraps the index to 0 and leaves no dance effect.
            Assert.Equal(0, PlayerStorageData.GetCurrentUnlockItemIndex(PartyTypeEnum.沙滩派对));
            Assert.True(PlayerStorageData.IsPartyItemUnlocked(PartyTypeEnum.沙滩派对, "沙滩派对保龄球增益效果冰球"));
            Assert.Equal(PartyDanceEffectEnum.None, CommonData.CurrentDanceEffect);
            Assert.Empty(TestGame.Errors);
        }
    }
}
