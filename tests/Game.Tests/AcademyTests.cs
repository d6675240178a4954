using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AcademyTests
    {
        [Fact]
        public void TheLineUpResearchCostsItsPriceAndOnceDoneALineUpTakesTwoHeroes()
        {
            Town.Enter();
            Town.AddHero(1);
            Town.AddHero(2);
            Town.AddHero(3);
            // The academy is built from the castle screen.
            Town.Open<UIOffice>(town => town.OnClickOffce()).UpgradeOk(14);
            UISchool academy = Town.Open<UISchool>(town => town.OnClickXueYuan());
            academy.Toggles[1].isOn = true;
            academy.TabShow(2);
            int coins = Saver.GetRes("S_Coins");
            int lv = Create.Instance.SQLCollege[1].lv;

            // The production tab lists the line-up research first; the player taps it and studies.
            academy.schComItems[0].Btn.onClick.Invoke();
            Object.FindObjectsOfType<UISchWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(coins - StaticData.Instance.CollegeInfo[1].price[lv], Saver.GetRes("S_Coins"));
            // A second research of the same kind waits for the first.
            Object.FindObjectsOfType<UISchWidow>().Last().Research(StaticData.Instance.CollegeInfo[3], 2);
            Assert.Equal(coins - StaticData.Instance.CollegeInfo[1].price[lv], Saver.GetRes("S_Coins"));

            // Its minute of study passes.
            Time.timeScale = 60;
            PlayerLoop.RunFrames(100);
            Time.timeScale = 1;
            Assert.Equal(lv + 1, Create.Instance.SQLCollege[1].lv);

            // A trial's line-up now takes two of the three heroes.
            UITrial trial = Town.Open<UITrial>(town => town.OnClickShiLian());
            trial.OnClick_fighting_OK();
            PlayerLoop.RunFrames(5);
            UIHeroPlay lineUp = MVC.GetView<UIHeroPlay>();
            foreach (UIComItem hero in lineUp.GetComponentsInChildren<UIComItem>(true).ToList())
                hero.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.Equal(1 + lv + 1, lineUp.heroIds.Values.Count(id => id > 0));
            lineUp.OnClickBack();
            trial.OnClickTrial();
            Town.NoErrors();
        }
    }
}
