/*
 * Tests of the supermarket scene drive the game as a player would and check what it shows and
 * stores. Each test starts from a fresh install, selects a party, opens the supermarket scene and
 * lets a second pass. It then taps the arrows or shelf items, or drags fruit onto bags, and checks
 * the results: printed sound lines, the Player animator state, list ticks, objects in the scene,
 * and the fields of SubSceneManager, ClickWrong and CommonData. The tests share the game's static
 * state, which NewInstall resets.
 */
using System.Linq;
using Player;
using Shopping;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SupermarketTests
    {
        /// <summary>
        /// NewInstall must come first: its Restart sets the game's writable static fields back to
        /// their first values, which would undo a selection made earlier.
        /// </summary>
        private static void Open(PartyTypeEnum party)
        {
            TestGame.NewInstall();
            CommonData.SelectedParty = party;
            TestGame.Open(ProjectSceneEnum.超市室内场景);
            Host.Run(1);
        }

        /// <summary>
        /// Reads only animator layer 0 and matches the state by name, so it is false while another
        /// state is current.
        /// </summary>
        private static bool Playing(string state)
        {
            return TestGame.Find("Player").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
        }

        /// <summary>
        /// The picture of a list entry, and whether it is ticked.
        /// </summary>
        private static Image Picture(string row, int entry)
        {
            return TestGame.Find("UICanvas/" + row).transform.Find("Entry" + entry + "/One/Picture").GetComponent<Image>();
        }

        /// <summary>
        /// The tick mark is the picture's first child; an entry counts as ticked while that child
        /// is active.
        /// </summary>
        private static bool Ticked(string row, int entry)
        {
            return Picture(row, entry).transform.GetChild(0).gameObject.activeSelf;
        }

        /// <summary>
        /// Errors other than the arrows' own debug lines when a tap's walk ends.
        /// </summary>
        private static string[] Errors
        {
            // Only these two exact lines are dropped, so any other error line still fails an
            // Assert.Empty(Errors) check.
            get { return TestGame.Errors.Where(x => x != "[error] 3" && x != "[error] 4").ToArray(); }
        }

        [Fact]
        public void ArrowsWalkTheCharacterAlongTheAisleAndHideTheSectionsBehind()
        {
            Open(PartyTypeEnum.万圣节派对);
            Transform _player = TestGame.Find("Player").transform;
            // GameObject.Find returns only active objects, and a missing Unity object tests false,
            // so this checks that the section starts hidden.
            Assert.False(TestGame.Find("DownShelves"));
            GamePlayer.Tap("RightArrow");
            Assert.True(TestGame.Played("03003上下点击"));
            Assert.True(Playing("走路"));
            Host.Run(1);
            Assert.True(_player.position.z > 0.5f);
            // The camera is the player's child, so it follows the walk without moving on its own.
            Assert.Equal(_player, Camera.main.transform.parent);
            Host.Run(0.7f);
            Assert.True(Playing("待机"));
            Vector3 _stop = _player.position;
            Host.Run(0.5f);
            Assert.Equal(_stop, _player.position);

            // Holding the arrow for three seconds carries the player past where one tap stops,
            // into the section where DownShelves shows and MiddleShelves hides.
            Host.Press(0, GamePlayer.ScreenPointOf("RightArrow"));
            Host.Run(3);
            Host.Release(0);
            Host.Run(0.2f);
            Assert.True(Playing("待机"));
            Assert.True(TestGame.Find("DownShelves"));
            Assert.False(TestGame.Find("MiddleShelves"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void ListShowsThePartysItemsAndTicksEachPick()
        {
            Open(PartyTypeEnum.沙滩派对);
            Assert.Equal("零食1", Picture("SnackRow", 0).sprite.name);
            // Entry indices 0 and 1 map to the sprite names of the row's first two entries.
            Assert.Equal(new[] { "玩具1", "玩具2" }, new[] { 0, 1 }.Select(x => Picture("ToolRow", x).sprite.name));
            Assert.Equal(new[] { "西瓜", "柠檬" }, new[] { 0, 1 }.Select(x => Picture("WeightRow", x).sprite.name));
            Assert.Equal(new[] { "沙滩装饰1", "气球" }, new[] { 0, 1 }.Select(x => Picture("DecorateRow", x).sprite.name));
            // The beach list has two toys, so a third ToolRow entry has no One child.
            Assert.False(TestGame.Find("UICanvas/ToolRow/Entry2/One"));

            GamePlayer.Tap("零食1");
            Assert.True(TestGame.Played("03016正确水果打勾"));
            Assert.True(Ticked("SnackRow", 0));
            Assert.False(TestGame.Find("零食1"));
            GamePlayer.Tap("玩具2");
            // Picking the second toy ticks entry 1 and leaves entry 0 clear, so a pick ticks its
            // own entry rather than the next free one.
            Assert.True(Ticked("ToolRow", 1));
            Assert.False(Ticked("ToolRow", 0));
            GamePlayer.Tap("气球");
            Assert.True(Ticked("DecorateRow", 1));
            Assert.False(Ticked("DecorateRow", 0));
            Assert.False(TestGame.Find("气球"));
            // The list is still incomplete, since no fruit has been bagged, so the second scene
            // has not started.
            Assert.False(SubSceneManager.Instance.isEnterSeocondScene);
            Assert.Empty(Errors);
        }

        [Fact]
        public void FruitGoesIntoItsOwnBagOnlyAndFliesBackOtherwise()
        {
            Open(PartyTypeEnum.沙滩派对);
            Transform _melon = TestGame.Find("西瓜").transform;
            Vector3 _home = _melon.position;
            // A drop on another fruit's bag plays the wrong sound, shakes the head and raises
            // fruitNum to 1.
            GamePlayer.Drag("西瓜", GamePlayer.ScreenPointOf("柠檬袋"));
            Assert.True(TestGame.Played("03017错误提示"));
            Assert.True(Playing("摇头"));
            Assert.Equal(1, ClickWrong.Instance.fruitNum);
            Host.Run(0.5f);
            Assert.Equal(_home, _melon.position);

            // Mark is the count of lines so far; Played with it checks only lines printed after
            // this point.
            int _mark = TestGame.Mark;
            // A drop away from any bag also flies back, but plays no wrong sound.
            GamePlayer.Drag("西瓜", new Vector2(960, 1000));
            Host.Run(0.5f);
            Assert.Equal(_home, _melon.position);
            Assert.False(TestGame.Played("03017错误提示", _mark));

            GamePlayer.Drag("西瓜", GamePlayer.ScreenPointOf("西瓜袋"));
            Assert.True(Playing("正确"));
            Host.Run(1);
            Assert.True(TestGame.Played("03015放入袋子"));
            Assert.Equal(TestGame.Find("西瓜袋").transform, _melon.parent);
            Assert.True(Ticked("WeightRow", 0));
            Assert.False(Ticked("WeightRow", 1));
            // Once the fruit is in its own bag, fruitNum is back to 0.
            Assert.Equal(0, ClickWrong.Instance.fruitNum);
            Assert.Empty(Errors);
        }

        [Fact]
        public void ABaggedFruitStaysAsItIsWhenTapped()
        {
            Open(PartyTypeEnum.沙滩派对);
            GamePlayer.Drag("西瓜", GamePlayer.ScreenPointOf("西瓜袋"));
            Host.Run(1);
            Transform _melon = TestGame.Find("西瓜").transform;
            Vector3 _scale = _melon.localScale;
            GamePlayer.Tap("柠檬");
            // No Mark object appears under the bag, both for a tap on another fruit and for a tap
            // on the bagged one.
            Assert.False(TestGame.Find("西瓜袋/Mark"));
            GamePlayer.Tap("西瓜");
            Assert.Equal(_scale, _melon.localScale);
            Assert.False(TestGame.Find("西瓜袋/Mark"));
            Assert.Empty(Errors);
        }

        [Fact]
        public void AnItemPickedAgainAfterItsEntryIsFullTicksNothing()
        {
            Open(PartyTypeEnum.万圣节派对);
            foreach (string _name in new[] { "零食2", "玩具3", "万圣节装饰1" })
            {
                // The copy is placed 4 units back along z from the original.
                GameObject _second = Object.Instantiate(TestGame.Find(_name), TestGame.Find(_name).transform.position + new Vector3(0, 0, -4), Quaternion.identity);
                _second.name = _name + "b";
                // A second shelf item of the kind, wired as the manager wires the shelves.
                _second.GetComponent<ItemCallBack>().Register((row, type) => SubSceneManager.Instance.m_sliders[row].RefreshStage(type));
                GamePlayer.Tap(_name);
                // The original's tap fills the entry; the copy's tap must neither fail nor tick
                // anything else.
                GamePlayer.Tap(_name + "b");
            }
            Assert.Empty(Errors);
            Assert.True(Ticked("SnackRow", 0));
            // The second pick of the same snack does not spill into entry 1.
            Assert.False(Ticked("SnackRow", 1));
        }

        [Fact]
        public void CompletedListLeavesTheShopWithThePurchasesAndDrivesBackToTheParty()
        {
            TestGame.NewInstall();
            // The unlock is written to saved progress, and Restart starts anew over it. The
            // selection is set after Restart because Restart clears it.
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.沙滩派对);
            TestGame.Restart();
            CommonData.SelectedParty = PartyTypeEnum.沙滩派对;
            TestGame.Open(ProjectSceneEnum.超市室内场景);
            Host.Run(1);
            Transform _player = TestGame.Find("Player").transform;
            SubSceneManager _shop = SubSceneManager.Instance;
            TestGame.PickEveryRow();
            Assert.True(Playing("走路"));
            Host.Run(2);
            // After a full list the player walks out toward negative z.
            Assert.True(_player.position.z < -1);

            // The purchases are checked once the loading scene is active; they should match the
            // shop's own arrays, plus the single fixed beverage.
            TestGame.RunUntil(() => TestGame.ActiveScene == "loading", 5);
            Assert.True(CommonData.IsBackFromSuperMarket);
            Assert.Equal(_shop.m_fruitTypeArray, CommonData.BoughtFruit);
            Assert.Equal(_shop.m_snackTypeArray, CommonData.BoughtSnack);
            Assert.Equal(_shop.m_toyTypeArray, CommonData.BoughtItem);
            Assert.Equal(_shop.m_decorateTypeArray, CommonData.BoughtDecoration);
            Assert.Equal(new[] { Beverage.饮料 }, CommonData.BoughtBeverage);
            TestGame.RunUntil(() => TestGame.ActiveScene == "主场景", 5);
            // The party scene is allowed 30 seconds after the town opens.
            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 30);
            Assert.Empty(Errors);
        }

        [Fact]
        public void EachRowCompletesOnlyWhenAllItsEntriesAreTicked()
        {
            Open(PartyTypeEnum.万圣节派对);
            // A second apple at a fixed point gives a fruit of a kind whose bag will already be
            // full.
            GameObject _second = Object.Instantiate(TestGame.Find("苹果"), new Vector3(2, 1, -6.2f), Quaternion.identity);
            _second.name = "苹果2";
            // Passing false taps snacks, toys and decorations but leaves every fruit on the shelf.
            TestGame.PickEveryRow(false);
            // One toy and two fruit: the fruit row is not done after the first fruit.
            GamePlayer.Drag("苹果", GamePlayer.ScreenPointOf("苹果袋"));
            Host.Run(1);
            Assert.False(SubSceneManager.Instance.isEnterSeocondScene);

            // A full bag takes no second fruit of its kind, so no entry is ticked twice.
            GamePlayer.Drag("苹果2", GamePlayer.ScreenPointOf("苹果袋"));
            Assert.True(Playing("摇头"));
            Host.Run(1);
            Assert.False(SubSceneManager.Instance.isEnterSeocondScene);
            // The grape fills the last entry, so the second scene starts only now.
            GamePlayer.Drag("葡萄", GamePlayer.ScreenPointOf("葡萄袋"));
            Host.Run(1);
            Assert.True(SubSceneManager.Instance.isEnterSeocondScene);
            Assert.Empty(Errors);
        }
    }
}
