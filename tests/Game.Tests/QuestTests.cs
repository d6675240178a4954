/*
 * Plays two reward features of the town and checks that each pays once and moves on. The quest
 * test runs three paid alchemies at the furnace, then claims quest 6 on the daily mission screen.
 * It checks the coins and the MissionOk6 count. The achievement test grants resources and upgrades
 * a building in the office, so achievement 1 becomes claimable. It claims that tier for diamonds
 * and then reads the entry's new state in SQLAchi.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestTests
    {
        [Fact]
        public void AFinishedQuestPaysItsRewardOnceWhenClaimed()
        {
            // Quest 6 (alchemy) is open from the start; three alchemies for diamonds finish it.
            UIGoldPointing alchemy = Town.Open<UIGoldPointing>(town => town.OnClickGoldPointing());
            // Sixty diamonds pay for exactly three paid alchemies at the 20 each that the alchemy
            // reward test checks.
            Town.Grant("S_Diamond", 60);
            for (int i = 0; i < 3; i++)
            {
                // The player taps again once the furnace is idle and the button live.
                Town.AwaitFurnace(alchemy);
                alchemy.OnCilckBtn2();
            }
            // Waiting once more after the third tap lets that alchemy finish before the screen is
            // hidden.
            Town.AwaitFurnace(alchemy);
            alchemy.Hide();
            PlayerLoop.RunFrames(5);
            UIRenwu quests = Town.Open<UIRenwu>(town => town.onClickDailyMission());
            // The row is found by its describe text rather than by position, and inactive rows are
            // searched too.
            UIRenwuItem row = quests.GetComponentsInChildren<UIRenwuItem>(true).First(r => r.Tital.text.Contains(StaticData.Instance.MissionInfo[6].describe));
            Assert.Equal("领取", row.btnTxt.text);
            int coins = Saver.GetRes("S_Coins");
            row.Btn.onClick.Invoke();
            PlayerLoop.RunFrames(5);
            Assert.Equal(coins + 1000, Saver.GetRes("S_Coins"));
            // The stored count of 3 matches the three alchemies done above.
            Assert.Equal(3, PlayerPrefs.GetInt("MissionOk6"));
            // The claimed row shows as claimed.
            Assert.NotEqual("领取", quests.GetComponentsInChildren<UIRenwuItem>(true).First(r => r.Tital.text.Contains(StaticData.Instance.MissionInfo[6].describe)).btnTxt.text);
            Town.NoErrors();
        }

        [Fact]
        public void AnAchievementPaysTheRewardOfTheTierReachedAndMovesToTheNext()
        {
            // Building anything records the castle's level for the first achievement.
            UIOffice office = Town.Open<UIOffice>(town => town.OnClickOffce());
            Town.Grant("S_Coins", 2000);
            Town.Grant("S_Iron", 500);
            Town.Grant("S_Food", 500);
            office.UpgradeOk(2);
            PlayerLoop.RunFrames(40);
            office.onClickHide();
            UIChengjiu achievements = Town.Open<UIChengjiu>(town => town.OnClickChengJiu());
            Create save = Create.Instance;
            achievements.btnState();
            // The achievement is found by ID because its place in SQLAchi is not fixed; the index
            // is looked up again after the claim for the same reason.
            int index = save.SQLAchi.FindIndex(a => a.ID == 1);
            // Tier 1 needs castle level 1, tier 2 level 5.
            Assert.Equal(1, save.SQLAchi[index].btn_state);
            int diamonds = Saver.GetRes("S_Diamond");
            // btn_state 1 before the claim, then complete 1 and btn_state 2 after it, is how this
            // test reads tier one claimed and tier two waiting.
            achievements.OnClick(index);
            Assert.Equal(diamonds + 10, Saver.GetRes("S_Diamond"));
            index = save.SQLAchi.FindIndex(a => a.ID == 1);
            Assert.Equal(1, save.SQLAchi[index].complete);
            Assert.Equal(2, save.SQLAchi[index].btn_state);
            Town.NoErrors();
        }
    }
}
