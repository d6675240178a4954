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
            UIRenwu quests = Town.Open<UIRenwu>(town => town.onClickDailyMission());
            // Quest 6 (alchemy) is open from the start; three alchemies finish it.
            PlayerPrefs.SetInt("Mission6", 3);
            PlayerPrefs.SetInt("MissionOk6", 0);
            quests.LoadAllMission();
            PlayerLoop.RunFrames(5);
            UIRenwuItem row = quests.GetComponentsInChildren<UIRenwuItem>(true).First(r => r.btnTxt.text == "领取");
            int coins = Saver.GetRes("S_Coins");
            row.Btn.onClick.Invoke();
            PlayerLoop.RunFrames(5);
            Assert.Equal(coins + 1000, Saver.GetRes("S_Coins"));
            Assert.Equal(3, PlayerPrefs.GetInt("MissionOk6"));
            // Claimed rows show as claimed.
            Assert.DoesNotContain(quests.GetComponentsInChildren<UIRenwuItem>(true), r => r.btnTxt.text == "领取");
            Town.NoErrors();
        }
    
        [Fact]
        public void AnAchievementPaysTheRewardOfTheTierReachedAndMovesToTheNext()
        {
            UIChengjiu achievements = Town.Open<UIChengjiu>(town => town.OnClickChengJiu());
            Create save = Create.Instance;
            save.ModifySQL("achievement", new[] { "num", "complete" }, new[] { "3", "0" }, "ID", "=", "2");
            achievements.btnState();
            int index = save.SQLAchi.FindIndex(a => a.ID == 2);
            // Tier 1 needs 1, tier 2 needs 5: three reach the first only.
            Assert.Equal(1, save.SQLAchi[index].btn_state);
            int diamonds = Saver.GetRes("S_Diamond");
            achievements.OnClick(index);
            Assert.Equal(diamonds + 10, Saver.GetRes("S_Diamond"));
            index = save.SQLAchi.FindIndex(a => a.ID == 2);
            Assert.Equal(1, save.SQLAchi[index].complete);
            Assert.Equal(2, save.SQLAchi[index].btn_state);
            Town.NoErrors();
        }
    }
}
