using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheGameLoadsItsTablesGrantsTheFirstResourcesAndReachesTheTown()
        {
            Assert.True(Town.Reached);
            Assert.Empty(Town.StartErrors);
            Town.Enter();

            // The tables became records.
            StaticData data = StaticData.Instance;
            Assert.Equal("S_Coins", data.ResourcesInfo[1].englishName);
            Assert.Equal(500, data.BuildingInfo1["1_0"].golds);
            Assert.Equal(new[] { 100, 200, 300, 400, 500, 600 }, data.territoryInfo[1].production.ToArray());
            // The save holds a row of each equipment kind; the first run's grant is in the bank.
            Assert.Equal(data.EquipmentInfo.Count, Create.Instance.SQLequipment.Count);
            Assert.Equal(15000, Town.StartCoins);
            // The town's Leader screen is registered.
            Assert.NotNull(MVC.GetView<UILeader>());
        }

        [Fact]
        public void ANewPlayersTownOpensAfterTheThreePagesOfTheStoryAndTheGuideBegins()
        {
            Town.Enter();
            OpenAnimInfo first = StaticData.Instance.OpenAnimInfo[1];
            Assert.Equal(new[] { first.info1, first.info2, first.info3 }, Town.StoryPages);
            Assert.True(Town.LeaderOpenedAfterStory);
            Assert.Equal(1, Town.GuideStepAfterStory);
            Assert.Equal("close", PlayerPrefs.GetString("openingAnimation"));
            // The guide led the player through the town tour, step after step, to its last step (25),
            // building the territory, the farm, the houses and the market and staffing the farm
            // on the way; back in the town, its heroes part opened.
            Assert.Equal(0, StaticData.Instance.BeginGuideInfo[25].goOn);
            Assert.All(new[] { 1, 2, 3, 5 }, kind => Assert.True(PlayerPrefs.GetInt("BuildLV" + kind) >= 1));
            Assert.True(Saver.GetWorkersworkers("2").Last() >= 1);
            Assert.Equal(26, Town.GuideStepOnReturn);
            // It then led the player, who has no hero, through its heroes part to the hero gift and
            // the warehouse's summon, through the buildings part, and through the map part onto
            // the first map with the summoned hero.
            Assert.Equal(Enumerable.Range(1, 63), Town.GuideSteps);
            Assert.Equal(3, Create.Instance.SQLhero[Town.FirstHero].star);
            Assert.Equal(new[] { Town.FirstHero }, Town.SetOutWith);
        }
    }
}
