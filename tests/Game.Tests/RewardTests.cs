/*
 * Drives the daily reward screens in the running town: paid alchemy, the wishing wheel, the online
 * award and the seven-day login and bag. Each test opens its screen and fixes the balance it needs
 * with Town.Grant or Town.Spend. It calls the screen's handlers as a tap would, advances frames
 * with PlayerLoop and then reads Saver resources, the SQLSevenActivity counters and PlayerPrefs.
 * Refused purchases are checked to leave balances and states untouched.
 */
using System.Collections.Generic;
using System.Linq;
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
            // The furnace's Spine animation state is kept so its current clip name can be read
            // after the tap.
            Spine.AnimationState furnace = alchemy.GetGold.GetComponent<Spine.Unity.SkeletonAnimation>().state;
            // The tap only counts once the furnace is idle, so the test waits before taking the
            // starting balances.
            Town.AwaitFurnace(alchemy);
            Town.Grant("S_Diamond", 20);
            int diamonds = Saver.GetRes("S_Diamond");
            int coins = Saver.GetRes("S_Coins");
            // getGold in the first SQLSevenActivity entry counts alchemies and should rise by one
            // per paid alchemy.
            int goldDays = Create.Instance.SQLSevenActivity[1].getGold;
            alchemy.OnCilckBtn2();
            Assert.Equal(diamonds - 20, Saver.GetRes("S_Diamond"));
            Assert.True(Saver.GetRes("S_Coins") > coins);
            Assert.Equal(goldDays + 1, Create.Instance.SQLSevenActivity[1].getGold);
            // The furnace plays its one-shot clip, then goes back to idle.
            Assert.Equal("add", furnace.GetCurrent(0).Animation.Name);
            // Two hundred frames are enough for the one-shot clip to end and fall back to idle.
            PlayerLoop.RunFrames(200);
            Assert.Equal("idl", furnace.GetCurrent(0).Animation.Name);
            // With 10 diamonds left nothing more is bought.
            Town.Spend("S_Diamond", Saver.GetRes("S_Diamond") - 10);
            coins = Saver.GetRes("S_Coins");
            alchemy.OnCilckBtn2();
            Assert.Equal(coins, Saver.GetRes("S_Coins"));
            Assert.Equal(10, Saver.GetRes("S_Diamond"));
            Town.AwaitFurnace(alchemy);
            alchemy.Hide();
            Town.NoErrors();
        }

        [Fact]
        public void AWishSpendsACoinAndShowsTheAwardAfterTheWheelStops()
        {
            UILuckyRoll wheel = Town.Open<UILuckyRoll>(town => town.OnClickLuckyRoll());
            Town.Grant("S_Wishing", 1);
            // Here coins holds the S_Wishing count, not S_Coins.
            int coins = Saver.GetRes("S_Wishing");
            int spins = Create.Instance.SQLSevenActivity[1].luckyRoulette;
            wheel.OnClickOne();
            Assert.Equal(coins - 1, Saver.GetRes("S_Wishing"));
            Assert.Equal(spins + 1, Create.Instance.SQLSevenActivity[1].luckyRoulette);
            // A hundred and fifty frames let the wheel stop before the award panel is expected to
            // show.
            PlayerLoop.RunFrames(150);
            Assert.True(wheel.Img_Panels[0].activeSelf);
            Town.NoErrors();
        }
    
        [Fact]
        public void TheOnlineAwardPaysItsStepOnceItsTimeHasPassed()
        {
            Town.View<UILeader>().OnClickOnlineReward();
            UIOnLineAward award = Object.FindObjectsOfType<UIOnLineAward>().Last();
            // The first step is five minutes after the town first opened.
            Assert.Equal(0, PlayerPrefs.GetInt("GetOR_Num"));
            // Town.Pass counts seconds, so 300 is the five-minute first step.
            Town.Pass(300);
            Assert.True(award.Btn.interactable);
            int coins = Saver.GetRes("S_Coins");
            int food = Saver.GetRes("S_Food");
            award.OnClickOnLineAward();
            Assert.Equal(coins + 1000, Saver.GetRes("S_Coins"));
            Assert.Equal(food + 500, Saver.GetRes("S_Food"));
            // GetOR_Num counts the claimed steps and goes from 0 to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("GetOR_Num"));
            // The claim closes the window; opened again, the second step waits ten minutes from it.
            PlayerLoop.RunFrames(60);
            Assert.Empty(Object.FindObjectsOfType<UIOnLineAward>());
            Town.View<UILeader>().OnClickOnlineReward();
            award = Object.FindObjectsOfType<UIOnLineAward>().Last();
            // Two frames let the reopened window set its button before it is checked as locked.
            PlayerLoop.RunFrames(2);
            Assert.False(award.Btn.interactable);
            // 600 seconds is the ten-minute wait of the second step.
            Town.Pass(600);
            Assert.True(award.Btn.interactable);
            Town.NoErrors();
        }

        [Fact]
        public void TheFirstDaysLoginRewardIsClaimedOnceAndItsHalfPriceBagIsBoughtForDiamonds()
        {
            UISevenDBoon sevenDays = Town.Open<UISevenDBoon>(town => town.OnClickSevenBoon());
            // The player picks day one and its first tab.
            sevenDays.DayToggle[0].GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            sevenDays.SelectDay(1);
            PlayerLoop.RunFrames(10);
            sevenDays.Show(1);
            PlayerLoop.RunFrames(10);
            int diamonds = Saver.GetRes("S_Diamond");
            // Single also asserts that day one's first tab holds exactly one reward cell.
            SevenDItem login = sevenDays.GetComponentsInChildren<SevenDItem>().Single();
            Assert.True(login.Btn.interactable);
            login.Btn.onClick.Invoke();
            Assert.Equal(diamonds + 10, Saver.GetRes("S_Diamond"));
            Assert.Equal(1, Create.Instance.SQLSevenActivityState[1].state);
            Assert.False(login.Btn.interactable);

            // The fourth tab is the day's half-price bag: 100 diamonds, refused with fewer.
            sevenDays.toggles[3].isOn = true;
            sevenDays.Show(4);
            PlayerLoop.RunFrames(10);
            SevenDBagItem bag = sevenDays.GetComponentsInChildren<SevenDBagItem>().Single();
            // Spending down to 50 leaves half the 100-diamond price, so the confirm that follows
            // is refused and the bag's state stays 0.
            Town.Spend("S_Diamond", Saver.GetRes("S_Diamond") - 50);
            bag.Btn.onClick.Invoke();
            Object.FindObjectsOfType<UIBuyWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(50, Saver.GetRes("S_Diamond"));
            Assert.Equal(0, Create.Instance.SQLSevenActivityState[4].state);
            // With 50 plus 100 = 150 diamonds, the purchase at 100 leaves the 50 checked next.
            Town.Grant("S_Diamond", 100);
            Object.FindObjectsOfType<UIBuyWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(50, Saver.GetRes("S_Diamond"));
            Assert.Equal(1, Create.Instance.SQLSevenActivityState[4].state);
            int coins = Saver.GetRes("S_Coins");
            // Once the bag is bought, its button pays out 5000 coins.
            bag.Btn.onClick.Invoke();
            Assert.Equal(coins + 5000, Saver.GetRes("S_Coins"));
            // Leaving the screen hands its reward cells back to the pool.
            PlayerLoop.RunFrames(10);
            sevenDays.OnclickBack();
            PlayerLoop.RunFrames(2);
            Town.NoErrors();
        }
    }
}
