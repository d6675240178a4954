using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AcademyTests
    {
        [Fact]
        public void AResearchCostsItsLevelsPriceLocksItsKindAndRaisesTheLevelWhenDone()
        {
            UISchool academy = Town.Open<UISchool>(town => town.OnClickXueYuan());
            academy.Toggles[0].isOn = true;
            academy.TabShow(1);
            CollegeInfo woodcutting = StaticData.Instance.CollegeInfo[1];
            int lv = Create.Instance.SQLCollege[1].lv;
            PlayerPrefs.SetInt("S_Coins", 1000);
            PlayerPrefs.DeleteKey("SchStudyLock1");

            academy.schComItems[0].OnClickWidow(1);
            UISchWidow window = Object.FindObjectsOfType<UISchWidow>().Last();
            window.Research(woodcutting, 1);
            Assert.Equal(1000 - woodcutting.price[lv], Saver.GetRes("S_Coins"));
            Assert.Equal(1, PlayerPrefs.GetInt("SchStudyLock1"));
            // A second research of the same kind waits for the first.
            window.Research(StaticData.Instance.CollegeInfo[2], 1);
            Assert.Equal(1000 - woodcutting.price[lv], Saver.GetRes("S_Coins"));

            // Its study time passes.
            long started = long.Parse(PlayerPrefs.GetString("SchStartTime_1"));
            PlayerPrefs.SetString("SchStartTime_1", (started - 100000) + "");
            PlayerLoop.RunFrames(40);
            Assert.Equal(lv + 1, Create.Instance.SQLCollege[1].lv);
            Assert.Equal(0, PlayerPrefs.GetInt("SchStudyLock1"));
            Town.NoErrors();
        }
    }
}
