/*
 * Checks the loading scene shown between two scenes: a load request makes it active, exactly one
 * drum carries a toy, the drums pop in array order about 0.2 apart, two named clips play, and the
 * target scene opens only after the last pop.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoadingSceneTests
    {
        [Fact]
        public void SceneChangeShowsTheDrumRoundBeforeTheTargetOpens()
        {
            TestGame.NewInstall();
            LoadingScene.Load(ProjectSceneEnum.超市室内场景);
            Host.Step();
            Assert.Equal("loading", TestGame.ActiveScene);

            LoadingSceneDrumItem[] _drums = Object.FindObjectOfType<LoadingSceneProgressController>().Drums;
            LoadingSceneDrumItem[] _withToy = _drums.Where(x => x.Toy != null).ToArray();
            Assert.Single(_withToy);
            Transform _toy = _withToy[0].Toy;
            // The toy counts as sitting over its drum when their world x positions match to three
            // decimals.
            Assert.Equal(_withToy[0].transform.position.x, _toy.position.x, 3);

            float _start = Time.time;
            Dictionary<LoadingSceneDrumItem, float> _popTimes = new Dictionary<LoadingSceneDrumItem, float>();
            TestGame.RunUntil(() =>
            {
                foreach (LoadingSceneDrumItem _drum in _drums)
                {
                    if (_drum != null && _drum.BrokenDrum.activeSelf && !_popTimes.ContainsKey(_drum))
                    {
                        // Only the first frame in which each drum shows BrokenDrum is kept, as
                        // time since _start.
                        _popTimes[_drum] = Time.time - _start;
                    }
                }
                return TestGame.ActiveScene == "超市室内场景";
            }, 3);

            // Every drum must have popped by the scene change, or this dictionary lookup throws;
            // for example, pops at 0.2, 0.4 and 0.6 give gaps of 0.2, inside 0.15 to 0.25.
            float[] _times = _drums.Select(x => _popTimes[x]).ToArray();
            for (int i = 1; i < _times.Length; i++)
            {
                Assert.InRange(_times[i] - _times[i - 1], 0.15f, 0.25f);
            }
            Assert.True(TestGame.Played("玩具出现"));
            Assert.True(TestGame.Played("鼓爆炸"));
            // The target opens only once IsPlayOneTime is set, 1 s after the last pop.
            Assert.InRange(Time.time - _start, _times.Last() + 0.9f, _times.Last() + 1.3f);
            Assert.Empty(TestGame.Errors);
        }
    }
}
