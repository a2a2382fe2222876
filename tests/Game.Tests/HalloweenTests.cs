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
        private static void Open(bool allOpen = true, int hearts = 0)
        {
            TestGame.NewInstall(); System.Console.SetError(new System.IO.StreamWriter("/tmp/issue7/err.txt") { AutoFlush = true });
            Random.InitState(1);
            PlayerStorageData.HasGuideBeachDrinkBefore = true;
            if (allOpen)
            {
                foreach (PartyBuildingEnum _type in new[] { PartyBuildingEnum.万圣节电视, PartyBuildingEnum.万圣节小火车, PartyBuildingEnum.万圣节厕所, PartyBuildingEnum.万圣节拍照, PartyBuildingEnum.万圣节抽奖盒, PartyBuildingEnum.万圣节糖果机, PartyBuildingEnum.万圣节服装 })
                {
                    PlayerStorageData.UnlockPartyBuildings(PartyTypeEnum.万圣节派对, _type);
                }
            }
            CommonData.CurrentHeartNumber = hearts;
            CommonData.HasEnterPartyBefore = true;
            CommonData.SelectedParty = PartyTypeEnum.万圣节派对;
            TestGame.Open(ProjectSceneEnum.万圣节派对);
            Host.Run(1.2f);
        }

        [Fact]
        public void Smoke()
        {
            Open();
            Host.Run(5);
            System.IO.File.WriteAllText("/tmp/issue7/out.txt", string.Join("\n", Host.Lines) + "\n" + GamePlayer.Show());
            Assert.Empty(TestGame.Errors);
        }
    }
}
