using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start as the host runs it: scene 0's objects, then frames until the town.</summary>
    public class StartTests : EngineTest
    {
        [Fact]
        public void TheGameLoadsItsTablesGrantsTheFirstResourcesAndReachesTheTown()
        {
            PlayerLoop.PlaceInScene("LoadingUI", typeof(UILoading));
            // The test namespace hides the class named Game, so it is found by name.
            PlayerLoop.PlaceInScene("Game", typeof(MVC).Assembly.GetType("Game"));
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            Assert.Empty(UnityEngine.Debug.Errors);

            // The tables became records.
            StaticData data = StaticData.Instance;
            Assert.Equal("S_Coins", data.ResourcesInfo[1].englishName);
            Assert.Equal(500, data.BuildingInfo1["1_0"].golds);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, data.CollegeInfo[1].StudyTime);
            // The save holds a row of each equipment kind, and the first-run grant.
            Assert.Equal(data.EquipmentInfo.Count, Create.Instance.SQLequipment.Count);
            Assert.Equal(15000, Saver.GetRes("S_Coins"));
            Assert.Equal(210, Saver.GetRes("S_Diamond"));
        }
    }
}
