using System.Collections.Generic;
using System.Linq;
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
            int coins = Saver.GetRes("S_Coins"), food = Saver.GetRes("S_Food");
            Town.Spend("S_Coins", 300);
            Assert.Equal(coins - 300, Saver.GetRes("S_Coins"));
            // Too little food: nothing is taken, the coins stay.
            MVC.SendEvent("E_ReduceResource", new ReduceResourceArgs { id = -1, eventName = string.Empty, resNum = new Dictionary<string, int> { { "S_Coins", 300 }, { "S_Food", food + 1 } } });
            Assert.Equal(coins - 300, Saver.GetRes("S_Coins"));
            Assert.Equal(food, Saver.GetRes("S_Food"));
            Town.NoErrors();
        }

        [Fact]
        public void BuildingUpgradesSpendTheRowsCostUntilTheCastleLevelGatesAndTheTownShowsTheBuilding()
        {
            UIOffice office = Town.Open<UIOffice>(town => town.OnClickOffce());
            Town.Grant("S_Coins", 5000);
            Town.Grant("S_Iron", 5000);
            Town.Grant("S_Food", 5000);
            // The tavern is raised until a row asks for a castle level above the castle's.
            for (int step = 0; step < 4; step++)
            {
                int lv = PlayerPrefs.GetInt("BuildLV4"), coins = Saver.GetRes("S_Coins");
                BuildingInfo1 row = StaticData.Instance.BuildingInfo1["4_" + lv];
                bool gated = row.unlock > PlayerPrefs.GetInt("OfficeLv", 1);
                office.UpgradeOk(4);
                Assert.Equal(gated ? lv : lv + 1, PlayerPrefs.GetInt("BuildLV4"));
                Assert.Equal(gated ? coins : coins - row.golds, Saver.GetRes("S_Coins"));
                if (gated) break;
            }
            // The tavern's upgrade dialog sets its level's text beside the next one's.
            int built = PlayerPrefs.GetInt("BuildLV4");
            office.OnClickBuild_Up(4);
            UIOfficeUpdAlert dialog = Object.FindObjectsOfType<UIOfficeUpdAlert>().Last();
            Assert.Equal(StaticData.Instance.BuildingInfo1["4_" + built].currentLvIntro, dialog.twoTxt3.text);
            Assert.Equal(StaticData.Instance.BuildingInfo1["4_" + (built + 1)].currentLvIntro, dialog.twoTxt4.text);
            dialog.GetComponentInParent<UIAlertDialog>().Close();
            // Once built, the town shows the tavern.
            office.onClickHide();
            Town.View<UILeader>().ShowBuild();
            Assert.Equal(3, PlayerPrefs.GetInt("jiuguan"));
            Town.NoErrors();
        }

        [Fact]
        public void AStaffedGoldMineProducesEachRoundAndTheTerritoryCollectsIt()
        {
            // The houses that give the workers and the gold mine are built from the castle screen.
            UIOffice office = Town.Open<UIOffice>(town => town.OnClickOffce());
            Town.Grant("S_Coins", 2000);
            Town.Grant("S_Iron", 500);
            Town.Grant("S_Food", 500);
            if (PlayerPrefs.GetInt("BuildLV3") == 0) office.UpgradeOk(3);
            if (PlayerPrefs.GetInt("BuildLV15") == 0) office.UpgradeOk(15);
            office.onClickHide();
            UITerritory territory = Town.Open<UITerritory>(town => town.OnClickWorker());
            territory.workers[0].addWorkers(3);
            int coins = Saver.GetRes("S_Coins");

            // A round of the mine (a minute, less the VIP's second) passes.
            Town.Pass(60);
            territory.OnClickCharge();
            // The game collects only while a network is reachable.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                Assert.Equal(coins, Saver.GetRes("S_Coins"));
            else
                Assert.True(Saver.GetRes("S_Coins") >= coins + 300, coins + " then " + Saver.GetRes("S_Coins"));
            territory.OnClickTerritory();
            Town.NoErrors();
        }

        [Fact]
        public void TheTownsTopBarShowsTheFiguresAsTheyChangeAndOpensTheSettings()
        {
            UIAllTopBar bar = Town.View<UIAllTopBar>();
            Assert.True(bar.gameObject.activeInHierarchy);
            Assert.Equal(Saver.scienceNum(Saver.GetRes("S_Coins")), bar.golds.text);
            Town.Grant("S_Coins", 1234);
            Assert.Equal(Saver.scienceNum(Saver.GetRes("S_Coins")), bar.golds.text);
            Town.Spend("S_Diamond", 1);
            Assert.Equal(Saver.scienceNum(Saver.GetRes("S_Diamond")), bar.diamond.text);
            // Its settings button opens the settings over the town, which stays behind them.
            bar.OnClickSet();
            UISet settings = Object.FindObjectsOfType<UISet>()[0];
            Assert.True(settings.gameObject.activeInHierarchy);
            settings.Hide();
            PlayerLoop.RunFrames(10);
            Assert.False(settings.gameObject.activeInHierarchy);
            Assert.True(Town.View<UILeader>().gameObject.activeInHierarchy);
            Town.NoErrors();
        }
        [Fact]
        public void TheSignInOpensFromTheTownPaysTheDayOnceAndShowsARewardsDetails()
        {
            Town.View<UILeader>().SignIn();
            UISignIn signIn = MVC.GetView<UISignIn>();
            Assert.True(signIn.gameObject.activeInHierarchy);
            // Each unlocked day is paid once, with a toast; then the button is off.
            int day = PlayerPrefs.GetInt("SignInGetDay");
            Assert.True(signIn.btn_Sign.interactable);
            for (int claims = 0; signIn.btn_Sign.interactable && claims < 5; claims++, day++)
            {
                SignInInfo row = StaticData.Instance.SignInInfo[day + 1];
                int diamonds = Saver.GetRes("S_Diamond");
                signIn.OnClickSign();
                if (row.type == 1) Assert.Equal(diamonds + row.num, Saver.GetRes("S_Diamond"));
                Assert.Contains("获得物品", Town.Toasts());
                Assert.Equal(day + 1, PlayerPrefs.GetInt("SignInGetDay"));
            }
            Assert.False(signIn.btn_Sign.interactable);
            Assert.Equal(PlayerPrefs.GetInt("dayNum_CanGet"), PlayerPrefs.GetInt("SignInGetDay"));
            // A reward's cell opens the item window.
            Create.Instance.SignInMaps[1].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(MVC.GetView<showWindows>().gameObject.activeInHierarchy);
            MVC.SendEvent("EB_Buy");
            signIn.Hide();
            Town.NoErrors();
        }

        [Fact]
        public void TheActivityScreenListsTheActivitiesOnNowPaysAClaimOnceSignsInAndReturnsToTheTown()
        {
            UILeader town = Town.View<UILeader>();
            town.OnClickWoderfulActivit();
            PlayerLoop.RunFrames(5);
            UIWoderfulActivi activities = MVC.GetView<UIWoderfulActivi>();
            Assert.False(town.gameObject.activeInHierarchy);
            // Every activity on now is listed, the first top-up bag as its own kind of row.
            Assert.Single(activities.TabViewPoint.GetComponentsInChildren<UIActiviBagItem>());
            Assert.Equal(StaticData.Instance.GeneralActivitiesInfo.Values.Sum(kind => kind.Count) - 1, activities.TabViewPoint.GetComponentsInChildren<UIWActiviItem>().Length);

            // The heroes' welcome gift, claimed once as the guide led the new player to it, refuses.
            UIWActiviItem welcome = activities.TabViewPoint.GetComponentsInChildren<UIWActiviItem>().Single(row => row.TxtTitle.text == "英雄降临见面礼");
            Assert.False(welcome.Btn.interactable);
            Assert.Equal("已领取", welcome.TxtFinish.text);

            // The activity sign-in pays the days unlocked and not yet claimed, as the sign-in screen does, then no more.
            for (int tap = 0; tap < 5; tap++)
            {
                UnityEngine.UI.Button day = activities.SignInPoint.GetComponentsInChildren<UnityEngine.UI.Button>().SingleOrDefault(button => button.interactable);
                if (day == null) break;
                int signed = PlayerPrefs.GetInt("SignInGetDay");
                day.onClick.Invoke();
                Assert.Equal(signed + 1, PlayerPrefs.GetInt("SignInGetDay"));
                Assert.Equal(1, PlayerPrefs.GetInt("isSignIn"));
                PlayerLoop.RunFrames(10);
            }
            Assert.DoesNotContain(activities.SignInPoint.GetComponentsInChildren<UnityEngine.UI.Button>(), day => day.interactable);
            Assert.Equal(PlayerPrefs.GetInt("dayNum_CanGet", 1), PlayerPrefs.GetInt("SignInGetDay"));

            activities.OnclickBack();
            PlayerLoop.RunFrames(5);
            Assert.True(town.gameObject.activeInHierarchy);
            Assert.Null(MVC.GetView<UIWoderfulActivi>());
            Town.NoErrors();
        }
    }
}
