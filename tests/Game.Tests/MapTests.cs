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
        public void TheSeerTempleOnTheMapSwapsAHeroForAnotherOfItsStarsAndCamp()
        {
            Town.Enter();
            Town.AddHero(2);
            player walker = EnterTheFirstMap();
            int[] portal = (int[])walker.currLocal.Clone();
            Dictionary<int, int> kinds = Create.Instance.SQLhero.ToDictionary(h => h.Key, h => h.Value.tableID);
            Town.Grant("S_Seer", 200);
            int seer = Saver.GetRes("S_Seer");

            // The temple stands at the road's west end; on its tab of every camp the player picks
            // the first hero it lists.
            walker.AutoMove(0, 1);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UISeerTemple>().gameObject.activeInHierarchy, 3000));
            UISeerTemple temple = MVC.GetView<UISeerTemple>();
            // It opens on its tab of every camp, listing the heroes.
            PlayerLoop.RunFrames(5);
            Assert.True(temple.Tog[0].isOn);
            Assert.True(temple.ItemGrid.childCount > 0);
            temple.ItemGrid.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            temple.OnClickReplacement();
            temple.GetOk();

            int swapped = kinds.Keys.Single(id => Create.Instance.SQLhero[id].tableID != kinds[id]);
            AboutHeroArgs before = DataTools.GetAboutHeroDes(kinds[swapped]), after = DataTools.GetAboutHeroDes(Create.Instance.SQLhero[swapped].tableID);
            Assert.Equal(before.m_star, after.m_star);
            Assert.Equal(before.m_camp, after.m_camp);
            Assert.Equal(seer - (before.m_star == 4 ? 20 : 100), Saver.GetRes("S_Seer"));

            // With nothing gathered, the portal leads straight to the town.
            temple.OnClickSeerTemple();
            walker.AutoMove(portal[0], portal[1]);
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            PlayerLoop.RunFrames(60);
            Town.NoErrors();
        }

        [Fact]
        public void TheStoryPointsFightOnTheFirstMapIsWonAndItsTaskIsClaimed()
        {
            Town.Enter();
            Town.AddHero(3);
            player walker = EnterTheFirstMap();
            // The story point stands in the road's east alcove; its story opens as the player arrives.
            walker.AutoMove(11, 2);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UIplot>().gameObject.activeInHierarchy, 3000));
            UIplot story = MVC.GetView<UIplot>();
            for (int line = 0; line < 2; line++)
            {
                PlayerLoop.RunFrames(40);
                story.isNext();
            }
            // The story's last line leads to the line-up against the story's monsters.
            PlayerLoop.RunFrames(60);
            Assert.True(Town.FightWithAll());
            PlayerLoop.RunFrames(30);
            MVC.GetView<UICombatResults>().exit();
            // Back on the map, the story's closing line is told.
            string closing = StaticData.Instance.PlotInfo.Values.Single(line => line.Victory == 2).Dialogue;
            Assert.True(PlayerLoop.RunUntil(() => story.gameObject.activeInHierarchy && story.showText.text == closing, 600));
            story.isNext();
            PlayerLoop.RunFrames(60);

            // The task line's first task, this story, is done and paid.
            Assert.Equal(1, Create.Instance.SQLTaskLine[1].oneMowu);
            int coins = Saver.GetRes("S_Coins");
            MVC.GetView<TaskLine>().Btn.onClick.Invoke();
            Assert.Equal(coins + 5000, Saver.GetRes("S_Coins"));
            Assert.Equal(1, Create.Instance.SQLTaskLine[1].getNum);
            // Back at the portal, the fight's spoils go home and the result window leads to the town.
            GameObject.FindGameObjectWithTag("Player").GetComponent<player>().AutoMove(1, 1);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<getWindow>().gameObject.activeInHierarchy, 3000));
            MVC.GetView<getWindow>().clickSure();
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            PlayerLoop.RunFrames(60);
            Town.NoErrors();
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
            PlayerLoop.RunFrames(30);
            // The player picks the tab of every camp and each hero it lists, then sets out.
            UIMapHero mapHero = MVC.GetView<UIMapHero>();
            mapHero.toglles[0].isOn = true;
            mapHero.LoadHero(0);
            PlayerLoop.RunFrames(30);
            foreach (UIComItem item in mapHero.scrollUtil.content.GetComponentsInChildren<UIComItem>(true).ToList())
                item.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            mapHero.ToPlay();
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 3000));
            PlayerLoop.RunFrames(100);
            return GameObject.FindGameObjectWithTag("Player").GetComponent<player>();
        }
    }
}
