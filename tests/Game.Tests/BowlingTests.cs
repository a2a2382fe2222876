/*
 * Drives the bowling scene through the test host and checks what a player would see: which buffs
 * the queued balls carry, how a drag aims and throws, how knocked cans fill the slider and advance
 * the levels. Every test starts with OpenAlley, which resets storage and sets the unlocked buffs
 * before the scene is opened. Throw, Knock and Host.Run or Host.Step then advance frames, while
 * Ball and Level read state from the BlowingManager and CanSpawnManager singletons. Sound checks
 * that pass a mark from TestGame.Mark only look at what played after it, and each test ends by
 * requiring that TestGame.Errors is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using ShootCanGame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BowlingTests
    {
        /// <summary>
        /// Opens the bowling scene as the beach party's alley does, with those buffs unlocked, and
        /// waits for the first two balls.
        /// </summary>
        private static void OpenAlley(params BowlingBUFFType[] buffs)
        {
            TestGame.NewInstall();
            TestGame.BoughtNothing();
            // An empty buffs array stores null rather than an empty list, which is the case
            // WithoutAnUnlockedBuffEveryBallIsPlain exercises. The value is set before
            // TestGame.Open so it is already in place when the scene starts.
            CommonData.UnlockedBowlingBuffs = buffs.Length > 0 ? new List<BowlingBUFFType>(buffs) : null;
            TestGame.Open(ProjectSceneEnum.保龄球场景);
            // Two seconds give the queue time to fill, and the first test asserts that it then
            // holds exactly two balls.
            Host.Run(2);
        }

        /// <summary>
        /// Drags the front ball up by that many pixels and lets go; 150 is a soft lob at the lower
        /// turntable.
        /// </summary>
        private static void Throw(float up = 150)
        {
            // The drag starts at ShootPoint's screen point and ends `up` pixels higher. A move of
            // only 20 pixels cancels the throw instead, as the drag test shows.
            GamePlayer.Drag("ShootPoint", GamePlayer.ScreenPointOf("ShootPoint") + new Vector2(0, up));
            Host.Run(1);
        }

        private static BowlingBUFFType Ball(int index)
        {
            // Index 1 is the ball waiting behind the one at ShootPoint, so after each throw this
            // reads the buff of the next ball to come up.
            return BlowingManager.Instance.GetIndexObject(index).GetComponent<BaseBallAttribute>().m_activeGameObject.GetComponent<BallTag>().m_buffType;
        }

        private static BaseBolwingMode Level
        {
            // The current level object. Tests read its m_currentCount and m_remainCount, and its
            // name, which becomes "Level3" after the first level.
            get { return CanSpawnManager.Instance.m_point; }
        }

        /// <summary>
        /// Cans fall one a frame, as the ball knocks them off.
        /// </summary>
        private static void Knock(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Removes the first BlowingReact found and then steps one frame, so Knock(n) takes
                // n frames and the game sees each loss before the next one.
                Object.Destroy(Object.FindObjectsOfType<BlowingReact>()[0].gameObject);
                Host.Step();
            }
        }

        [Fact]
        public void BallsComeTwoAtATimeEveryThirdCarriesTheBuffAndTheStarSplitsTheNext()
        {
            // Both 冰球 and 火球 are unlocked, yet the assertions below expect 火球 on the waiting ball
            // after the third throw.
            OpenAlley(BowlingBUFFType.冰球, BowlingBUFFType.火球);
            Assert.Equal(2, BlowingManager.Instance.m_bolwingQueue.Count);
            Assert.Equal(GameObject.Find("WaitPoint").transform.position, BlowingManager.Instance.GetIndexObject(1).GetComponent<BaseBallAttribute>().m_activeGameObject.transform.position);
            // The waiting ball is captured before the throw, so the next assertion can show that
            // this same object moves from WaitPoint up to ShootPoint.
            GameObject _second = BlowingManager.Instance.GetIndexObject(1);
            Throw();
            Assert.Equal(GameObject.Find("ShootPoint").transform.position, _second.GetComponent<BaseBallAttribute>().m_activeGameObject.transform.position);
            Assert.Equal(BowlingBUFFType.普通, Ball(1));
            Throw();
            Assert.Equal(BowlingBUFFType.普通, Ball(1));
            Throw();
            Assert.Equal(BowlingBUFFType.火球, Ball(1));
            Assert.Equal(2, BlowingManager.Instance.m_bolwingQueue.Count);

            // A star at spawn point 0 turns the ball that comes up after the next throw into a
            // 分身球, while the 火球 already waiting is still thrown first.
            CanSpawnManager.Instance.SpawnStar(0);
            Host.Run(2);
            Throw();
            Assert.Equal(BowlingBUFFType.分身球, Ball(1));
            // The mark is taken before the 火球 leaves. The following throws then play its launch
            // sound and the 分身球 launch sound, leave a SplitBalls object behind, and bring a plain
            // ball up next.
            int _mark = TestGame.Mark;
            Throw();
            Assert.True(TestGame.Played("07020火球发射", _mark));
            Throw();
            Assert.True(TestGame.Played("07023多球发射", _mark));
            Assert.NotNull(GameObject.Find("SplitBalls"));
            Assert.Equal(BowlingBUFFType.普通, Ball(1));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void WithoutAnUnlockedBuffEveryBallIsPlain()
        {
            OpenAlley();
            // Three throws reach the point where the first test sees a buffed ball, so with
            // nothing unlocked every waiting ball along the way must stay plain.
            for (int i = 0; i < 3; i++)
            {
                Throw();
                Assert.Equal(BowlingBUFFType.普通, Ball(1));
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void DraggingAimsTheArrowReleaseThrowsAndAShortDragCancels()
        {
            OpenAlley();
            GameObject _ball = BlowingManager.Instance.GetPeek();
            GameObject _arrow = RotateArrow.Instance.m_arrow;
            Vector2 _start = GamePlayer.ScreenPointOf("ShootPoint");
            // Pressing on the ball hides the guide at once. A 20-pixel move followed by a release
            // plays no launch sound, hides the arrow and leaves the ball at ShootPoint.
            Host.Press(0, _start);
            Host.Step();
            Assert.False(GameObject.Find("UICanvas/Guide"));
            Host.Move(0, _start + new Vector2(0, 20));
            Host.Step();
            Host.Release(0);
            Host.Run(1);
            Assert.False(TestGame.Played("07006普通皮球发射"));
            Assert.False(_arrow.activeSelf);
            Assert.Equal(GameObject.Find("ShootPoint").transform.position, _ball.transform.position);

            Host.Press(0, _start);
            Host.Step();
            // A drag 100 right and 150 up shows the arrow with its z angle between 10 and 90
            // degrees. Pulling further, to 300 up, makes its y scale longer.
            Host.Move(0, _start + new Vector2(100, 150));
            Host.Step();
            Assert.True(_arrow.activeSelf);
            float _short = _arrow.transform.localScale.y;
            Assert.InRange(RotateArrow.Instance.transform.localEulerAngles.z, 10, 90);
            Host.Move(0, _start + new Vector2(100, 300));
            Host.Step();
            Assert.True(_arrow.transform.localScale.y > _short);
            Host.Release(0);
            Host.Step();
            Assert.True(TestGame.Played("07006普通皮球发射"));
            // Block1 is missing right after the release and is back 0.9 seconds later. By then the
            // ball has moved past z -3, having left at a z velocity below -3.
            Assert.False(GameObject.Find("Block1"));
            Assert.True(_ball.GetComponent<Rigidbody>().velocity.z < -3);
            Host.Run(0.9f);
            Assert.True(GameObject.Find("Block1"));
            Assert.False(_arrow.activeSelf);
            Assert.True(_ball.transform.position.z < -3);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void KnockedCansCountOnTheSliderAndAnIceBallFreezesTheirTurntable()
        {
            OpenAlley();
            Host.Run(4);
            // A soft lob can miss every can, so the test throws up to five times and stops as soon
            // as one is counted.
            for (int i = 0; i < 5 && Level.m_currentCount == 0; i++)
            {
                Throw();
                Host.Run(1);
            }
            Assert.True(Level.m_currentCount > 0);
            // The slider fill is the count over 15, compared to three decimals. For example, 3
            // cans give 0.2.
            Assert.Equal(Level.m_currentCount / 15f, CanvaManager.Instance.m_sliderControl.m_fill.fillAmount, 3);
            Assert.True(TestGame.Played("07007_1击中罐子") || TestGame.Played("07007_2击中罐子"));

            TurnPan _table = CanSpawnManager.Instance.m_downTurntable;
            float _speed = _table.GetSpeed;
            // The current ball becomes an 冰球, so the next Throw plays both its launch sound and
            // its freeze sound.
            BlowingManager.Instance.ReplaceBallType(BowlingBUFFType.冰球);
            int _mark = TestGame.Mark;
            Throw();
            Assert.True(TestGame.Played("07018冰球发射", _mark));
            Assert.True(TestGame.Played("07019冰球冻结", _mark));
            // A freeze adds a FreezePeriod to the lower turntable, shows m_freezeEffect and sets
            // its speed to 0. Five seconds later all three are undone and the speed read
            // beforehand comes back.
            Assert.NotNull(_table.GetComponent<FreezePeriod>());
            Assert.True(_table.m_freezeEffect.activeSelf);
            Assert.Equal(0f, _table.GetSpeed);
            Host.Run(5);
            Assert.Null(_table.GetComponent<FreezePeriod>());
            Assert.False(_table.m_freezeEffect.activeSelf);
            Assert.Equal(_speed, _table.GetSpeed);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void AnIceCanBreaksOnceAndAFireBallAlwaysBreaksIt()
        {
            OpenAlley();
            // An ice can is placed by hand at (8, -1, -3), and each test ball is dropped 0.7 above
            // it at the same x and z.
            GameObject _can = Object.Instantiate(CanSpawnManager.Instance.m_spawnNode[0].m_cansPrefab[(int)CansType.iceCans], new Vector3(8, -1, -3), Quaternion.identity);
            Host.Step();
            GameObject _ice = _can.transform.Find("CanBody/" + BlowingStaticTag.m_icecans).gameObject;
            string[] _sounds = { "07008击中冰罐子", "07021火球击中", "07021火球击中" };
            BowlingBUFFType[] _balls = { BowlingBUFFType.普通, BowlingBUFFType.火球, BowlingBUFFType.火球 };
            for (int i = 0; i < 3; i++)
            {
                int _mark = TestGame.Mark;
                // Each test ball is a bare Player-tagged sphere with a Rigidbody and a BallTag
                // carrying the buff for this round.
                GameObject _ball = new GameObject("TestBall");
                _ball.tag = "Player";
                _ball.transform.position = new Vector3(8, -0.3f, -3);
                _ball.AddComponent<SphereCollider>().radius = 0.1f;
                _ball.AddComponent<Rigidbody>();
                _ball.AddComponent<BallTag>().m_buffType = _balls[i];
                Host.Run(0.5f);
                Assert.True(TestGame.Played(_sounds[i], _mark));
                // The plain ball only breaks the ice, with the ice-can sound and no can-hit sound.
                // Each 火球 plays the fire-hit sound and also counts as a can hit, and the ice
                // object stays inactive from the first round on.
                Assert.Equal(i > 0, TestGame.Played("07007_1击中罐子", _mark) || TestGame.Played("07007_2击中罐子", _mark));
                Assert.False(_ice.activeSelf);
                Object.Destroy(_ball);
                Host.Step();
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void LevelOneRefillsOnceThenLevelThreeThenTheBeachParty()
        {
            OpenAlley();
            Host.Run(4);
            // Level one starts with 13 cans remaining, one ice can, and turntable speeds of 30 for
            // the upper table and 20 for the lower one.
            Assert.Equal(13, Level.m_remainCount);
            Assert.Equal(1, Object.FindObjectsOfType<Transform>().Count(x => x.name == BlowingStaticTag.m_icecans));
            Assert.Equal(30f, CanSpawnManager.Instance.m_upTurntable.GetSpeed);
            Assert.Equal(20f, CanSpawnManager.Instance.m_downTurntable.GetSpeed);
            // Six knocks play the encouragement line. After a six-second refill, 6 cans are
            // counted and 13 remain again.
            Knock(6);
            Assert.True(TestGame.Played("击中好多罐子呀继续加油"));
            Host.Run(6);
            Assert.Equal(6, Level.m_currentCount);
            Assert.Equal(13, Level.m_remainCount);
            int _mark = TestGame.Mark;
            // Eight more knocks bring the count to 14 with 5 remaining, and no second
            // encouragement plays. The fifteenth knock, matching the slider's divisor of 15, plays
            // the confetti sound, switches to Level3 and empties the slider.
            Knock(8);
            Assert.False(TestGame.Played("击中好多罐子呀继续加油", _mark));
            Assert.Equal(5, Level.m_remainCount);
            Knock(1);
            Assert.True(TestGame.Played("07010打罐子礼花", _mark));
            Assert.Equal("Level3", Level.name);
            Assert.Equal(0f, CanvaManager.Instance.m_sliderControl.m_fill.fillAmount);

            Host.Run(6);
            Assert.Equal(0, Level.m_currentCount);
            // Level3 starts at count 0 with 26 cans remaining and six ice cans.
            Assert.Equal(26, Level.m_remainCount);
            Assert.Equal(6, Object.FindObjectsOfType<Transform>().Count(x => x.name == BlowingStaticTag.m_icecans));
            // The turntable changes follow the running count: 6 knocked raise the speeds to 45 and
            // 30 and then bring a star, 11 reverse the lower table to -30, 16 reverse the upper
            // table to -45, and 19 set it to 80. A refill keeps the count at 19, and the twentieth
            // knock returns to the beach party within ten seconds.
            Knock(6);
            Assert.Equal(45f, CanSpawnManager.Instance.m_upTurntable.GetSpeed);
            Assert.Equal(30f, CanSpawnManager.Instance.m_downTurntable.GetSpeed);
            Host.Run(2);
            Assert.True(BlowingManager.Instance.m_isStar);
            Knock(5);
            Assert.Equal(-30f, CanSpawnManager.Instance.m_downTurntable.GetSpeed);
            Knock(5);
            Assert.Equal(-45f, CanSpawnManager.Instance.m_upTurntable.GetSpeed);
            Knock(3);
            Assert.Equal(80f, CanSpawnManager.Instance.m_upTurntable.GetSpeed);
            Host.Run(6);
            Assert.Equal(19, Level.m_currentCount);
            Knock(1);
            TestGame.RunUntil(() => TestGame.ActiveScene == ProjectSceneEnum.沙滩派对.ToString(), 10);
            Assert.Empty(TestGame.Errors);
        }
    }
}
