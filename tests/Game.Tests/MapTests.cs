using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using CreativeSpore.RpgMapEditor;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        [Fact]
        public void FoodGatheredOnTheMapIsBroughtHomeThroughThePortal()
        {
            Town.Enter();
            Town.AddHero(1);
            player walker = EnterTheFirstMap();
            int food = PlayerPrefs.GetInt("S_Food");

            // The player starts at the portal; walking onto a granary gathers it.
            int[] portal = (int[])walker.currLocal.Clone();
            int progress = Saver.saveMapProg;
            mapObj granary = walker.mapObjs.First(o => o.name.StartsWith("food"));
            Vector3 cell = granary.transform.position;
            walker.AutoMove(RpgMapHelper.GetGridX(cell), RpgMapHelper.GetGridY(cell));
            Assert.True(PlayerLoop.RunUntil(() => !walker.mapObjs.Contains(granary), 3000));
            Assert.Equal(progress - 5, Saver.saveMapProg);

            // The search shows the exploration reward, each resource framed in its own rarity.
            MVC.GetView<UIMapBotton>().OnClickSearch();
            UIExploreProgress explore = Object.FindObjectsOfType<UIExploreProgress>().Last();
            UIComItem[] rewards = explore.scroll.GetComponentsInChildren<UIComItem>(true);
            Assert.Equal(Saver.getAward.Count, rewards.Length);
            for (int i = 0; i < rewards.Length; i++)
                Assert.Equal("item_q_" + StaticData.Instance.ResourcesInfo[Saver.getAward[i][1]].color, rewards[i].color.sprite.name);
            Object.FindObjectsOfType<UIAlertDialog>().Last().Close();

            // Back on the portal the gathered food goes home and the result window leads to town.
            walker.AutoMove(portal[0], portal[1]);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<getWindow>().gameObject.activeInHierarchy, 3000));
            Assert.True(PlayerPrefs.GetInt("S_Food") >= food + 50);
            MVC.GetView<getWindow>().clickSure();
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            PlayerLoop.RunFrames(60);
            Town.NoErrors();
        }

        [Fact]
        public void TheSeerTempleOnTheMapSwapsAMageRaisedToFiveStarsForAFiveStarHeroOfItsCamp()
        {
            Town.Enter();
            int mage = Town.AddHero(2);
            Town.AddHero(5);
            HeroTests.RiseAStar(mage);
            player walker = EnterTheFirstMap();
            int[] portal = (int[])walker.currLocal.Clone();
            Dictionary<int, int> kinds = Create.Instance.SQLhero.ToDictionary(h => h.Key, h => h.Value.tableID);
            Town.Grant("S_Seer", 200);
            int seer = Saver.GetRes("S_Seer");

            // The temple stands at the road's west end; on its tab of every camp, listing the
            // four- and five-star heroes, the player picks the mage.
            walker.AutoMove(0, 1);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UISeerTemple>().gameObject.activeInHierarchy, 3000));
            UISeerTemple temple = MVC.GetView<UISeerTemple>();
            // It opens on its tab of every camp, listing the heroes.
            PlayerLoop.RunFrames(5);
            Assert.True(temple.Tog[0].isOn);
            Assert.True(temple.ItemGrid.childCount > 0);
            int row = Create.Instance.SQLhero.Where(h => h.Value.star == 4 || h.Value.star == 5).Select(h => h.Key).ToList().IndexOf(mage);
            temple.ItemGrid.GetChild(row).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            temple.OnClickReplacement();
            temple.GetOk();

            Assert.Equal(new[] { mage }, kinds.Keys.Where(id => Create.Instance.SQLhero[id].tableID != kinds[id]));
            AboutHeroArgs after = DataTools.GetAboutHeroDes(Create.Instance.SQLhero[mage].tableID);
            Assert.Equal(5, after.m_star);
            Assert.Equal(2, after.m_camp);
            Assert.Equal(seer - 100, Saver.GetRes("S_Seer"));

            // With nothing gathered, the portal leads straight to the town.
            temple.OnClickSeerTemple();
            walker.AutoMove(portal[0], portal[1]);
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            PlayerLoop.RunFrames(60);
            Town.NoErrors();
        }

        [Fact]
        public void TheTaskLineLeadsThroughTheStoryPointsOfTheFiveMapsAndOnToTheBoughtMapA()
        {
            Town.Enter();
            // The player's three heroes, trained with soul stones in their detail screens, are the
            // ones picked for each map.
            foreach (int id in new[] { Town.AddHero(1), Town.AddHero(2), Town.AddHero(3) }) Town.Train(id, 25);
            for (int task = 1; task <= 20; task++)
            {
                TaskLineInfo row = StaticData.Instance.TaskLineInfo[task];
                Assert.Equal(row.describe, Town.View<TaskLine>().txt.text);
                if (task == 17)
                {
                    // Task 17 is on map a, which is locked until the player buys it in the store.
                    Town.View<TaskLine>().Btn1.onClick.Invoke();
                    Assert.Contains("请先解锁地图！", Town.Toasts());
                    Town.Grant("S_Diamond", StaticData.Instance.StoreInfo.Values.Single(good => good.Prop.EndsWith("|a")).price);
                    BuyInTheStore("a");
                }
                if (task == 4)
                {
                    // The second map, opened by the first one's last story, is set out for from the map screen.
                    UIMap screen = Town.Open<UIMap>(town => town.OnClickZhengZhan());
                    screen.Flag("2").onClick.Invoke();
                }
                else
                    Town.View<TaskLine>().Btn1.onClick.Invoke();
                player walker = SetOut(hero => int.Parse(hero.lv.text) >= 25);
                Assert.Equal(row.map, Saver.Checkpoint);
                int[] portal = (int[])walker.currLocal.Clone();

                // The task's story point opens its story as the player arrives; its last line leads
                // to the fight, and the closing line is told back on the map.
                string[] point = row.point.Split('|');
                walker.AutoMove(int.Parse(point[0]), int.Parse(point[1]));
                Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UIplot>().gameObject.activeInHierarchy, 3000));
                UIplot story = MVC.GetView<UIplot>();
                for (int line = 0; line < 2; line++)
                {
                    PlayerLoop.RunFrames(40);
                    story.isNext();
                }
                PlayerLoop.RunFrames(60);
                Assert.True(Town.FightWithAll());
                PlayerLoop.RunFrames(30);
                MVC.GetView<UICombatResults>().exit();
                Assert.True(PlayerLoop.RunUntil(() => story.gameObject.activeInHierarchy && StaticData.Instance.PlotInfo.Values.Any(line => line.Victory == 2 && line.Dialogue == story.showText.text), 600));
                story.isNext();
                PlayerLoop.RunFrames(60);

                // The task is done and paid once.
                int coins = Saver.GetRes("S_Coins");
                MVC.GetView<TaskLine>().Btn.onClick.Invoke();
                Assert.Equal(coins + int.Parse(row.award.Split('|')[0].Split('_')[1]), Saver.GetRes("S_Coins"));
                Assert.Equal(task, Create.Instance.SQLTaskLine[1].getNum);
                // Back at the portal, the spoils go home and the result window leads to the town.
                GameObject.FindGameObjectWithTag("Player").GetComponent<player>().AutoMove(portal[0], portal[1]);
                Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<getWindow>().gameObject.activeInHierarchy, 3000));
                MVC.GetView<getWindow>().clickSure();
                Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
                PlayerLoop.RunFrames(60);
                Town.NoErrors();
            }
            // Task 21 is on map b, not bought.
            Town.View<TaskLine>().Btn1.onClick.Invoke();
            Assert.Contains("请先解锁地图！", Town.Toasts());
            Town.NoErrors();
        }

        [Fact]
        public void TheMazeIsBoughtOnceInTheStoreForDiamondsAndItsFlagOpensTheHeroPick()
        {
            Town.Enter();
            Town.AddHero(1);
            StoreInfo maze = StaticData.Instance.StoreInfo.Values.Single(good => good.Prop == "0|5|maze");
            // With a diamond short it is refused, and nothing unlocks.
            Town.Spend("S_Diamond", Saver.GetRes("S_Diamond") - (maze.price - 1));
            Assert.Equal("钻石不足！", BuyInTheStore("maze"));
            Assert.Equal(maze.price - 1, Saver.GetRes("S_Diamond"));
            Assert.False(Create.Instance.SQLMap.ContainsKey("maze"));
            Town.Grant("S_Diamond", 1);
            Assert.Equal("成功解锁地图无尽迷宫!", BuyInTheStore("maze"));
            Assert.Equal(0, Saver.GetRes("S_Diamond"));
            // Its row now shows it bought.
            UIShop shop = Town.Open<UIShop>(town => town.OnClickStore());
            shop.showTab(1);
            PlayerLoop.RunFrames(5);
            UIShopItem row = shop.TabViewPoint.GetComponentsInChildren<UIShopItem>().Single(item => item.TxtTitle.text == maze.name);
            Assert.Equal("已购买", row.Finish.text);
            Assert.False(row.Btn.interactable);
            shop.OnclickBack();

            // Its flag on the map screen opens the hero pick, and the heroes set out into it.
            UIMap map = Town.Open<UIMap>(town => town.OnClickZhengZhan());
            map.Flag("maze").onClick.Invoke();
            player walker = SetOut();
            Assert.Equal("maze", Saver.Checkpoint);
            Assert.True(Town.WalkHome(walker));
            Town.NoErrors();
        }

        /// <summary>The player buys this map from the store's goods tab, confirming the price; the toast it answers.</summary>
        private static string BuyInTheStore(string map)
        {
            UIShop shop = Town.Open<UIShop>(town => town.OnClickStore());
            shop.showTab(1);
            PlayerLoop.RunFrames(5);
            string name = StaticData.Instance.StoreInfo.Values.Single(good => good.Prop.EndsWith("|" + map)).name;
            shop.TabViewPoint.GetComponentsInChildren<UIShopItem>().Single(item => item.TxtTitle.text == name).Btn.onClick.Invoke();
            Object.FindObjectsOfType<UIShopAlert>().Last().OnClickBuy();
            string toast = Town.Toasts().Last();
            PlayerLoop.RunFrames(5);
            shop.OnclickBack();
            PlayerLoop.RunFrames(5);
            return toast;
        }

        [Fact]
        public void TheFirstMapIsEnteredAgainAfterLeavingWithNothingAndItsMerchantsMarketOpens()
        {
            Town.Enter();
            Town.AddHero(1);
            for (int visit = 0; visit < 3; visit++)
            {
                player walker = EnterTheFirstMap();
                Assert.Equal(3, walker.monsters.Count);
                mapObj merchant = walker.mapObjs.FirstOrDefault(o => o.ee == eVehicleType.bussness);
                if (merchant != null && visit == 0)
                {
                    // Walking onto the travelling merchant opens its market.
                    Vector3 cell = merchant.transform.position;
                    walker.AutoMove(RpgMapHelper.GetGridX(cell), RpgMapHelper.GetGridY(cell));
                    Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UIBazaar>() != null && MVC.GetView<UIBazaar>().gameObject.activeInHierarchy, 3000));
                    Assert.NotEmpty(MVC.GetView<UIBazaar>().GetComponentsInChildren<BazaarItem>());
                    MVC.GetView<UIBazaar>().onClickHide();
                    PlayerLoop.RunFrames(10);
                }
                else
                {
                    walker.AutoMove(3, 1);
                    PlayerLoop.RunFrames(200);
                }
                // With nothing gathered, the portal leads straight back to the town.
                walker.AutoMove(1, 1);
                Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
                PlayerLoop.RunFrames(60);
            }
            Town.NoErrors();
        }

        [Fact]
        public void TheLastHeroOfAListLongerThanItsViewIsReachedByADragAndSetsOut()
        {
            Town.Enter();
            while (Create.Instance.SQLhero.Count <= 8) Town.AddHero(1);
            Town.Open<UIMap>(town => town.OnClickZhengZhan()).MapChoose("1");
            PlayerLoop.RunFrames(30);
            ScrollUtil list = MVC.GetView<UIMapHero>().scrollUtil;
            int last = list.items.Count - 1, firstHero = Create.Instance.SQLhero.Keys.First(), lastHero = Create.Instance.SQLhero.Keys.Last();
            // The view opens on its first rows; the player picks the first hero, then drags the list
            // up a row at a time until the last one shows, and picks it.
            Assert.True(list.ShowItems.ContainsKey(0) && !list.ShowItems.ContainsKey(last));
            list.ShowItems[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            UnityEngine.UI.ScrollRect view = list.GetComponent<UnityEngine.UI.ScrollRect>();
            for (int drag = 0; drag < last && !list.ShowItems.ContainsKey(last); drag++)
                view.OnDrag(new UnityEngine.EventSystems.PointerEventData(null) { delta = new Vector2(0, 100) });
            list.ShowItems[last].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            MVC.GetView<UIMapHero>().ToPlay();
            Assert.Equal(new[] { firstHero, lastHero }, Saver.LoadWitch("mapAllHero").Keys.OrderBy(id => id == lastHero));
            Assert.True(Town.WalkHome(Arrive()));
            Town.NoErrors();
        }

        [Fact]
        public void ALockedMapsDetailShowsItsMonstersAndStory()
        {
            UIMap map = Town.Open<UIMap>(town => town.OnClickZhengZhan());
            map.NoMapOpen("2");
            UIMapDetail detail = Object.FindObjectsOfType<UIMapDetail>().Last();
            mapDesArgs second = DataTools.getMapDes("2");
            Assert.Contains(second.mapDes, detail.mapDes.text);
            Assert.Equal(second.storyDes, detail.storyDes.text);
            map.OnClickBack();
            Town.NoErrors();
        }

        /// <summary>The player's heroes set out from the town's map screen to the first map.</summary>
        private static player EnterTheFirstMap()
        {
            UIMap map = Town.Open<UIMap>(town => town.OnClickZhengZhan());
            map.MapChoose("1");
            return SetOut();
        }

        /// <summary>In the hero pick that opened, the player picks the tab of every camp and each hero it lists (or those chosen), then sets out.</summary>
        private static player SetOut(System.Func<UIComItem, bool> chosen = null)
        {
            PlayerLoop.RunFrames(30);
            UIMapHero mapHero = MVC.GetView<UIMapHero>();
            mapHero.toglles[0].isOn = true;
            mapHero.LoadHero(0);
            PlayerLoop.RunFrames(30);
            foreach (UIComItem item in mapHero.scrollUtil.content.GetComponentsInChildren<UIComItem>(true).Where(item => chosen == null || chosen(item)).ToList())
                item.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            mapHero.ToPlay();
            return Arrive();
        }

        /// <summary>The map the heroes set out for loads; its player, on the portal.</summary>
        private static player Arrive()
        {
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 3000));
            PlayerLoop.RunFrames(100);
            return GameObject.FindGameObjectWithTag("Player").GetComponent<player>();
        }
    }
}
