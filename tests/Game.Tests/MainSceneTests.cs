/*
 * Drives the town map through the test host. It covers the first-run reveal of one party and its
 * saving, the tap feedback on a locked place, the trip from a party place to the supermarket and
 * the way back, a reveal that is silent in one language, and the return button round trip. Tests
 * start from TestGame.NewInstall, set or read progress through PlayerStorageData and CommonData,
 * and call TestGame.Restart before StartGame to see what a later run does with the stored state.
 */
using MainScene;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainSceneTests
    {
        /// <summary>
        /// Finds the place through the GameObject named exactly as the enum member's ToString; if
        /// no active object has that name, Find gives null and the GetComponent call throws
        /// NullReferenceException.
        /// </summary>
        private static MainScenePartyPlace Place(PartyTypeEnum party)
        {
            return GameObject.Find(party.ToString()).GetComponent<MainScenePartyPlace>();
        }

        /// <summary>
        /// A run that has already seen the beach party's unlock.
        /// </summary>
        private static void StartAfterFirstRun()
        {
            TestGame.NewInstall();
            // Storing the reveal as shown before the restart makes the next start behave as a
            // later run, which skips the first-run greeting, as the first test confirms after its
            // own restart.
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.沙滩派对);
            TestGame.Restart();
            TestGame.StartGame();
        }

        [Fact]
        public void FirstRunRevealsTheBeachPartyOnceAndSavesIt()
        {
            TestGame.NewInstall();
            TestGame.StartGame();
            MainScenePartyPlace _beach = Place(PartyTypeEnum.沙滩派对);
            MainScenePartyPlace _halloween = Place(PartyTypeEnum.万圣节派对);
            // Before the reveal the beach building is hidden and the Halloween place is still
            // covered by its lock tree.
            Assert.False(_beach.PartyBuilding.activeSelf);
            Assert.True(_halloween.PartyLockTree.activeSelf);
            Assert.False(_halloween.PartyBuilding.activeSelf);

            Camera _camera = Camera.main;
            Host.Run(2);
            // During the reveal the camera zooms to orthographic size 4, compared to two decimals,
            // and it is back at 6 once the reveal is over.
            Assert.Equal(4, _camera.orthographicSize, 2);
            Assert.True(TestGame.Played("欢迎来到派对小镇我们一起去开派对吧"));
            Assert.True(TestGame.Played("04005解锁派对"));
            Assert.True(_beach.UnlockEffect.gameObject.activeSelf);
            Host.Run(4);
            Assert.True(_beach.PartyBuilding.activeSelf);
            Assert.False(_beach.PartyLockTree.activeSelf);
            Assert.True(_beach.GuideClickEffect.gameObject.activeSelf);
            Assert.Equal(6, _camera.orthographicSize, 2);
            Assert.True(TestGame.Played("一起去奇奇的沙滩派对玩玩吧"));
            // The return-visit line must not play on a first run; after the restart below, the two
            // lines swap.
            Assert.False(TestGame.Played("我们再到其他派对上玩玩吧"));

            TestGame.Restart();
            TestGame.StartGame();
            Host.Run(1);
            Assert.True(Place(PartyTypeEnum.沙滩派对).PartyBuilding.activeSelf);
            Assert.True(TestGame.Played("我们再到其他派对上玩玩吧"));
            Assert.False(TestGame.Played("欢迎来到派对小镇我们一起去开派对吧"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void TappingALockedPlaceShakesItsTreeButNotDuringAnUnlock()
        {
            TestGame.NewInstall();
            TestGame.StartGame();
            // Played with a mark is used to check only the clips heard after this point.
            int _mark = TestGame.Mark;
            GamePlayer.Tap("万圣节派对");
            // While the first-run reveal is still running, a tap on a locked place plays neither
            // the voice nor the tap sound.
            Assert.False(TestGame.Played("这里的派对还没开始哦", _mark));
            Assert.False(TestGame.Played("03023点击道具", _mark));

            Host.Run(6);
            Transform _tree = Place(PartyTypeEnum.万圣节派对).PartyLockTree.transform;
            Vector3 _scale = _tree.localScale;
            _mark = TestGame.Mark;
            // After six units the reveal is over, so the same tap now plays both clips and briefly
            // changes the lock tree's scale without leaving the scene.
            GamePlayer.Tap("万圣节派对");
            Host.Run(0.1f);
            Assert.True(TestGame.Played("这里的派对还没开始哦", _mark));
            Assert.True(TestGame.Played("03023点击道具", _mark));
            Assert.NotEqual(_scale, _tree.localScale);
            Host.Run(1);
            // Within one more unit the tree must be back at exactly its former scale.
            Assert.Equal(_scale, _tree.localScale);
            Assert.Equal("主场景", TestGame.ActiveScene);
        }

        [Fact]
        public void TappingTheUnlockedPartyDrivesToTheSupermarket()
        {
            StartAfterFirstRun();
            MainScenePartyPlace _beach = Place(PartyTypeEnum.沙滩派对);
            MainSceneCharacter _character = _beach.SceneCharacter;
            MainSceneSupermarketCloud _cloud = Object.FindObjectOfType<MainSceneSupermarketCloud>();
            int _mark = TestGame.Mark;
            GamePlayer.Tap("沙滩派对");
            // The selected party is written to CommonData at the tap itself, before any animation
            // runs.
            Assert.Equal(PartyTypeEnum.沙滩派对, CommonData.SelectedParty);

            Host.Run(2.1f);
            Assert.True(_character.CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Click"));
            Assert.True(TestGame.Played("04003奇奇欢迎", _mark));
            Assert.True(TestGame.Played("哦沙滩派对要开始啦我们去超市买东西", _mark));

            Host.Run(1.1f);
            Assert.True(TestGame.Played("我们先去买点东西", _mark));
            Assert.True(_character.CharacterAnimator.GetBool("Drive"));
            // While driving, the character is parented to the car, so it moves with the car.
            Assert.Equal(Object.FindObjectOfType<MainSceneCar>().transform, _character.transform.parent);
            Vector3 _carStart = _character.transform.position;
            Host.Run(2);
            Assert.NotEqual(_carStart, _character.transform.position);

            TestGame.RunUntil(() => !_character.CharacterAnimator.GetBool("Drive"), 20);
            // Driving ends when the Drive flag clears, with the character exactly on the path
            // point at index 2.
            Assert.Equal(_beach.SupermarketPath.PathPoints[2].position, _character.transform.position);
            Host.Run(2);
            Assert.Equal(_cloud.CloudEndPosition, _cloud.transform.localPosition);
            TestGame.RunUntil(() => TestGame.ActiveScene == "超市室内场景", 5);
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void BackFromTheSupermarketDrivesToTheBeachPartyAndUnlocksHalloween()
        {
            TestGame.NewInstall();
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.沙滩派对);
            TestGame.Restart();
            CommonData.SelectedParty = PartyTypeEnum.沙滩派对;
            CommonData.IsBackFromSuperMarket = true;
            TestGame.StartGame();
            // StartGame consumes the flag and resets it, so a later start does not repeat the way
            // back.
            Assert.False(CommonData.IsBackFromSuperMarket);
            MainSceneSupermarketCloud _cloud = Object.FindObjectOfType<MainSceneSupermarketCloud>();
            Transform _character = Place(PartyTypeEnum.沙滩派对).SceneCharacter.transform;
            Assert.InRange(Vector3.Distance(MainSceneBuilder.SupermarketPosition, _character.position), 0, 0.2f);

            TestGame.RunUntil(() => TestGame.ActiveScene == "沙滩派对", 30);
            Assert.Equal(_cloud.CloudStartPosition, _cloud.transform.localPosition);
            // Reaching the party does not yet store Halloween as unlocked; the Halloween building
            // and its voice line appear only on the next start.
            Assert.False(PlayerStorageData.UnloekedParty[PartyTypeEnum.万圣节派对]);

            TestGame.Restart();
            TestGame.StartGame();
            Host.Run(6);
            Assert.True(TestGame.Played("来参加万圣节派对吧可好玩了"));
            Assert.True(Place(PartyTypeEnum.万圣节派对).PartyBuilding.activeSelf);
            Assert.True(TestGame.Played("你想参加哪个派对呢快出发吧"));
            Assert.Empty(TestGame.Errors);
        }

        [Fact]
        public void JapaneseHalloweenRevealHasNoVoice()
        {
            TestGame.NewInstall();
            PlayerStorageData.ShowUnlockParty(PartyTypeEnum.沙滩派对);
            PlayerStorageData.UnlockParty(PartyTypeEnum.万圣节派对);
            TestGame.Restart();
            BabySystem.Language = "ja";
            TestGame.StartGame();
            Host.Run(2.6f);
            Assert.True(Place(PartyTypeEnum.万圣节派对).PartyBuilding.activeSelf);
            // With BabySystem.Language set to "ja" the building still appears, but its reveal
            // voice is not played.
            Assert.False(TestGame.Played("来参加万圣节派对吧可好玩了"));
        }

        [Fact]
        public void ReturnButtonOpensTheWelcomeSceneAndPlayComesBack()
        {
            StartAfterFirstRun();
            int _mark = TestGame.Mark;
            GamePlayer.Tap("ReturnButton");
            Assert.True(TestGame.Played("05027通用按钮", _mark));
            TestGame.RunUntil(() => TestGame.ActiveScene == "WelcomeScene", 5);
            GamePlayer.Tap("PlayButton");
            TestGame.RunUntil(() => TestGame.ActiveScene == "主场景", 5);
        }
    }
}
