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
            return Object.FindObjectOfType<T>();
        }

        private static BeachPartyCharacter[] Characters
        {
            get { return Object.FindObjectsOfType<BeachPartyCharacter>(); }
        }

        private static string Sound(PartyEffectSounds sound)
        {
            return SoundPlayManager.GetEffectSound(sound).name;
        }

        /// <summary>
        /// Opens the beach party with what the supermarket sold; guideDone: a visit after the
        /// drink guide.
        /// </summary>
        private static void Open(bool guideDone)
        {
            TestGame.NewInstall();
            PlayerStorageData.HasGuideBeachDrinkBefore = guideDone;
            CommonData.SelectedParty = PartyTypeEnum.沙滩派对;
            CommonData.BoughtDecoration = new List<DecorateType> { DecorateType.气球 };
            CommonData.BoughtSnack = new List<SnackType> { SnackType.零食1, SnackType.零食2 };
            CommonData.BoughtFruit = new List<FruitType>();
            CommonData.BoughtItem = new List<ToyType> { ToyType.玩具1 };
            CommonData.BoughtBeverage = new List<Beverage> { Beverage.饮料 };
            TestGame.Open(ProjectSceneEnum.沙滩派对);
        }

        /// <summary>
        /// Presses on the object, lifts the finger up a little, moves it to the screen point and
        /// lets go.
        /// </summary>
        private static void Drag(Component item, Vector2 to)
        {
            Vector2 _from = GamePlayer.ScreenPointOf(item.gameObject);
            Host.Press(0, _from);
            Host.Step();
            _from.y += 10;
            for (int i = 0; i <= 10; i++)
            {
                Host.Move(0, Vector2.Lerp(_from, to, i / 10f));
                Host.Step();
            }
            Host.Release(0);
            Host.Step();
        }

        private static Vector2 On(Component target)
        {
            return GamePlayer.ScreenPointOf(target.gameObject);
        }

        /// <summary>
        /// The first card of the list that can still be dragged out.
        /// </summary>
        private static PartyUICharacterSelectUIItem Card()
        {
            return Object.FindObjectsOfType<PartyUICharacterSelectUIItem>().Where(x => !x.IsSelected).OrderBy(x => x.transform.position.x).First();
        }

        [Fact]
        public void FirstVisitFliesTheDecorationsInAndRunsTheDrinkGuideOnce()
        {
            Open(false);
            Host.Run(1.2f);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.装饰物飞入)));
            TestGame.RunUntil(() => TestGame.Played("奇奇想坐在凳子上把他拖上去吧"), 10);
            BeachPartyBuildingDrinks _drinks = One<BeachPartyBuildingDrinks>();
            Assert.Equal(1, GameObject.Find("气球Place0").transform.childCount);
            Assert.Equal(4, _drinks.FoodPosition[0].GetComponentsInChildren<BeachPartyFood>().Length);
            BeachPartyCharacter _qiqi = Characters.First(x => x.CharacterType == CharactersEnum.奇奇);
            Assert.Equal(_drinks.GuidePlayerPosition.position, _qiqi.transform.position);
            GameObject _finger = One<PartyGuideFinger>().gameObject;
            Assert.False(One<PartyUIManager>().AllUI.activeSelf);

            Drag(_qiqi, On(_drinks));
            Assert.Equal(_drinks.PlayPosition[0], _qiqi.transform.parent);
            Assert.True(TestGame.Played("还有空位子呢再拖2个小伙伴上去吧"));
            Assert.False(_finger.activeSelf);
            Host.Run(1);
            Drag(Card(), On(_drinks));
            Host.Run(1);
            Drag(Card(), On(_drinks));
            Assert.True(TestGame.Played("好多小零食呀快拖给他们吃"));
            Assert.True(PlayerStorageData.HasGuideBeachPutQiqiToChairBefore);

            Drag(_drinks.FoodPosition[0].GetComponentInChildren<BeachPartyFood>(), On(_qiqi));
            Assert.True(_qiqi.isEating);
            Assert.True(TestGame.Played(Sound(PartyEffectSounds.奇奇吃)));
            Host.Run(1.1f);
            Assert.True(TestGame.Played("再倒点饮料给他们吧"));
            Assert.True(PlayerStorageData.HasGuideBeachDrinkBefore);
            Assert.True(One<PartyUIManager>().AllUI.activeSelf);
            Assert.Empty(TestGame.Errors);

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
    }
}
