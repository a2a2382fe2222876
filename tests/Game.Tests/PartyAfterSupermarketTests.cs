/*
 * Runs party scenes that are reached through the supermarket, the way a player gets there, rather
 * than opened directly. The tests check the two-finger camera turn at both parties, and the
 * Halloween pillars and walls that appear or vanish as the view turns. They also check cards from
 * the character list landing on the ground or in buildings, the pool's places, the juice bottles'
 * materials, and how a card drag splits between scrolling the list and taking a card out. A fixed
 * random seed keeps the characters' coming and going the same on every run.
 */
using System.Linq;
using Party;
using Party.BeachParty;
using Party.Halloween;
using Player;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Game.Tests
{
    public class PartyAfterSupermarketTests
    {
        /// <summary>
        /// A new install's party reached from the town through the supermarket (whose fruit turns
        /// multi-touch off), the drink guide done, what was bought in place; characters come and go
        /// the same way each time.
        /// </summary>
        private static void AfterTheSupermarket(PartyTypeEnum party)
        {
            // The seed is set before the shop run, so every later random draw, including character
            // spawns and wandering, repeats.
            Random.InitState(1);
            TestGame.ShopAndOpenParty(party);
            Host.Run(6);
        }

        /// <summary>
        /// The beach party after the supermarket, with the building entered and the list shown.
        /// </summary>
        private static void Enter(string building)
        {
            AfterTheSupermarket(PartyTypeEnum.沙滩派对);
            GamePlayer.Tap(building);
            // The 1.1 wait lets the camera settle inside the building before the list is used.
            Host.Run(1.1f);
        }

        private static PartyCharacter[] Characters
        {
            // Queried afresh on each read, so Except against an earlier array picks out the
            // characters that appeared since then.
            get { return Object.FindObjectsOfType<PartyCharacter>(); }
        }

        private static Vector2 Ground(float x, float z)
        {
            // Projects a point on the y = 0 ground through the main camera's current pose; the
            // implicit Vector2 conversion drops the depth, so call it only after camera moves have
            // settled.
            return Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
        }

        [Fact]
        public void TheTwoFingerTurnTurnsTheCameraAtBothPartiesAndTheHalloweenWallsFollow()
        {
            AfterTheSupermarket(PartyTypeEnum.沙滩派对);
            GamePlayer.Turn(30);
            // Turn(30) must leave the rig's yaw between 20 and 40.
            Assert.InRange(Object.FindObjectOfType<PartyCameraController>().transform.eulerAngles.y, 20, 40);

            AfterTheSupermarket(PartyTypeEnum.万圣节派对);
            // GameObject.Find skips inactive objects, so a pillar or wall hidden for the current
            // view reads as null: Pillar0 is hidden at first and shows after a 90 turn, while
            // Pillar2 and Wall3 vanish.
            Assert.Null(GameObject.Find("Pillar0"));
            GamePlayer.Turn(90);
            Assert.Null(GameObject.Find("Pillar2"));
            Assert.Null(GameObject.Find("Wall3"));
            Assert.NotNull(GameObject.Find("Pillar0"));
            Assert.NotNull(GameObject.Find("Wall7"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ACardDroppedOnTheSandOrAnotherBuildingWhileOneIsEnteredLandsThereAndWalks()
        {
            Enter("沙滩饮料机");
            PartyCharacter[] _before = Characters;
            TestGame.DropCard(Ground(-3, 2));
            Host.Step();
            // Even while a building is entered, a card dropped on the sand spawns exactly one new
            // character within 1 of the drop point.
            Assert.InRange(Vector3.Distance(new Vector3(-3, 0, 2), Characters.Except(_before).Single().transform.position), 0, 1);
            TestGame.DropCard(GamePlayer.ScreenPointOf("沙滩厕所"));
            Host.Step();
            // The loop below expects exactly these two new characters: one from the sand drop and
            // one from the drop on the other building.
            PartyCharacter[] _dropped = Characters.Except(_before).ToArray();
            Vector3[] _landed = _dropped.Select(x => x.transform.position).ToArray();
            Host.Run(6);
            for (int i = 0; i < 2; i++)
            {
                Assert.False(_dropped[i].IsInBuilding);
                Assert.Equal(0, _landed[i].y);
                // Both are out of any building at y = 0 and have walked away from where they
                // landed.
                Assert.NotEqual(_landed[i], _dropped[i].transform.position);
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void EveryPoolPlaceTakesASwimmerWhoCanBePickedUpAgain()
        {
            Enter("沙滩游泳池");
            BeachPartyBuildingSwimmingPool _pool = Object.FindObjectOfType<BeachPartyBuildingSwimmingPool>();
            foreach (Transform _place in _pool.PlayPosition)
            {
                // One card for each play position, each dropped on the pool itself, so the pool
                // has to seat them across its places.
                TestGame.DropCard(GamePlayer.ScreenPointOf(_pool.gameObject));
            }
            Host.Run(6);
            foreach (Transform _place in _pool.PlayPosition)
            {
                PartyCharacter _swimmer = _place.GetComponentInChildren<PartyCharacter>();
                // Each swimmer is found as a child of its place and dragged onto the sand, after
                // which it must no longer count as in the building.
                GamePlayer.Drag(GamePlayer.ScreenPointOf(_swimmer.gameObject), Ground(5, 3));
                Assert.False(_swimmer.IsInBuilding);
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TheJuicersBottlesTakeTheirColours()
        {
            AfterTheSupermarket(PartyTypeEnum.万圣节派对);
            HalloweenPartyDrink[] _bottles = Object.FindObjectsOfType<HalloweenPartyDrink>();
            Assert.Equal(3, _bottles.Length);
            foreach (HalloweenPartyDrink _bottle in _bottles)
            {
                // Each renderer's material name must be Bottle followed by that bottle's
                // DrinkColor.
                Assert.Equal("Bottle" + _bottle.DrinkColor, _bottle.DrinkRenderer.material.name);
            }
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void ACardDraggedSidewaysScrollsTheListAndDraggedToAnyHigherPointLiftsItsCharacter()
        {
            Enter("沙滩饮料机");
            RectTransform _content = Object.FindObjectOfType<PartyUICharacterSelectUI>().ContentTransform;
            float _scroll = _content.anchoredPosition.x;
            PartyCharacter[] _before = Characters;
            // Takes the leftmost card that is not yet in use, judged by world x.
            PartyUICharacterSelectUIItem _card = Object.FindObjectsOfType<PartyUICharacterSelectUIItem>().Where(x => !x.IsSelected).OrderBy(x => x.transform.position.x).First();
            Vector2 _at = GamePlayer.ScreenPointOf(_card.gameObject);
            GamePlayer.Drag(_at, _at - new Vector2(300, 0));
            // A 300 pixel leftward drag must scroll the content by more than 100, spawn no one and
            // leave the card unselected.
            Assert.True(_content.anchoredPosition.x < _scroll - 100);
            Assert.Equal(_before.Length, Characters.Length);
            Assert.False(_card.IsSelected);

            _at = GamePlayer.ScreenPointOf(_card.gameObject);
            Vector2 _stand = GamePlayer.ScreenPointOf("沙滩饮料机");
            // The horizontal gap is larger than the vertical one, so this checks that even a
            // mostly sideways drag to a higher point takes the card out.
            Assert.True(Mathf.Abs(_stand.x - _at.x) > _stand.y - _at.y);
            GamePlayer.Drag(_at, _stand);
            Assert.True(_card.IsSelected);
            Assert.True(Characters.Except(_before).Single().IsInBuilding);
            Assert.Empty(TestGame.Errors);
        }
    }
}
