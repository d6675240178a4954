using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The town's jobs, played in the started game.</summary>
    public class TownTests
    {
        [Fact]
        public void SpendingTakesResourcesOnlyWhenAllAreThere()
        {
            Town.Enter();
            PlayerPrefs.SetInt("S_Coins", 1000);
            PlayerPrefs.SetInt("S_Food", 10);
            MVC.SendEvent("E_ReduceResource", new ReduceResourceArgs { id = -1, eventName = string.Empty, resNum = new Dictionary<string, int> { { "S_Coins", 300 } } });
            Assert.Equal(700, Saver.GetRes("S_Coins"));
            // Too little food: nothing is taken, the coins stay.
            MVC.SendEvent("E_ReduceResource", new ReduceResourceArgs { id = -1, eventName = string.Empty, resNum = new Dictionary<string, int> { { "S_Coins", 300 }, { "S_Food", 50 } } });
            Assert.Equal(700, Saver.GetRes("S_Coins"));
            Assert.Equal(10, Saver.GetRes("S_Food"));
            Town.NoErrors();
        }

        [Fact]
        public void BuildingUpgradesSpendTheRowsCostUntilTheCastleLevelGates()
        {
            UIOffice office = Town.Open<UIOffice>(town => town.OnClickOffce());
            PlayerPrefs.SetInt("S_Coins", 5000);
            PlayerPrefs.SetInt("S_Iron", 5000);
            PlayerPrefs.SetInt("S_Food", 5000);
            PlayerPrefs.SetInt("OfficeLv", 1);
            PlayerPrefs.SetInt("BuildLV4", 0);
            office.UpgradeOk(4);
            Assert.Equal(1, PlayerPrefs.GetInt("BuildLV4"));
            Assert.Equal(4500, Saver.GetRes("S_Coins"));
            office.UpgradeOk(4);
            Assert.Equal(2, PlayerPrefs.GetInt("BuildLV4"));
            // Level 2 of the tavern needs castle level 2.
            office.UpgradeOk(4);
            Assert.Equal(2, PlayerPrefs.GetInt("BuildLV4"));
            Town.NoErrors();
        }

        [Fact]
        public void TheTownRevealsABuildingOnceItIsBuilt()
        {
            UILeader leader = Town.View<UILeader>();
            PlayerPrefs.SetInt("jiuguan", 0);
            PlayerPrefs.SetInt("BuildLV4", 0);
            leader.ShowBuild();
            Assert.Equal(0, PlayerPrefs.GetInt("jiuguan"));
            PlayerPrefs.SetInt("BuildLV4", 1);
            leader.ShowBuild();
            Assert.Equal(3, PlayerPrefs.GetInt("jiuguan"));
            Town.NoErrors();
        }

        [Fact]
        public void AStaffedGoldMineProducesEachRoundAndTheTerritoryCollectsIt()
        {
            Town.Enter();
            // The houses that give the workers and the gold mine are built.
            PlayerPrefs.SetInt("BuildLV3", 1);
            PlayerPrefs.SetInt("BuildLV15", 1);
            UITerritory territory = Town.Open<UITerritory>(town => town.OnClickWorker());
            territory.workers[0].addWorkers(3);
            int coins = Saver.GetRes("S_Coins");

            // A round of the mine (a minute, less the VIP's second) passes, a second a frame.
            Time.timeScale = 60;
            PlayerLoop.RunFrames(70);
            Time.timeScale = 1;
            territory.OnClickCharge();
            // The game collects only while a network is reachable.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                Assert.Equal(coins, Saver.GetRes("S_Coins"));
            else
                Assert.True(Saver.GetRes("S_Coins") >= coins + 300, coins + " then " + Saver.GetRes("S_Coins"));
            Town.NoErrors();
        }
    }
}
