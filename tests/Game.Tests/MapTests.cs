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
            PlayerPrefs.SetInt("S_Seer", 200);

            // The temple stands at the road's west end; on its tab of every camp the player picks
            // the first hero it lists.
            walker.AutoMove(0, 1);
            Assert.True(PlayerLoop.RunUntil(() => MVC.GetView<UISeerTemple>().gameObject.activeInHierarchy, 3000));
            UISeerTemple temple = MVC.GetView<UISeerTemple>();
            temple.Tog[0].isOn = true;
            temple.CampGroupSwitch(0);
            PlayerLoop.RunFrames(5);
            temple.ItemGrid.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            temple.OnClickReplacement();
            temple.GetOk();

            int swapped = kinds.Keys.Single(id => Create.Instance.SQLhero[id].tableID != kinds[id]);
            AboutHeroArgs before = DataTools.GetAboutHeroDes(kinds[swapped]), after = DataTools.GetAboutHeroDes(Create.Instance.SQLhero[swapped].tableID);
            Assert.Equal(before.m_star, after.m_star);
            Assert.Equal(before.m_camp, after.m_camp);
            Assert.Equal(before.m_star == 4 ? 180 : 100, Saver.GetRes("S_Seer"));

            // With nothing gathered, the portal leads straight to the town.
            temple.OnClickSeerTemple();
            walker.AutoMove(portal[0], portal[1]);
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000));
            PlayerLoop.RunFrames(60);
            Town.NoErrors();
        }

        /// <summary>The player's heroes set out from the town's map screen to the first map, laid out anew as after its exploration reward.</summary>
        private static player EnterTheFirstMap()
        {
            PlayerPrefs.SetString("ExpProgress_1", "ok");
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
