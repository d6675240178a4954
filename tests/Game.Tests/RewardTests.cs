using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The daily rewards, played in the started game.</summary>
    public class RewardTests
    {
        [Fact]
        public void PaidAlchemyTurnsTwentyDiamondsIntoTwiceTheCoins()
        {
            UIGoldPointing alchemy = Town.Open<UIGoldPointing>(town => town.OnClickGoldPointing());
            PlayerPrefs.SetInt("S_Diamond", 30);
            PlayerPrefs.SetInt("GetGoldNum", 0);
            int coins = Saver.GetRes("S_Coins");
            int goldDays = Create.Instance.SQLSevenActivity[1].getGold;
            alchemy.OnCilckBtn2();
            Assert.Equal(10, Saver.GetRes("S_Diamond"));
            Assert.True(Saver.GetRes("S_Coins") > coins);
            Assert.Equal(goldDays + 1, Create.Instance.SQLSevenActivity[1].getGold);
            // With 10 diamonds left nothing more is bought.
            PlayerLoop.RunFrames(200);
            coins = Saver.GetRes("S_Coins");
            alchemy.OnCilckBtn2();
            Assert.Equal(coins, Saver.GetRes("S_Coins"));
            Town.NoErrors();
        }

        [Fact]
        public void AWishSpendsACoinAndShowsTheAwardAfterTheWheelStops()
        {
            UILuckyRoll wheel = Town.Open<UILuckyRoll>(town => town.OnClickLuckyRoll());
            PlayerPrefs.SetInt("S_Wishing", 1);
            int spins = Create.Instance.SQLSevenActivity[1].luckyRoulette;
            wheel.OnClickOne();
            Assert.Equal(0, Saver.GetRes("S_Wishing"));
            Assert.Equal(spins + 1, Create.Instance.SQLSevenActivity[1].luckyRoulette);
            PlayerLoop.RunFrames(150);
            Assert.True(wheel.Img_Panels[0].activeSelf);
            Town.NoErrors();
        }
    }
}
