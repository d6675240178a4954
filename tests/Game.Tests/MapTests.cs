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
            int food = PlayerPrefs.GetInt("S_Food");

            // The player starts at the portal; walking onto a granary gathers it.
            player walker = GameObject.FindGameObjectWithTag("Player").GetComponent<player>();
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
    }
}
