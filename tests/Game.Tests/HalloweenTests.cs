/*
 * Drives the Halloween party scene through taps, drags and card drops, and checks building
 * animations, saved unlocks and the sounds and voices written to the host's log. Each test first
 * calls Open, which resets to a new install, seeds Unity's random sequence and loads the scene.
 * Most tests then call Enter to put a character into one building before acting on it.
 * TestGame.Mark is a position in Host.Lines: Played(name, mark) and Host.Lines.Skip(mark) look
 * only at lines written after that point. Every test ends by asserting that TestGame.Errors is
 * empty.
 */
using System.Linq;
using Party;
using Party.Halloween;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HalloweenTests
    {
        /// <summary>
        /// Open unlocks these seven buildings by default and none of them when called with true.
        /// Buildings outside this list, such as 万圣节榨汁机 and 万圣节舞台, are used by the tests without
        /// being unlocked.
        /// </summary>
        private static readonly PartyBuildingEnum[] Locked = { PartyBuildingEnum.万圣节电视, PartyBuildingEnum.万圣节小火车, PartyBuildingEnum.万圣节厕所, PartyBuildingEnum.万圣节拍照, PartyBuildingEnum.万圣节抽奖盒, PartyBuildingEnum.万圣节糖果机, PartyBuildingEnum.万圣节服装 };

        /// <summary>
        /// Returns whichever object of type T Unity finds first, or null if there is none. Tests
        /// use it only where they expect a single such object.
        /// </summary>
        private static T One<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        private static string Sound(PartyEffectSounds sound)
        {
            // Played sounds are compared by the clip's asset name, so this turns an enum value
            // into the name that appears in the log.
            return SoundPlayManager.GetEffectSound(sound).name;
        }

        /// <summary>
        /// The character's own clip of the sound, as 奇奇开心.
        /// </summary>
        private static string Voice(PartyCharacter character, string sound)
        {
            // The enum member name is the character's type followed by the suffix. Enum.Parse
            // throws if no member has that name, which fails the calling test.
            return Sound((PartyEffectSounds)System.Enum.Parse(typeof(PartyEffectSounds), character.CharacterType + sound));
        }

        /// <summary>
        /// Opens the Halloween party, as the town does after a beach party, with every building
        /// open unless locked; characters come and go the same way each time.
        /// </summary>
        private static void Open(bool locked = false)
        {
            TestGame.NewInstall();
            // A fixed seed of 1 makes the guests' wandering and the gift box outcomes repeat from
            // run to run, which the gift box loop depends on.
            Random.InitState(1);
            PlayerStorageData.HasGuideBeachDrinkBefore = true;
            // With locked set to true this loops over an empty array, so none of the Locked
            // buildings are unlocked and the first test can watch one of them open.
            foreach (PartyBuildingEnum _type in locked ? new PartyBuildingEnum[0] : Locked)
            {
                PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.万圣节派对, _type);
            }
            CommonData.HasEnterPartyBefore = true;
            // This is called before the party type and scene are chosen, and Host.Run then gives
            // the scene 1.2 seconds to start before any test acts on it.
            TestGame.BoughtNothing();
            CommonData.SelectedParty = PartyTypeEnum.万圣节派对;
            TestGame.Open(ProjectSceneEnum.万圣节派对);
            Host.Run(1.2f);
        }

        /// <summary>
        /// Taps the building, waits for the camera and drops the list's first card on it;
        /// returns the character placed.
        /// </summary>
        private static HalloweenPartyCharacter Enter(string building)
        {
            // The 1.1 second wait lets the camera finish moving to the building before the card is
            // dropped at the building's screen point. The 0.3 second wait gives the character time
            // to be placed. The result is null if no character ends up under the building.
            GamePlayer.Tap(building);
            Host.Run(1.1f);
            TestGame.DropCard(GamePlayer.ScreenPointOf(building));
            Host.Run(0.3f);
            return GameObject.Find(building).GetComponentInChildren<HalloweenPartyCharacter>();
        }

        /// <summary>
        /// Presses on the object, moves the finger to the point and lets go.
        /// </summary>
        private static void Drag(Component item, Vector2 to)
        {
            GamePlayer.Drag(GamePlayer.ScreenPointOf(item.gameObject), to);
        }

        /// <summary>
        /// GameObject.Find returns null for a missing or inactive object, and reading .transform on
        /// null then throws.
        /// </summary>
        private static void Drag(string item, Component to)
        {
            Drag(GameObject.Find(item).transform, GamePlayer.ScreenPointOf(to.gameObject));
        }

        /// <summary>
        /// Drags the SpeedJoystick sideways by x pixels from its own screen point. The train tests
        /// move it up a gear with +100 and down with -100.
        /// </summary>
        private static void Lever(float x)
        {
            Drag(GameObject.Find("SpeedJoystick").transform, GamePlayer.ScreenPointOf("SpeedJoystick") + new Vector2(x, 0));
        }

        private static Animator Model(PartyCharacter character)
        {
            return character.AnimController.CharacterAnimator;
        }

        [Fact]
        public void ThePartyRunsWithTheHalloweenBuildingsAndHeartsOpenThem()
        {
            // Open(true) leaves every building in Locked locked. The scene should start with three
            // guests walking, no 万圣节电视 object, and its box showing the number 1.
            Open(true);
            HalloweenPartyCharacter[] _guests = Object.FindObjectsOfType<HalloweenPartyCharacter>();
            Assert.Equal(3, _guests.Length);
            Vector3 _before = _guests[0].transform.position;
            Assert.Null(GameObject.Find("万圣节电视"));
            Assert.Equal("1", GameObject.Find("万圣节电视Box").GetComponent<PartyBuildingBox>().NumberText[0].text);
            // Waits up to 60 for any guest's billboard to appear. By then the first guest must
            // have moved from where it started.
            TestGame.RunUntil(() => _guests.Any(x => x.BillBoard.gameObject.activeSelf), 60);
            Assert.NotEqual(_before, _guests[0].transform.position);

            // Enters the juicer and drops two more cards on it. Returning should then play the
            // unlock voice, show 万圣节电视 and save it as unlocked.
            Enter("万圣节榨汁机");
            TestGame.DropCard(GamePlayer.ScreenPointOf("万圣节榨汁机"));
            TestGame.DropCard(GamePlayer.ScreenPointOf("万圣节榨汁机"));
            GamePlayer.Tap("ReturnButton");
            TestGame.RunUntil(() => TestGame.Played("快看爱心又解锁了一个新地方一起来玩吧"), 10);
            Assert.True(GameObject.Find("万圣节电视").activeSelf);
            Assert.True(PlayerStorageData.IsBuildingUnlocked(PartyTypeEnum.万圣节派对, PartyBuildingEnum.万圣节电视));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheTVShowsAProgrammeThatCharactersWatchAndEatSnacksBy()
        {
            Open();
            GamePlayer.Tap("万圣节电视");
            HalloweenPartyTV _tv = One<HalloweenPartyTV>();
            Assert.True(_tv.TVScreen.activeSelf);
            // Tapping the TV switches the screen on with the 喜剧 item showing and plays the channel
            // switch sound.
            Assert.True(_tv.TVItems[(int)PartyTVProgramType.喜剧].gameObject.activeSelf);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.电视切换)));
            Host.Run(1.1f);
            HalloweenPartyCharacter _guest = Enter("万圣节电视");
            Host.Run(0.2f);
            Assert.True(Model(_guest).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.玩.看电视"));
            // Each tap on TVClickObject changes the programme: the first tap goes from 喜剧 to 恐怖.
            // The mark is taken between the second and third taps, so the laugh voice is required
            // from the third tap alone.
            GamePlayer.Tap("TVClickObject");
            Assert.True(_tv.TVItems[(int)PartyTVProgramType.恐怖].gameObject.activeSelf);
            Assert.False(_tv.TVItems[(int)PartyTVProgramType.喜剧].gameObject.activeSelf);
            GamePlayer.Tap("TVClickObject");
            int _mark = TestGame.Mark;
            GamePlayer.Tap("TVClickObject");
            Assert.True(TestGame.Played(Voice(_guest, "看电视大笑"), _mark));

            // The loop indexes _snacks[2], so it needs at least three snacks. Before each drag it
            // waits for the guest to finish eating, because a guest who is still eating could
            // refuse the snack.
            HalloweenPartyFood[] _snacks = One<HalloweenPartyBuildingTelevision>().Foods.ToArray();
            foreach (HalloweenPartyFood _snack in _snacks)
            {
                TestGame.RunUntil(() => !_guest.IsEating, 3);
                Drag(_snack, GamePlayer.ScreenPointOf(_guest.gameObject));
                Assert.True(_guest.IsEating);
                Host.Run(1.1f);
                // Every snack other than the one at index 2 must be hidden 1.1 seconds after it is
                // eaten. The one at index 2 is not checked here.
                Assert.False(_snack.gameObject.activeSelf && _snack != _snacks[2]);
            }
            Host.Run(0.5f);
            // Half a second after the last snack, all snacks must be shown again at full scale,
            // ready to be eaten again.
            Assert.True(_snacks.All(x => x.gameObject.activeSelf && x.transform.localScale == Vector3.one));
            _mark = TestGame.Mark;
            GamePlayer.Tap("ReturnButton");
            Assert.False(_tv.TVScreen.activeSelf);
            Assert.True(TestGame.Played("背景音乐", _mark));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheTrainLeverStepsThroughItsGearsByTapOrDrag()
        {
            Open();
            HalloweenPartyCharacter _rider = Enter("万圣节小火车");
            // Four seconds after the rider enters, the hint voice for the lever should have
            // played.
            Host.Run(4);
            Assert.True(TestGame.Played("点一点摇杆让火车开快些吧"));
            HalloweenPartyBuildingTrain _train = One<HalloweenPartyBuildingTrain>();
            // The first tap starts the train at animator speed 0.5 and plays the whistle and 小火车2.
            // After 0.6 seconds the lever must stand at 90 degrees, compared to one decimal place.
            GamePlayer.Tap("SpeedJoystick");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.火车汽笛)));
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.小火车2)));
            Assert.Equal(0.5f, _train.TrainAnimator.speed);
            Host.Run(0.6f);
            Assert.Equal(90, _train.SpeedJoystickTransform.localEulerAngles.z, 1);
            Assert.True(_train.TrainMoveEffect.gameObject.activeSelf);
            // The gears go 0, 0.5, 1 and then back to 0. A second tap gives speed 1, plays 小火车3
            // and sets 加速, and a drag of +100 reaches speed 1 as well. A tap at speed 1 wraps to 0
            // and clears 加速. From 0, +100 gives 0.5 and -100 gives 0 again.
            GamePlayer.Tap("SpeedJoystick");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.小火车3)));
            Assert.True(Model(_rider).GetBool("加速"));
            Lever(100);
            Assert.Equal(1, _train.TrainAnimator.speed);
            GamePlayer.Tap("SpeedJoystick");
            Assert.Equal(0, _train.TrainAnimator.speed);
            Assert.False(Model(_rider).GetBool("加速"));
            Lever(100);
            Assert.Equal(0.5f, _train.TrainAnimator.speed);
            Lever(-100);
            Assert.Equal(0, _train.TrainAnimator.speed);
            // Once the lever has been used, the hint must not play again during the next 5.5
            // seconds.
            int _mark = TestGame.Mark;
            Host.Run(5.5f);
            Assert.False(TestGame.Played("点一点摇杆让火车开快些吧", _mark));

            GamePlayer.Tap("ReturnButton");
            Assert.False(_train.TrainAnimator.GetBool("Run"));
            Assert.False(_rider.IsInBuilding);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ALeverDraggedBeforeTheTrainIsEnteredStillTakesATap()
        {
            // The lever is dragged while the train is empty. The first tap after a rider enters
            // must still act as the first gear: whistle and speed 0.5.
            Open();
            Lever(100);
            Enter("万圣节小火车");
            GamePlayer.Tap("SpeedJoystick");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.火车汽笛)));
            Assert.Equal(0.5f, One<HalloweenPartyBuildingTrain>().TrainAnimator.speed);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheToiletClosesFlushesOpensAndLetsTheCharacterOut()
        {
            Open();
            HalloweenPartyBuildingToilet _toilet = One<HalloweenPartyBuildingToilet>();
            HalloweenPartyCharacter _guest = Enter("万圣节厕所");
            // Timeline after entering: at once the 拉窗帘1 sound; at 1 second the drape blend shape
            // weight is 0; by 2 seconds the flush; by 4.8 seconds 拉窗帘2, weight 100 and the guest
            // standing at the exit.
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.拉窗帘1)));
            Host.Run(1);
            Assert.Equal(0, _toilet.Drape.GetBlendShapeWeight(0));
            Host.Run(1);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.冲马桶)));
            Host.Run(2.8f);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.拉窗帘2)));
            Assert.Equal(100, _toilet.Drape.GetBlendShapeWeight(0));
            Assert.Equal(_toilet.ExitPosition.position, _guest.transform.position);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ThePhotoBoothTakesThePictureThatFliesToTheCharacter()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节拍照");
            HalloweenPartyBuildingTakePicture _booth = One<HalloweenPartyBuildingTakePicture>();
            // Tapping the camera plays the shutter sound. After 0.6 seconds the photo is shown
            // with the character's sprite, its fly-out sound has played and the character select
            // list is hidden.
            GamePlayer.Tap("CameraObject");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.相机)));
            Host.Run(0.6f);
            Assert.True(_booth.UIPhoto.gameObject.activeSelf);
            Assert.NotNull(_booth.UIPhoto.CharacterImage.sprite);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.照片飞出)));
            Assert.False(One<PartyUIManager>().CharacterSelectUI.gameObject.activeSelf);
            // Tapping the photo hides it after 0.6 seconds, shows the select list again, puts a
            // ScenePhoto clone in the guest's right hand and plays the happy voice. After another
            // 2.1 seconds the photo is gone and the guest is at the booth exit.
            GamePlayer.Tap("UIPhoto");
            Host.Run(0.6f);
            Assert.False(_booth.UIPhoto.gameObject.activeSelf);
            Assert.True(One<PartyUIManager>().CharacterSelectUI.gameObject.activeSelf);
            Assert.NotNull(_guest.RightHand.Find("ScenePhoto(Clone)"));
            Assert.True(TestGame.Played(Voice(_guest, "开心")));
            Host.Run(2.1f);
            Assert.Null(_guest.RightHand.Find("ScenePhoto(Clone)"));
            Assert.Equal(_booth.ExitPosition.position, _guest.transform.position);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheCameraTakesNoPictureOnceThePhotoBoothGuestIsPickedOut()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节拍照");
            // Dragging the guest out of the booth to screen point (300, 300) before the tap must
            // stop the camera from firing for the following second.
            Drag(_guest, new Vector2(300, 300));
            GamePlayer.Tap("CameraObject");
            Host.Run(1);
            Assert.False(TestGame.Played(Sound(PartyEffectSounds.相机)));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void GiftBoxesGiveAGiftOrScareAndATapHitsAgain()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节抽奖盒");
            HalloweenPartyBuildingGifts _gifts = One<HalloweenPartyBuildingGifts>();
            // The box to watch is the one whose index matches the guest's parent in PlayPosition.
            // If the parent is not in that list, IndexOf gives -1 and the indexing throws.
            HalloweenPartyBuildingGiftItem _box = _gifts.GiftBox[_gifts.PlayPosition.IndexOf(_guest.transform.parent)];
            Assert.True(_box.HammerAnimator.gameObject.activeSelf);
            Assert.True(TestGame.Played(Voice(_guest, "打盒子")));
            int _presents = 0;
            int _scares = 0;
            // Runs at most 20 rounds and stops early once both a present and a scare have been
            // seen. With the fixed seed the rounds come out the same each run.
            for (int i = 0; i < 20 && (_presents == 0 || _scares == 0); i++)
            {
                int _mark = TestGame.Mark;
                // Each round waits up to 5 for the box to open after the mark and requires the
                // hammer hit before it. One more frame then lets the box put its content in place.
                TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.礼物盒打开), _mark), 5);
                Assert.True(TestGame.Played(Sound(PartyEffectSounds.锤击礼物盒), _mark));
                Host.Step();
                // A first child whose name starts with Gift counts as a present. Anything else,
                // including no child at all, counts as a scare, and the guest's animator must be
                // in the scare state.
                if (_box.GiftPosition.transform.childCount > 0 && _box.GiftPosition.transform.GetChild(0).name.StartsWith("Gift"))
                {
                    _presents++;
                    TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.礼物盒关闭), _mark), 3);
                }
                else
                {
                    _scares++;
                    TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.幽灵出现), _mark) || TestGame.Played(Sound(PartyEffectSounds.弹簧人), _mark), 3);
                    Assert.True(Model(_guest).GetCurrentAnimatorStateInfo(0).IsName("Base Layer.玩.敲礼物.吓一跳"));
                }
                // The 2.6 second wait lets the box finish before the tap on its gift position
                // makes the hammer strike again.
                Host.Run(2.6f);
                GamePlayer.Tap(_box.GiftPosition.name);
            }
            Assert.True(_presents > 0 && _scares > 0);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheCandyMachineMakesACandyThatACharacterEatsAndBlowsABubble()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节糖果机");
            HalloweenPartyBuildingCandyMachine _machine = One<HalloweenPartyBuildingCandyMachine>();
            GamePlayer.Tap("CandyMachineObject");
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.糖果机)));
            // Four seconds after the tap on the machine, the candy must be under CandyParent.
            Host.Run(4);
            HalloweenPartyBuildingCandyMachineCandy _candy = _machine.CandyParent.GetComponentInChildren<HalloweenPartyBuildingCandyMachineCandy>();
            Drag(_candy, GamePlayer.ScreenPointOf(_guest.gameObject));
            Assert.True(_guest.IsEating);
            Host.Run(1.1f);
            // A destroyed Unity object compares equal to null through Unity's == operator but is
            // not a null reference, so Assert.Null would not pass here.
            Assert.True(_candy == null);
            // The bubble gum clone and voice appear once the candy is eaten, and the clone is
            // removed within the next 2 seconds.
            Assert.NotNull(_guest.transform.Find("BubbleGum(Clone)"));
            Assert.True(TestGame.Played(Voice(_guest, "泡泡糖")));
            Host.Run(2);
            Assert.Null(_guest.transform.Find("BubbleGum(Clone)"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ACostumeDroppedOnACharacterDressesIt()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节服装");
            HalloweenPartyCloth _pumpkin = GameObject.Find("南瓜装").GetComponent<HalloweenPartyCloth>();
            Vector3 _place = _pumpkin.transform.position;
            Drag(_pumpkin, GamePlayer.ScreenPointOf(_guest.gameObject));
            // The costume is put on as soon as the drop lands: CurrentCloth, the effect and the
            // sound are checked with no wait. The cloth itself goes back to where it was, and the
            // effect clears within 1.6 seconds.
            Assert.Equal(CharacterClothesEnum.南瓜装, _guest.CurrentCloth);
            Assert.NotNull(_guest.transform.Find("ChangeClothEffect(Clone)"));
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.万圣节换装)));
            Assert.Equal(_place, _pumpkin.transform.position);
            Host.Run(1.6f);
            Assert.Null(_guest.transform.Find("ChangeClothEffect(Clone)"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheJuicerMakesJuiceOfTheFruitsColourForTheCup()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节榨汁机");
            Assert.True(TestGame.Played("可口的果汁谁想喝呢"));
            HalloweenPartyBuildingDrinksCup _cup = One<HalloweenPartyBuildingDrinksCup>();
            // After Fruit0 is dropped in, 3.1 seconds is enough for the squeeze sound, a full
            // liquid cut value and the cup moving to its drag position.
            Drag("Fruit0", One<HalloweenPartyBuildingDrinksJuicer>());
            Host.Run(3.1f);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.榨汁机榨汁)));
            Assert.Equal(_cup.FullValue, _cup.Liquid.material.GetFloat("_Cut"));
            Assert.Equal(_cup.CanDragPos, _cup.transform.localPosition);
            Drag(_cup, GamePlayer.ScreenPointOf(_guest.gameObject));
            Assert.True(_guest.IsEating);
            Host.Run(1.1f);
            Assert.False(_cup.Liquid.gameObject.activeSelf);

            // The guest must be done drinking the juice before the bottle is offered.
            TestGame.RunUntil(() => !_guest.IsEating, 3);
            HalloweenPartyDrink _bottle = One<HalloweenPartyDrink>();
            Drag(_bottle, GamePlayer.ScreenPointOf(_guest.gameObject));
            Host.Run(1.1f);
            Assert.False(_bottle.gameObject.activeSelf);
            GamePlayer.Tap("ReturnButton");
            Host.Run(1.1f);
            // After the guest has returned and the juicer is tapped again, the juice hint voice
            // must not play a second time.
            int _mark = TestGame.Mark;
            GamePlayer.Tap("万圣节榨汁机");
            Assert.False(TestGame.Played("可口的果汁谁想喝呢", _mark));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheStageOpensTheDanceStageWithTheCharacterAndCloth()
        {
            Open();
            // Tapping the stage with no character chosen passes 奇奇 in its Default clothes to the
            // stage scene.
            GamePlayer.Tap("万圣节舞台");
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.万圣节舞台.ToString(), 5);
            Assert.Equal(CharactersEnum.奇奇, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Equal(CharacterClothesEnum.Default, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);

            // Open resets to a new install again. This time a guest is dragged onto the stage, and
            // that guest's type and default cloth must be passed on.
            Open();
            HalloweenPartyCharacter _guest = One<HalloweenPartyCharacter>();
            Drag(_guest, GamePlayer.ScreenPointOf("万圣节舞台"));
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.万圣节舞台.ToString(), 5);
            Assert.Equal(_guest.CharacterType, CommonData.CurrentSelectToPlayCharacterCloth.PlayerType);
            Assert.Equal(_guest.DefaultCloth, CommonData.CurrentSelectToPlayCharacterCloth.ClothType);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void CoconutMilkIsDrunkAndComesBackButABusyCharacterRefusesIt()
        {
            Open();
            HalloweenPartyCharacter _guest = Enter("万圣节榨汁机");
            HalloweenPartyCoconutMilk _milk = One<HalloweenPartyCoconutMilk>();
            Vector3 _place = _milk.transform.position;
            int _mark = TestGame.Mark;
            Drag(_milk, GamePlayer.ScreenPointOf(_guest.gameObject));
            Assert.True(_guest.IsEating);
            Host.Run(1.1f);
            Assert.Equal(_place, _milk.transform.position);
            Assert.Equal(Vector3.one, _milk.transform.localScale);
            string _eat = Voice(_guest, "吃");
            // Counts exact log lines, which are the "[sound] " prefix followed by the clip name,
            // written after the mark. The eat voice must have played exactly once.
            Assert.Equal(1, Host.Lines.Skip(_mark).Count(x => x == "[sound] " + _eat));
            // The second drag comes while the guest is still busy. The milk must snap back and the
            // eat voice count must stay at 1.
            Drag(_milk, GamePlayer.ScreenPointOf(_guest.gameObject));
            Host.Run(0.6f);
            Assert.Equal(_place, _milk.transform.position);
            Assert.Equal(1, Host.Lines.Skip(_mark).Count(x => x == "[sound] " + _eat));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AnEmptyGiftBoxTappedScaresAloneAndClosesForTheNextTap()
        {
            Open();
            // Only the building is tapped; no guest is placed, so the hammer stays hidden.
            GamePlayer.Tap("万圣节抽奖盒");
            Host.Run(1.1f);
            HalloweenPartyBuildingGiftItem _box = One<HalloweenPartyBuildingGifts>().GiftBox[0];
            // Two rounds show that the box closes and empties itself each time: it opens with one
            // child, and after 3.6 seconds in total it has closed and has no children again.
            for (int i = 0; i < 2; i++)
            {
                int _mark = TestGame.Mark;
                GamePlayer.Tap("GiftPosition0");
                Assert.True(TestGame.Played(Sound(PartyEffectSounds.礼物盒打开), _mark));
                Host.Run(1.1f);
                Assert.Equal(1, _box.GiftPosition.transform.childCount);
                Assert.False(_box.HammerAnimator.gameObject.activeSelf);
                Host.Run(2.5f);
                Assert.True(TestGame.Played(Sound(PartyEffectSounds.礼物盒关闭), _mark));
                Assert.Equal(0, _box.GiftPosition.transform.childCount);
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AToiletGuestPickedUpOpensTheCurtainAndTheFlushStops()
        {
            Open();
            HalloweenPartyBuildingToilet _toilet = One<HalloweenPartyBuildingToilet>();
            HalloweenPartyCharacter _guest = Enter("万圣节厕所");
            Host.Run(1);
            // The guest is picked up 1 second in, before the flush at about 2 seconds. This must
            // reopen the curtain at once and keep the flush from ever playing.
            Drag(_guest, new Vector2(300, 300));
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.拉窗帘2)));
            Host.Run(4);
            Assert.Equal(100, _toilet.Drape.GetBlendShapeWeight(0));
            Assert.False(TestGame.Played(Sound(PartyEffectSounds.冲马桶)));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheJuicerTakesOneFruitAtATimeAndDroppedFruitGoesBack()
        {
            Open();
            Enter("万圣节榨汁机");
            Transform _fruit = GameObject.Find("Fruit1").transform;
            Vector3 _place = _fruit.position;
            Drag("Fruit0", One<HalloweenPartyBuildingDrinksJuicer>());
            // Fruit1 is dropped while Fruit0 is still being squeezed and must return to its
            // starting position.
            Drag("Fruit1", One<HalloweenPartyBuildingDrinksJuicer>());
            Assert.Equal(_place, _fruit.position);
            Host.Run(3);
            // These counts cover the whole log, not only lines after a mark. One lid sound is
            // expected after the first fruit, and a second once Fruit1 is accepted after the
            // juicer has finished.
            Assert.Equal(1, Host.Lines.Count(x => x == "[sound] " + Sound(PartyEffectSounds.榨汁机盖子1)));
            Drag("Fruit1", One<HalloweenPartyBuildingDrinksJuicer>());
            Host.Run(0.6f);
            Assert.Equal(2, Host.Lines.Count(x => x == "[sound] " + Sound(PartyEffectSounds.榨汁机盖子1)));
            Assert.Empty(TestGame.Errors);
        }
    }
}
