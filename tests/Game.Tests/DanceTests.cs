/*
 * Drives the dance stage through the test host: picking dancers, starting a song, grading taps and
 * drags, awarding hearts, showing first-time guides and leaving the stage. Open writes storage and
 * CommonData before TestGame.Open, covering the guide flags, which song was already played on the
 * stage, the party, the effect and Rabbit's outfit. Confirm waits until one of the manager's songs
 * is heard and returns it. Hit uses a note's ButtonType to wait for the matching UI item and then
 * tap it, drag it from end to end or trace its circle path. Lookups go through FindObjectOfType on
 * every call, so they always see the scene loaded now, even after TestGame.Restart or a reopened
 * stage.
 */
using System.Collections.Generic;
using System.Linq;
using Party;
using Party.Dance;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DanceTests
    {
        /// <summary>
        /// Returns the first live object of type T, looked up again on every call rather than
        /// cached.
        /// </summary>
        private static T One<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }

        private static PartyDanceUIManager UI
        {
            get { return One<PartyDanceUIManager>(); }
        }

        /// <summary>
        /// Turns a sound enum into its clip name, because TestGame.Played checks by name.
        /// </summary>
        private static string Sound(PartyEffectSounds sound)
        {
            return SoundPlayManager.GetEffectSound(sound).name;
        }

        /// <summary>
        /// Opens the stage as the party's stage building does, with Rabbit in 套装1 (南瓜装); guidesDone: a
        /// dance was played before with hearts and its guides; song: the one still to play (-1: both).
        /// </summary>
        private static void Open(bool guidesDone = true, int song = 0, PartyTypeEnum party = PartyTypeEnum.沙滩派对, PartyDanceEffectEnum effect = PartyDanceEffectEnum.None, bool newInstall = true)
        {
            // Passing false keeps the storage from an earlier run, so that after TestGame.Restart
            // a test can check what was saved.
            if (newInstall)
            {
                TestGame.NewInstall();
            }
            if (guidesDone)
            {
                // A heart count of 1 and all three guide flags stand for an earlier finished
                // dance. The last test shows that a song ending with 0 hearts clears
                // HasGuideDanceClick again.
                PlayerStorageData.LastDanceHeartNumber = 1;
                PlayerStorageData.HasGuideDanceClick = PlayerStorageData.HasGuideDanceDrag = PlayerStorageData.HasGuideDanceCircleDrag = true;
            }
            ProjectSceneEnum _stage = party == PartyTypeEnum.沙滩派对 ? ProjectSceneEnum.沙滩舞台 : ProjectSceneEnum.万圣节舞台;
            if (song >= 0)
            {
                // Marks song 1 - song as played, which leaves `song` (0 or 1) as the only one not
                // yet heard on this stage. With -1 the stage entry is left as the install made it.
                CommonData.PartyDancePlayedSound[_stage.ToString()] = new List<int> { 1 - song };
            }
            TestGame.BoughtNothing();
            CommonData.SelectedParty = party;
            CommonData.CurrentDanceEffect = effect;
            // Rabbit wears 套装1 at the beach party and 南瓜装 at the other party. The first test
            // checks for the 套装1 model under Model/Cloth.
            CommonData.CurrentSelectToPlayCharacterCloth = new PartyPlayerClothItem { PlayerType = CharactersEnum.兔子, ClothType = party == PartyTypeEnum.沙滩派对 ? CharacterClothesEnum.套装1 : CharacterClothesEnum.南瓜装 };
            TestGame.Open(_stage);
            // 1.5 seconds let the stage load and show the character selection.
            Host.Run(1.5f);
        }

        /// <summary>
        /// Confirms (unless tap is false) and runs until a song starts; returns the song.
        /// </summary>
        private static PartyDanceSongData Confirm(bool tap = true)
        {
            // The mark is taken before the tap, so only a song heard after confirming can match.
            int _mark = TestGame.Mark;
            if (tap)
            {
                GamePlayer.Tap("ConfirmSelectButton");
            }
            PartyDanceGameManager _game = One<PartyDanceGameManager>();
            PartyDanceSongData _song = null;
            // The condition assigns _song as it searches, and it becomes true once any SongList
            // entry's clip has played since the mark, checked for up to 12 seconds.
            TestGame.RunUntil(() => (_song = _game.SongList.Find(x => TestGame.Played(x.Song.name, _mark))) != null, 12);
            return _song;
        }

        private static PartyDanceCharacter Dancer(int place)
        {
            return One<PartyDanceGameManager>().Positions[place].GetComponentInChildren<PartyDanceCharacter>();
        }

        private static string State(int place)
        {
            // Gives the full animator state path, such as "Base Layer.Dance", which the tests
            // compare against.
            return Dancer(place).CharacterAnimator.CharacterAnimator.GetCurrentStatePath();
        }

        private static Vector2 On(Component item)
        {
            return GamePlayer.ScreenPointOf(item.gameObject);
        }

        private static void Tap(Component item)
        {
            // Trace with false and a single point works as a tap. Trace(true, ...) leaves the
            // touch held, which is why the reversed-line test calls Host.Release(0) afterwards.
            TestGame.Trace(false, On(item));
        }

        private static PartyDanceUIButtonItem Click(PartyDanceButtonEnum type)
        {
            return UI.ClickButtons.Find(x => x.ButtonType == type);
        }

        private static PartyDanceUIButtonDragItem Line(PartyDanceButtonEnum type)
        {
            return UI.DragButtons.Find(x => x.ButtonType == type);
        }

        private static PartyDanceUIButtonCircleDragItem Circle(PartyDanceButtonEnum type)
        {
            return UI.CircleDragItem.Find(x => x.ButtonType == type);
        }

        private static Vector2[] Path(PartyDanceUIButtonCircleDragItem circle, int count)
        {
            // Takes the first `count` path points as screen points. Seven complete a circle in
            // these tests, and four stop partway round.
            return circle.PathPoints.Take(count).Select(x => On(x)).ToArray();
        }

        /// <summary>
        /// Waits for the note's button and hits it: a tap, a drag to the end or along the path.
        /// </summary>
        private static void Hit(PartyDanceSongData.SongNodeInfo note)
        {
            // Button kinds follow enum order: values below LeftDrag are taps, values from LeftDrag
            // up to MoveLeftCricle are line drags, and the rest are circle drags. Each branch
            // waits up to 20 seconds for its item to appear before acting.
            if (note.ButtonType < PartyDanceButtonEnum.LeftDrag)
            {
                TestGame.RunUntil(() => Click(note.ButtonType).ButtonObject.activeSelf, 20);
                Tap(Click(note.ButtonType));
            }
            else if (note.ButtonType < PartyDanceButtonEnum.MoveLeftCricle)
            {
                PartyDanceUIButtonDragItem _line = Line(note.ButtonType);
                TestGame.RunUntil(() => _line.SlideObject.activeSelf, 20);
                // A reversed note is dragged from DragEnd back to DragStart, and any other note
                // from DragStart to DragEnd.
                TestGame.Trace(false, On(note.IsReverse ? _line.DragEnd : _line.DragStart), On(note.IsReverse ? _line.DragStart : _line.DragEnd));
            }
            else
            {
                PartyDanceUIButtonCircleDragItem _circle = Circle(note.ButtonType);
                TestGame.RunUntil(() => _circle.SlideObject.activeSelf, 20);
                TestGame.Trace(false, Path(_circle, 7));
            }
        }

        [Fact]
        public void TheCharacterFromThePartyStandsOnTheStageAndTwoMoreAreDraggedOn()
        {
            Open();
            // Place 0 holds the character chosen in CommonData, and the counter reads "2", the
            // number of dancers still to be added.
            Assert.Equal(CharactersEnum.兔子, Dancer(0).CharacterType);
            Assert.NotNull(Dancer(0).transform.Find("Model/Cloth/兔子_套装1(Clone)"));
            Assert.True(TestGame.Played("你想让谁上台跳舞呢"));
            Assert.Equal("2", UI.CharacterSelectUI.CharacterNumber.text);
            // Dropping a card at the screen centre puts its character on place 1, plays the change
            // sound and shows the confirm button. A second drop fills place 2, hides the button
            // and starts the countdown with its sound.
            PartyUICharacterSelectUIItem _card = TestGame.DropCard(new Vector2(960, 600));
            Assert.Equal(_card.PlayerClothData.CharacterType, Dancer(1).CharacterType);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.角色更换)));
            Assert.True(UI.ConfirmSelectButton.activeSelf);
            Host.Run(1);
            TestGame.DropCard(new Vector2(960, 600));
            Assert.NotNull(Dancer(2));
            Assert.False(UI.ConfirmSelectButton.activeSelf);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.倒计时)));
            Assert.True(UI.TimeCountdown.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AnUnlockedEffectIsShownThenTheSongStartsWithDanceAndCameraMoves()
        {
            Open(effect: PartyDanceEffectEnum.泡泡拖尾特效);
            // With an effect set, confirming first shows its display prefab and voice line. Three
            // seconds later each hand holds one item, the hand sound has played and the Show state
            // is running, all before the song begins.
            GamePlayer.Tap("ConfirmSelectButton");
            Host.Run(0.5f);
            Assert.NotNull(UI.transform.Find("泡泡拖尾特效展示(Clone)"));
            Assert.True(TestGame.Played("这是送你的新道具跳舞会有神奇的效果哦"));
            Host.Run(3);
            Assert.Equal(1, Dancer(0).LeftHand.childCount);
            Assert.Equal(1, Dancer(0).RightHand.childCount);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.兔子手部)));
            Assert.Equal("Base Layer.Show", State(0));
            Assert.False(UI.TimeCountdown.gameObject.activeSelf);
            PartyDanceSongData _song = Confirm(false);
            // Song 1 was marked played, so SongList[0] is the one chosen. Once it starts, the
            // stage's played list is empty again, since every song has now been heard.
            Assert.Same(One<PartyDanceGameManager>().SongList[0], _song);
            Assert.Empty(CommonData.PartyDancePlayedSound["沙滩舞台"]);
            Host.Run(0.1f);
            Assert.Equal("Base Layer.Dance", State(0));
            Host.Run(3);
            // Three seconds into the song, the camera sits exactly at the first camera node's
            // TargetPosition.
            Assert.Equal(_song.CameraNodes[0].TargetPosition, Camera.main.transform.position);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AnEarlyTapIsPerfectALateOneGoodAndAFullRingAMissThatMakesTheDancersStumble()
        {
            Open();
            Confirm();
            PartyDanceUIButtonItem _first = Click(PartyDanceButtonEnum.按钮1);
            TestGame.RunUntil(() => _first.ButtonObject.activeSelf, 3);
            // A tap as soon as the button appears is graded Perfect and hides the button.
            Tap(_first);
            Assert.True(_first.PerfectImage.gameObject.activeSelf);
            Assert.False(_first.ButtonObject.activeSelf);
            PartyDanceUIButtonItem _second = Click(PartyDanceButtonEnum.按钮3);
            TestGame.RunUntil(() => _second.ButtonObject.activeSelf, 3);
            // Waiting 0.6 seconds before tapping gives Good instead.
            Host.Run(0.6f);
            Tap(_second);
            Assert.True(_second.GoodImage.gameObject.activeSelf);
            PartyDanceUIButtonItem _third = Click(PartyDanceButtonEnum.按钮5);
            TestGame.RunUntil(() => _third.ButtonObject.activeSelf, 8);
            int _mark = TestGame.Mark;
            // A button left alone until it hides gives Miss and the miss sound. The dancers enter
            // the Miss state on the next frame and are back in Dance 3.2 seconds later.
            TestGame.RunUntil(() => !_third.ButtonObject.activeSelf, 3);
            Assert.True(_third.MissImage.gameObject.activeSelf);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.错过音符), _mark));
            Host.Step();
            Assert.Equal("Base Layer.Miss", State(0));
            Host.Run(3.2f);
            Assert.Equal("Base Layer.Dance", State(0));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void LineAndCircleDragsSnapBackWhenLetGoEarlyAndSucceedAtTheEnd()
        {
            Open();
            Confirm();
            PartyDanceUIButtonDragItem _line = Line(PartyDanceButtonEnum.LeftDrag);
            TestGame.RunUntil(() => _line.SlideObject.activeSelf, 8);
            Vector3 _start = _line.DragStart.transform.position;
            // Stopping halfway along the line leaves the slider full and the start handle where it
            // began. The full drag then clears the line with Good or Perfect, but the heart count
            // still reads "0" at this point in the song.
            TestGame.Trace(false, On(_line.DragStart), (On(_line.DragStart) + On(_line.DragEnd)) / 2);
            Assert.Equal(1f, _line.SliderImage.fillAmount);
            Assert.Equal(_start, _line.DragStart.transform.position);
            TestGame.Trace(false, On(_line.DragStart), On(_line.DragEnd));
            Assert.False(_line.SlideObject.activeSelf);
            Assert.True(_line.DragStart.GoodImage.gameObject.activeSelf || _line.DragStart.PerfectImage.gameObject.activeSelf);
            Assert.Equal("0", UI.HeartProgress.HeartNumber.text);

            PartyDanceUIButtonCircleDragItem _circle = Circle(PartyDanceButtonEnum.MoveLeftCricle);
            TestGame.RunUntil(() => _circle.SlideObject.activeSelf, 8);
            // Four of seven points also snap back, with a full slider and the handle on the first
            // path point. The full path clears the circle, and no Miss appears on it even five
            // seconds later.
            TestGame.Trace(false, Path(_circle, 4));
            Assert.Equal(1f, _circle.SliderImage.fillAmount);
            Assert.Equal(_circle.PathPoints[0].position, _circle.DragStart.transform.position);
            TestGame.Trace(false, Path(_circle, 7));
            Assert.False(_circle.SlideObject.activeSelf);
            Assert.False(_circle.DragStart.MissImage.gameObject.activeSelf);
            Host.Run(5);
            Assert.False(_circle.DragStart.MissImage.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void HeartsFollowTheShareOfNotesHitAndAreGivenAtTheEndBeforeThePartyReopens()
        {
            Open();
            PartyDanceSongData _song = Confirm();
            // These are the expected heart readings after each of the six notes when every note is
            // hit. The final 3 is also saved as LastDanceHeartNumber by the time the cheer plays.
            string[] _hearts = { "0", "0", "1", "1", "2", "3" };
            for (int i = 0; i < _song.SongNodes.Count; i++)
            {
                Hit(_song.SongNodes[i]);
                Assert.Equal(_hearts[i], UI.HeartProgress.HeartNumber.text);
            }
            TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.观众喝彩)), 10);
            Assert.Equal(3, PlayerStorageData.LastDanceHeartNumber);
            Assert.True(TestGame.Played("跳舞真好玩呀爱心送给你"));
            Assert.NotNull(UI.HeartManager.transform.Find("FlyHeart(Clone)"));
            // One frame after the cheer the dancers are in End. The stage is still open after 5.5
            // seconds, and the party reopens within 10 seconds after that.
            Host.Step();
            Assert.Equal("Base Layer.End", State(0));
            Host.Run(5.5f);
            Assert.Equal("沙滩舞台", TestGame.ActiveScene);
            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 10);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheFirstNotesOfEachKindPauseForTheirGuideOnce()
        {
            Open(false);
            PartyDanceSongData _song = Confirm();
            GameObject _mask = One<PartyGuideManager>().MaskImage.gameObject;
            // The guides pause on the first notes of each kind, here notes 0, 1, 2 and 4 of the
            // first six. Each pause sets timeScale to 0 and shows the mask, the finger and a voice
            // line: the tap line for the first two, the drag line for the others. Hitting the note
            // resumes time and hides the mask.
            bool[] _guided = { true, true, true, false, true, false };
            for (int i = 0; i < _guided.Length; i++)
            {
                var _note = _song.SongNodes[i];
                int _mark = TestGame.Mark;
                if (_guided[i])
                {
                    TestGame.RunUntil(() => Time.timeScale == 0, 20);
                    Assert.True(_mask.activeSelf);
                    Assert.True(One<PartyGuideFinger>().gameObject.activeSelf);
                    Assert.True(TestGame.Played(i < 2 ? "点一点这里让小伙伴们开心的跳舞吧" : "跟着箭头方向连一连", _mark));
                    Host.Run(5);
                }
                Hit(_note);
                Assert.Equal(1f, Time.timeScale);
                Assert.False(_mask.activeSelf);
            }
            Assert.True(PlayerStorageData.HasGuideDanceClick && PlayerStorageData.HasGuideDanceDrag && PlayerStorageData.HasGuideDanceCircleDrag);
            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 15);

            // All three flags are saved by now, so after a restart that keeps storage, eight
            // seconds of the song pass with no pause and no mask.
            TestGame.Restart();
            Open(false, newInstall: false);
            Confirm();
            Host.Run(8);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(One<PartyGuideManager>().MaskImage.gameObject.activeSelf);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheSongPausesWithTheGuidesAndEndsWithTheDance()
        {
            Open(false);
            PartyDanceSongData _song = Confirm();
            // The music keeps playing through every guide pause and after the last note, and it
            // stops within 0.1 seconds of the cheer.
            AudioSource _music = One<PartyDanceGameManager>().GetComponent<AudioSource>();
            bool[] _guided = { true, true, true, false, true, false };
            for (int i = 0; i < _guided.Length; i++)
            {
                if (_guided[i])
                {
                    TestGame.RunUntil(() => Time.timeScale == 0, 20);
                    Host.Run(2);
                }
                Hit(_song.SongNodes[i]);
            }
            Assert.True(_music.isPlaying);
            TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.观众喝彩)), 10);
            Host.Run(0.1f);
            Assert.False(_music.isPlaying);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AMissJustBeforeTheEndLeavesTheDancersInTheirEndPose()
        {
            Open();
            PartyDanceSongData _song = Confirm();
            // Every note except the last is hit, so the last one is missed just before the cheer.
            // The dancers still reach End 3.5 seconds later.
            for (int i = 0; i < _song.SongNodes.Count - 1; i++)
            {
                Hit(_song.SongNodes[i]);
            }
            int _mark = TestGame.Mark;
            TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.观众喝彩)), 10);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.错过音符), _mark));
            Host.Run(3.5f);
            Assert.Equal("Base Layer.End", State(0));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheReturnButtonGoesBackToThePartyEvenDuringAGuide()
        {
            // On the Halloween stage, with an effect and with guides pending, the return button
            // pressed during a guide pause goes to 万圣节派对, sets timeScale back to 1 and clears
            // CurrentDanceEffect.
            Open(false, party: PartyTypeEnum.万圣节派对, effect: PartyDanceEffectEnum.星星拖尾特效);
            Confirm();
            TestGame.RunUntil(() => Time.timeScale == 0, 5);
            GamePlayer.Tap("ReturnButton");
            TestGame.RunUntil(() => TestGame.ActiveScene == "万圣节派对", 5);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(PartyDanceEffectEnum.None, CommonData.CurrentDanceEffect);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AStageRepeatsNoSongUntilEachHasPlayed()
        {
            // With the played list left as the install made it, the second visit to the stage must
            // play the other song. After that, the list is empty because both songs have been
            // heard.
            Open(song: -1);
            PartyDanceSongData _first = Confirm();
            GamePlayer.Tap("ReturnButton");
            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 10);
            TestGame.Open(ProjectSceneEnum.沙滩舞台);
            Host.Run(1.5f);
            PartyDanceSongData _second = Confirm();
            Assert.NotEqual(_first.Song.name, _second.Song.name);
            Assert.Empty(CommonData.PartyDancePlayedSound["沙滩舞台"]);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AReversedLineIsDraggedFromItsEndAndUnfinishedDragsMissOnTimeout()
        {
            Open(song: 1);
            Confirm();
            // Song 1's 滑动36 is reversed, which the start handle's DragEndImage shows. A drag from
            // start to end leaves the line open, and it then times out into a Miss on DragEnd.
            PartyDanceUIButtonDragItem _line = Line(PartyDanceButtonEnum.滑动36);
            TestGame.RunUntil(() => _line.SlideObject.activeSelf, 8);
            Assert.True(_line.DragStart.DragEndImage.gameObject.activeSelf);
            TestGame.Trace(false, On(_line.DragStart), On(_line.DragEnd));
            Assert.True(_line.SlideObject.activeSelf);
            TestGame.RunUntil(() => !_line.SlideObject.activeSelf, 4);
            Assert.True(_line.DragEnd.MissImage.gameObject.activeSelf);
            PartyDanceUIButtonCircleDragItem _circle = Circle(PartyDanceButtonEnum.滑动圆36);
            TestGame.RunUntil(() => _circle.SlideObject.activeSelf, 8);
            // The circle is traced only partway and the touch stays held, so it also times out
            // into a Miss. The touch is released before checking that the heart count is still
            // "0".
            TestGame.Trace(true, Path(_circle, 4));
            TestGame.RunUntil(() => !_circle.SlideObject.activeSelf, 5);
            Assert.True(_circle.DragStart.MissImage.gameObject.activeSelf);
            Host.Release(0);
            Host.Step();
            Assert.Equal("0", UI.HeartProgress.HeartNumber.text);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ASongWithoutHeartsLeavesTheDancersDancingAndBringsTheGuidesBack()
        {
            Open();
            Confirm();
            // With no input at all, the cheer comes within 25 seconds, 0 hearts are saved, there
            // is no heart voice line and the dancers stay in Dance.
            TestGame.RunUntil(() => TestGame.Played(Sound(PartyEffectSounds.观众喝彩)), 25);
            Assert.Equal(0, PlayerStorageData.LastDanceHeartNumber);
            Assert.False(TestGame.Played("跳舞真好玩呀爱心送给你"));
            Host.Run(3);
            Assert.Equal("Base Layer.Dance", State(0));
            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 10);
            TestGame.Restart();
            Open(false, newInstall: false);
            Confirm();
            // The 0-heart result cleared HasGuideDanceClick, so after a restart the first guide
            // pauses the song again.
            TestGame.RunUntil(() => Time.timeScale == 0, 5);
            Assert.False(PlayerStorageData.HasGuideDanceClick);
            Assert.Empty(TestGame.Errors);
        }
    }
}
