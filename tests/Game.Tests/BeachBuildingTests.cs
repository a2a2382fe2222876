/*
 * Drives the beach party scene through a simulated host and player, one building per test. Open
 * resets the install, unlocks the party buildings, fills CommonData and loads the scene; Enter
 * then taps a building and waits until the camera focuses on it. Tests move cards, items and
 * characters with drags and taps, and advance the clock with Host.Run or Host.Step. They check the
 * outcome through animator states and parameters, material floats, blend-shape weights, active
 * objects and the names of played clips, and each ends by asserting that TestGame recorded no
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Party;
using Party.BeachParty;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Game.Tests
{
    public class BeachBuildingTests
    {
        /// <summary>
        /// Returns whichever object FindObjectOfType finds, so it is only used where the scene is
        /// expected to hold one object of that type that matters.
        /// </summary>
        private static T One<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// Opens the beach party after the drink guide with every building open.
        /// </summary>
        private static void Open()
        {
            // NewInstall comes first so the storage flags and unlocks below are written onto a
            // fresh install rather than being wiped. Seeding Random with 1 makes the scene's
            // random picks, such as which characters appear, repeat from run to run.
            TestGame.NewInstall();
            Random.InitState(1);
            PlayerStorageData.HasGuideBeachDrinkBefore = true;
            PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.沙滩派对, PartyBuildingEnum.沙滩休息区);
            PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.沙滩派对, PartyBuildingEnum.沙滩旋转木马);
            CommonData.HasEnterPartyBefore = true;
            CommonData.SelectedParty = PartyTypeEnum.沙滩派对;
            // These lists and selections are set before TestGame.Open, so they are already in
            // place when the scene loads.
            CommonData.BoughtDecoration = new List<DecorateType>();
            CommonData.BoughtSnack = new List<SnackType>();
            CommonData.BoughtFruit = new List<FruitType>();
            CommonData.BoughtItem = new List<ToyType>();
            CommonData.BoughtBeverage = new List<Beverage>();
            TestGame.Open(ProjectSceneEnum.沙滩派对);
            // Lets the scene settle for 1.2 seconds before a test acts on it.
            Host.Run(1.2f);
        }

        /// <summary>
        /// Opens the party, taps the building and waits for the camera.
        /// </summary>
        private static T Enter<T>() where T : PartyBuildingItem
        {
            Open();
            T _building = One<T>();
            // Taps the building by its object name; after 1.1 seconds the focus assertion fails
            // the test early if the camera never focused.
            GamePlayer.Tap(_building.name);
            Host.Run(1.1f);
            Assert.True(PartySceneManager.Instance.IsFocus);
            return _building;
        }

        /// <summary>
        /// Drops the first free card of the list at the screen point; returns the new character.
        /// </summary>
        private static BeachPartyCharacter Seat(Vector2 at)
        {
            // The snapshot is taken before the drop so that Except leaves only the newcomer;
            // Single throws when the drop made no character or more than one, so every Seat call
            // also checks that exactly one was made.
            BeachPartyCharacter[] _before = Object.FindObjectsOfType<BeachPartyCharacter>();
            TestGame.DropCard(at);
            return Object.FindObjectsOfType<BeachPartyCharacter>().Except(_before).Single();
        }

        private static void Drag(Component item, Vector2 to)
        {
            GamePlayer.Drag(GamePlayer.ScreenPointOf(item.gameObject), to);
        }

        private static Vector2 On(Component target)
        {
            return GamePlayer.ScreenPointOf(target.gameObject);
        }

        /// <summary>
        /// Whether the character's own voice of that kind (奇奇开心, 兔子拒吃 ...) played.
        /// </summary>
        private static bool Voiced(PartyCharacter character, string kind, int from = 0)
        {
            // Enum.Parse throws when no PartyEffectSounds member has the joined name, which fails
            // the test rather than returning false. The optional from is a TestGame.Mark value, so
            // only clips played after that mark count.
            return Played((PartyEffectSounds)Enum.Parse(typeof(PartyEffectSounds), character.CharacterType + kind), from);
        }

        private static bool Played(PartyEffectSounds sound, int from = 0)
        {
            // Resolves the enum to its clip through SoundPlayManager and matches by clip name,
            // because TestGame records sounds by the name the audio stub prints.
            return TestGame.Played(SoundPlayManager.GetEffectSound(sound).name, from);
        }

        private static void Tap(Component item)
        {
            GamePlayer.Tap(On(item));
        }

        private static bool InState(PartyCharacter character, string state)
        {
            // Reads layer 0 and matches the full path under the 玩 sub-state machine, for example
            // "Base Layer.玩.蹦床".
            return character.AnimController.CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.玩." + state);
        }

        [Fact]
        public void BarbecueCooksRawFoodThatCharactersEatAndRegrowsIt()
        {
            BeachPartyBuildingBarbecue _barbecue = Enter<BeachPartyBuildingBarbecue>();
            BeachPartyCharacter _guest = Seat(On(_barbecue));
            GameObject _grill = _barbecue.transform.Find("烤架").gameObject;
            BeachPartyBuildingBarbecueFood _food = _barbecue.FoodList[0];
            // FoodList[1] has not been grilled, so dragging it to the guest must give the refusal
            // voice and no eating.
            Drag(_barbecue.FoodList[1], On(_guest));
            Assert.True(Voiced(_guest, "拒吃"));
            Assert.False(_guest.isEating);

            Drag(_food, GamePlayer.ScreenPointOf(_grill));
            Assert.True(Played(PartyEffectSounds.放食物));
            Host.Run(1);
            // One second into grilling the _Multiplier is partway (0.3 to 0.7); at 2.1 seconds it
            // has reached 1, the baked effect shows and the done sound has played.
            Assert.InRange(_food.FoodRenderer[0].material.GetFloat("_Multiplier"), 0.3f, 0.7f);
            Host.Run(1.1f);
            Assert.Equal(1, _food.FoodRenderer[0].material.GetFloat("_Multiplier"));
            Assert.True(_food.BakedEffect.gameObject.activeSelf);
            Assert.True(Played(PartyEffectSounds.烧烤熟了));
            Drag(_food, On(_guest));
            Assert.True(_guest.isEating);
            Assert.True(Voiced(_guest, "吃"));
            Host.Run(1.1f);
            Assert.False(_food.gameObject.activeSelf);

            // Grills (2.6 s) and feeds (2.1 s) every remaining food; the check below then expects
            // all foods back, active and raw (_Multiplier 0), once the whole list has been eaten.
            foreach (BeachPartyBuildingBarbecueFood _other in _barbecue.FoodList.Skip(1))
            {
                Drag(_other, GamePlayer.ScreenPointOf(_grill));
                Host.Run(2.6f);
                Drag(_other, On(_guest));
                Host.Run(2.1f);
            }
            Assert.True(_barbecue.FoodList.All(x => x.gameObject.activeSelf && x.FoodRenderer[0].material.GetFloat("_Multiplier") == 0));

            BeachPartyBuildingBarbecueSeasoning _seasoning = _barbecue.SeasoningList[0];
            // Press, one step, move 100 by 50 pixels while held, then another step: the drag over
            // the seasoning is what starts the scatter, and one second after release its effect is
            // hidden again.
            Host.Press(0, On(_seasoning));
            Host.Step();
            Host.Move(0, On(_seasoning) + new Vector2(100, 50));
            Host.Step();
            Assert.True(_seasoning.SeasoningAnimator.GetBool("scatter"));
            Assert.True(_seasoning.ScatterEffect.gameObject.activeSelf);
            Assert.True(Played(PartyEffectSounds.撒调料));
            Host.Release(0);
            Host.Run(1);
            Assert.False(_seasoning.ScatterEffect.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void BeachChairsSeatHatDrinkSprayAndShade()
        {
            BeachPartyBuildingBeachChair _chair = Enter<BeachPartyBuildingBeachChair>();
            Vector2 _building = On(_chair);
            // The drop keeps the building's screen height and takes the x of a lounger's play
            // position, so the x alone picks PlayPosition[0] or PlayPosition[2].
            BeachPartyCharacter _left = Seat(new Vector2(On(_chair.PlayPosition[0]).x, _building.y));
            BeachPartyCharacter _right = Seat(new Vector2(On(_chair.PlayPosition[2]).x, _building.y));
            Assert.Equal(_chair.PlayPosition[0], _left.transform.parent);
            Assert.Equal(_chair.PlayPosition[2], _right.transform.parent);
            Assert.True(InState(_left, "躺椅"));
            Assert.True(Played(PartyEffectSounds.躺椅));

            BeachPartyHat _hat = _chair.HatsParent.GetComponentInChildren<BeachPartyHat>();
            Drag(_hat, On(_left));
            Assert.Equal(1, _left.HatParent.childCount);
            Assert.False(_hat.gameObject.activeSelf);
            Assert.True(Played(PartyEffectSounds.帽子));

            // Food dropped on the right lounger's play position reaches its guest, who eats lying
            // down.
            Drag(_chair.Foods[0], On(_chair.PlayPosition[2]));
            Assert.True(_right.isEating);
            Assert.True(Voiced(_right, "躺着吃"));

            // The spray is held over the left guest: the 喷防晒 parameter is on while pressed and off
            // one step after release. The voice kind is 喷防晒 for 奇奇 and 喷防晒霜 for every other
            // character.
            Host.Press(0, On(_chair.Spray));
            Host.Step();
            Host.Move(0, On(_chair.PlayPosition[0]));
            Host.Step();
            Assert.True(_left.AnimController.CharacterAnimator.GetBool("喷防晒"));
            Assert.True(Voiced(_left, _left.CharacterType == CharactersEnum.奇奇 ? "喷防晒" : "喷防晒霜"));
            Assert.True(_chair.Spray.SprayEffect.gameObject.activeSelf);
            Host.Release(0);
            Host.Step();
            Assert.False(_left.AnimController.CharacterAnimator.GetBool("喷防晒"));

            SkinnedMeshRenderer _shade = _chair.umbrellas[0].Umbrella;
            // Each tap toggles the umbrella: after 0.6 seconds the first tap gives weight 100 with
            // 遮阳伞1, and the second gives weight 0 with 遮阳伞2.
            GamePlayer.Tap("Umbrella");
            Host.Run(0.6f);
            Assert.Equal(100, _shade.GetBlendShapeWeight(0));
            Assert.True(Played(PartyEffectSounds.遮阳伞1));
            GamePlayer.Tap("Umbrella");
            Host.Run(0.6f);
            Assert.Equal(0, _shade.GetBlendShapeWeight(0));
            Assert.True(Played(PartyEffectSounds.遮阳伞2));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheBowlingAlleyOpensBowlingWithQiqiOnATapOrTheDroppedCharacter()
        {
            Open();
            GamePlayer.Tap("沙滩保龄球馆");
            // A plain tap must load the bowling scene with 奇奇 in Default clothes.
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.保龄球场景.ToString(), 5);
            Assert.Equal(CharactersEnum.奇奇, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Equal(CharacterClothesEnum.Default, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);

            // Reopens the party so the second case starts fresh. First throws if no loaded
            // character wears 套装1, and dragging that character onto the alley must carry its type
            // and clothes into the scene.
            Open();
            BeachPartyCharacter _player = Object.FindObjectsOfType<BeachPartyCharacter>().First(x => x.CurrentCloth == CharacterClothesEnum.套装1);
            Drag(_player, On(One<BeachPartyBuildingBowlingAlley>()));
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.保龄球场景.ToString(), 5);
            Assert.Equal(_player.CharacterType, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Equal(CharacterClothesEnum.套装1, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheCarouselRunsOnItsButtonAndTheLeverSpeedsItUpAndDown()
        {
            BeachPartyBuildingCarousel _carousel = Enter<BeachPartyBuildingCarousel>();
            // One step after seating, the rider is in the carousel state and the button's effect
            // is showing.
            BeachPartyCharacter _rider = Seat(On(_carousel));
            Host.Step();
            Assert.True(InState(_rider, "旋转木马"));
            Assert.True(_carousel.PressButtonEffect.gameObject.activeSelf);

            GamePlayer.Tap("SpeedUpButton");
            Host.Run(0.6f);
            Assert.Equal(1, _carousel.CarouselAnimator.speed);
            Assert.True(Played(PartyEffectSounds.木桶运行常速));
            // After SpeedUpButton starts the ride at speed 1, the test waits for the lever hint
            // clip; RunUntil is given a limit of 6.
            TestGame.RunUntil(() => TestGame.Played("点一点摇杆会有惊喜哦"), 6);

            GamePlayer.Tap("UpDownSwitch");
            Host.Run(0.6f);
            // The lever switches to speed 3 with the 高低旋转 state, the effect, the rider's 加速 flag
            // and two sounds. The mark taken next shows that the hint is not repeated over the
            // following 11 seconds.
            Assert.Equal(3, _carousel.CarouselAnimator.speed);
            Assert.True(_carousel.CarouselAnimator.GetCurrentAnimatorStateInfo(0).IsName("高低旋转"));
            Assert.True(_carousel.UpDownEffect.gameObject.activeSelf);
            Assert.True(_rider.AnimController.CharacterAnimator.GetBool("加速"));
            Assert.True(Played(PartyEffectSounds.木桶加速运行) && Played(PartyEffectSounds.木桶彩带));
            int _mark = TestGame.Mark;
            Host.Run(11);
            Assert.False(TestGame.Played("点一点摇杆会有惊喜哦", _mark));

            // A second lever tap returns to speed 1 and 普通旋转, and a second SpeedUpButton tap
            // brings the speed to 0.
            GamePlayer.Tap("UpDownSwitch");
            Host.Run(0.6f);
            Assert.Equal(1, _carousel.CarouselAnimator.speed);
            Assert.True(_carousel.CarouselAnimator.GetCurrentAnimatorStateInfo(0).IsName("普通旋转"));
            GamePlayer.Tap("SpeedUpButton");
            Host.Run(0.6f);
            Assert.Equal(0, _carousel.CarouselAnimator.speed);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheGiftTreeBoxBreaksOnTheThirdHitAndGivesAGift()
        {
            BeachPartyBuildingGiftTree _tree = Enter<BeachPartyBuildingGiftTree>();
            BeachPartyCharacter _guest = Seat(On(_tree));
            // Exactly one stick is shown, and it must belong to the seated character's type.
            Assert.True(_tree.Sticks.Single(x => x.gameObject.activeSelf).CharacterType == _guest.CharacterType);
            Assert.True(TestGame.Played("点一点树上的盒子会有惊喜哦"));
            Host.Step();
            Assert.True(InState(_guest, "敲礼物"));
            // Three taps break the box; sounds are checked right away, before any time passes.
            for (int i = 0; i < 3; i++)
            {
                GamePlayer.Tap("GiftBox");
            }
            Assert.True(Played(PartyEffectSounds.棍打礼物盒));
            Assert.True(Played(PartyEffectSounds.礼物盒破碎));
            // Timeline from the third tap: at 0.6 s the box trigger is hidden and the break effect
            // shows, at 1.6 s the gift appears as a clone, at 3.6 s the guest's happy voice has
            // played, and at 4.7 s the guest stands at the exit and the box is back with its
            // refresh sound.
            Host.Run(0.6f);
            Assert.False(_tree.BoxTrigger.gameObject.activeSelf);
            Assert.True(_tree.BreakEffect.gameObject.activeSelf);
            Host.Run(1);
            Assert.True(Played(PartyEffectSounds.礼物出现));
            Assert.NotNull(GameObject.Find("Gift(Clone)"));
            Host.Run(2);
            Assert.True(Voiced(_guest, "开心"));
            Host.Run(1.1f);
            Assert.Equal(_tree.ExitPosition.position, _guest.transform.position);
            Assert.True(_tree.BoxTrigger.gameObject.activeSelf);
            Assert.True(Played(PartyEffectSounds.敲礼盒刷新));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheStageOpensTheDanceStageWithTheDroppedCharacterOrQiqi()
        {
            Open();
            // Takes the first character found, whatever it wears, and the stage must carry its
            // type and clothes.
            BeachPartyCharacter _dancer = Object.FindObjectsOfType<BeachPartyCharacter>()[0];
            Drag(_dancer, On(One<BeachPartyBuildingStage>()));
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.沙滩舞台.ToString(), 5);
            Assert.Equal(_dancer.CharacterType, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Equal(_dancer.CurrentCloth, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);

            // A plain tap after a reload must fall back to 奇奇.
            Open();
            GamePlayer.Tap("沙滩舞台");
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.沙滩舞台.ToString(), 5);
            Assert.Equal(CharactersEnum.奇奇, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void PoolGuestsSlideInTurnAndFloatWhileBallsDipAndTheToySails()
        {
            BeachPartyBuildingSwimmingPool _pool = Enter<BeachPartyBuildingSwimmingPool>();
            BeachPartyCharacter _first = Seat(On(_pool));
            BeachPartyCharacter _second = Seat(On(_pool));
            // Guests slide one at a time: at 0.2 s only the first is sliding, and its splash clip
            // name puts 滑梯入水 before the character type, the reverse of Voiced. At 1.1 s the second
            // is sliding, and at 1.7 s the first floats at PlayPosition[0] in 游泳圈1.
            Host.Run(0.2f);
            Assert.True(InState(_first, "滑梯"));
            Assert.False(InState(_second, "滑梯"));
            Assert.True(Played((PartyEffectSounds)Enum.Parse(typeof(PartyEffectSounds), "滑梯入水" + _first.CharacterType)));
            Host.Run(0.9f);
            Assert.True(InState(_second, "滑梯"));
            Host.Run(0.6f);
            Assert.True(InState(_first, "游泳圈1"));
            Assert.Equal(_pool.PlayPosition[0], _first.transform.parent);
            Assert.True(_pool.WaterEffect.gameObject.activeSelf);
            // At 3.3 s the first buoy is back at its local origin and enabled.
            Host.Run(1.6f);
            Assert.Equal(Vector3.zero, _pool.BuoyList[0].transform.localPosition);
            Assert.True(_pool.BuoyList[0].enabled);

            BeachPartyBuildingSwimmingPoolBall _ball = One<BeachPartyBuildingSwimmingPoolBall>();
            // A tapped ball dips below -0.5 local y within 0.2 seconds, then returns to 0 (to 2
            // decimals) one second later.
            Tap(_ball);
            Host.Run(0.2f);
            Assert.True(_ball.transform.localPosition.y < -0.5f);
            Assert.True(_ball.WaterEffect.gameObject.activeSelf);
            Host.Run(1);
            Assert.Equal(0, _ball.transform.localPosition.y, 2);

            BeachPartyBuildingSwimmingPoolToy _toy = One<BeachPartyBuildingSwimmingPoolToy>();
            // The toy's position before the tap is kept, so the final check shows the toy moved
            // during the 5 seconds after its 点击 state.
            Vector3 _was = _toy.transform.localPosition;
            Tap(_toy);
            Host.Step();
            Assert.True(_toy.ToyAnimator.GetCurrentAnimatorStateInfo(0).IsName("点击"));
            Host.Run(5);
            Assert.NotEqual(_was, _toy.transform.localPosition);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheToiletClosesFlushesOpensAndLetsTheCharacterOut()
        {
            BeachPartyBuildingToilet _toilet = Enter<BeachPartyBuildingToilet>();
            BeachPartyCharacter _guest = Seat(On(_toilet));
            Host.Step();
            Assert.True(InState(_guest, "厕所"));
            Assert.True(Played(PartyEffectSounds.拉窗帘1));
            // At 1.1 s the drape weight is 0. The flush plays by 2.1 s, while 拉窗帘2 has not played
            // yet; by 5.1 s the second curtain sound has played, the weight is back to 100 and the
            // guest stands at the exit.
            Host.Run(1.1f);
            Assert.Equal(0, _toilet.Drape.GetBlendShapeWeight(0));
            Host.Run(1);
            Assert.True(Played(PartyEffectSounds.冲马桶));
            Assert.False(Played(PartyEffectSounds.拉窗帘2));
            Host.Run(3);
            Assert.True(Played(PartyEffectSounds.拉窗帘2));
            Assert.Equal(100, _toilet.Drape.GetBlendShapeWeight(0));
            Assert.Equal(_toilet.ExitPosition.position, _guest.transform.position);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ATrampolineJumpsOnATapUntilTheJumpEnds()
        {
            BeachPartyBuildingTrampoline _trampoline = Enter<BeachPartyBuildingTrampoline>();
            BeachPartyCharacter _jumper = Seat(On(_trampoline));
            BeachPartyBuildingTrampolineItem _item = _trampoline.TrampolineItem[0];
            // Seating alone sets Play; the Jump flag, the voice and the effect need a tap on the
            // character.
            Assert.True(_item.TrampolineAnimator.GetBool("Play"));
            int _mark = TestGame.Mark;
            Tap(_jumper);
            Assert.True(_item.TrampolineAnimator.GetBool("Jump"));
            Assert.True(Voiced(_jumper, "蹦床", _mark));
            Assert.True(_item.JumpEffect.gameObject.activeSelf);
            // One of the three bounce clips plays within a second. At 1.6 s Jump is cleared but
            // the character stays in the 蹦床 state, and the next second brings no bounce clip, so
            // jumps do not repeat without another tap.
            Host.Run(1);
            Assert.True(Played(PartyEffectSounds.蹦床1, _mark) || Played(PartyEffectSounds.蹦床2, _mark) || Played(PartyEffectSounds.蹦床3, _mark));
            Host.Run(0.6f);
            Assert.False(_item.TrampolineAnimator.GetBool("Jump"));
            Assert.True(InState(_jumper, "蹦床"));
            _mark = TestGame.Mark;
            Host.Run(1);
            Assert.False(Played(PartyEffectSounds.蹦床1, _mark) || Played(PartyEffectSounds.蹦床2, _mark) || Played(PartyEffectSounds.蹦床3, _mark));
            Assert.Empty(TestGame.Errors);
        }
        [Fact]
        public void AJumperSentOutOfThePartyMidJumpFreesItsTrampoline()
        {
            Open();
            BeachPartyBuildingTrampoline _trampoline = One<BeachPartyBuildingTrampoline>();
            // Child 0 of the character manager is taken as the oldest character and placed on the
            // trampoline.
            BeachPartyCharacter _oldest = One<PartyCharacterManager>().transform.GetChild(0).GetComponent<BeachPartyCharacter>();
            Drag(_oldest, On(_trampoline));
            Host.Run(1.1f);
            // Nine cards are dropped on open ground at world point (6, 0, -4), 0.2 seconds apart.
            // The tenth drop comes just after the oldest character is tapped into a jump, and the
            // test then expects that character destroyed.
            Vector2 _ground = Camera.main.WorldToScreenPoint(new Vector3(6, 0, -4));
            for (int i = 0; i < 9; i++)
            {
                Host.Run(0.2f);
                TestGame.DropCard(_ground);
            }
            Tap(_oldest);
            Host.Run(0.3f);
            TestGame.DropCard(_ground);
            Host.Run(0.3f);
            Assert.True(_oldest == null);
            int _mark = TestGame.Mark;
            // With the jumper gone, no bounce clip may play, and a newly seated character's tap
            // must still set Jump on TrampolineItem[0].
            Host.Run(2);
            Assert.False(Played(PartyEffectSounds.蹦床1, _mark) || Played(PartyEffectSounds.蹦床2, _mark) || Played(PartyEffectSounds.蹦床3, _mark));

            Tap(Seat(On(_trampoline)));
            Assert.True(_trampoline.TrampolineItem[0].TrampolineAnimator.GetBool("Jump"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ABusyEaterSendsCookedFoodBackToTheGrillAndLeavingResetsIt()
        {
            BeachPartyBuildingBarbecue _barbecue = Enter<BeachPartyBuildingBarbecue>();
            BeachPartyCharacter _guest = Seat(On(_barbecue));
            BeachPartyBuildingBarbecueFood _first = _barbecue.FoodList[0];
            BeachPartyBuildingBarbecueFood _second = _barbecue.FoodList[1];
            // The second food's resting local position is kept so the reset on leaving can be
            // compared with it.
            Vector3 _rest = _second.transform.localPosition;
            Vector2 _grill = GamePlayer.ScreenPointOf(_barbecue.transform.Find("烤架").gameObject);
            Drag(_first, _grill);
            Drag(_second, _grill);
            Host.Run(2.6f);
            // Both cooked foods are fed back to back; while the guest is still eating the first,
            // the second stays active and returns to FoodPositions[1].
            Drag(_first, On(_guest));
            Drag(_second, On(_guest));
            Host.Run(0.6f);
            Assert.True(_second.gameObject.activeSelf);
            Assert.Equal(_barbecue.FoodPositions[1].position, _second.transform.position);

            // Leaving the building resets the sent-back food at once: resting position,
            // _Multiplier 0 and no baked effect.
            GamePlayer.Tap("ReturnButton");
            Assert.Equal(_rest, _second.transform.localPosition);
            Assert.Equal(0, _second.FoodRenderer[0].material.GetFloat("_Multiplier"));
            Assert.False(_second.BakedEffect.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void FoodLeftCookingStaysRawAndTheNextVisitCountsItsOwnEatenFood()
        {
            BeachPartyBuildingBarbecue _barbecue = Enter<BeachPartyBuildingBarbecue>();
            Vector2 _grill = GamePlayer.ScreenPointOf(_barbecue.transform.Find("烤架").gameObject);
            BeachPartyBuildingBarbecueFood _raw = _barbecue.FoodList[0];
            // Food left on the grill for one second and then abandoned by leaving stays raw, and
            // the done sound never plays, even 1.5 seconds later.
            Drag(_raw, _grill);
            Host.Run(1);
            GamePlayer.Tap("ReturnButton");
            Host.Run(1.5f);
            Assert.Equal(0, _raw.FoodRenderer[0].material.GetFloat("_Multiplier"));
            Assert.False(_raw.BakedEffect.gameObject.activeSelf);
            Assert.False(Played(PartyEffectSounds.烧烤熟了));

            // Visit one eats FoodList[2] and is left, visit two re-enters and eats FoodList[0] and
            // FoodList[1] with the same guest. The final checks expect only the second visit's
            // food hidden and the first visit's food active again.
            BeachPartyBuildingBarbecueFood[] _eaten = { _barbecue.FoodList[2], _barbecue.FoodList[0], _barbecue.FoodList[1] };
            for (int i = 0; i < 3; i++)
            {
                if (i < 2)
                {
                    // Before re-entering, waits until the scene has left its building-entering
                    // state, since a tap during the camera move may not register.
                    TestGame.RunUntil(() => !PartySceneManager.Instance.IsEnterBuildingState, 5);
                    GamePlayer.Tap(_barbecue.name);
                    Host.Run(1.1f);
                    Seat(On(_barbecue));
                }
                Drag(_eaten[i], _grill);
                Host.Run(2.6f);
                Drag(_eaten[i], On(_barbecue.PlayPosition[0]));
                Host.Run(2.1f);
                if (i == 0)
                {
                    GamePlayer.Tap("ReturnButton");
                }
            }
            Assert.False(_eaten[1].gameObject.activeSelf || _eaten[2].gameObject.activeSelf);
            Assert.True(_eaten[0].gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ADropOnATakenLoungerSendsItsGuestToTheGround()
        {
            BeachPartyBuildingBeachChair _chair = Enter<BeachPartyBuildingBeachChair>();
            // Both drops land on the same lounger: the newcomer takes PlayPosition[0], and the
            // earlier guest leaves the building and stands on the ground at y 0.
            Vector2 _lounger = new Vector2(On(_chair.PlayPosition[0]).x, On(_chair).y);
            BeachPartyCharacter _first = Seat(_lounger);
            BeachPartyCharacter _second = Seat(_lounger);
            Assert.False(_first.IsInBuilding);
            Assert.Equal(0, _first.transform.position.y, 2);
            Assert.Equal(_chair.PlayPosition[0], _second.transform.parent);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheLastRiderPickedUpStopsTheCarousel()
        {
            BeachPartyBuildingCarousel _carousel = Enter<BeachPartyBuildingCarousel>();
            BeachPartyCharacter _rider = Seat(On(_carousel));
            GamePlayer.Tap("SpeedUpButton");
            Host.Run(0.6f);
            // The point (300, 700) is an arbitrary screen spot off the carousel; removing the only
            // rider must bring the speed to 0 and hide the button effect.
            Drag(_rider, new Vector2(300, 700));
            Host.Run(0.6f);
            Assert.False(_rider.IsInBuilding);
            Assert.Equal(0, _carousel.CarouselAnimator.speed);
            Assert.False(_carousel.PressButtonEffect.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheToiletGuestPickedUpStopsTheFlushAndOpensTheCurtain()
        {
            BeachPartyBuildingToilet _toilet = Enter<BeachPartyBuildingToilet>();
            BeachPartyCharacter _guest = Seat(On(_toilet));
            Host.Run(1.1f);
            // The guest is taken out after 1.1 s, before the flush. In the following 4 seconds the
            // flush never plays, the drape weight returns to 100 and the guest is not moved to the
            // exit.
            Drag(_guest, new Vector2(300, 700));
            Host.Run(4);
            Assert.False(Played(PartyEffectSounds.冲马桶));
            Assert.Equal(100, _toilet.Drape.GetBlendShapeWeight(0));
            Assert.NotEqual(_toilet.ExitPosition.position, _guest.transform.position);
            Assert.Empty(TestGame.Errors);
        }
    }
}
