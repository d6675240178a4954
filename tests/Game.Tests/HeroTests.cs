using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hero jobs, played in the started game.</summary>
    public class HeroTests
    {
        [Fact]
        public void TheHeroPageListsTheOwnedHeroesOfTheChosenCamp()
        {
            Town.Enter();
            Town.AddHero(1);
            Town.AddHero(2);
            UIHeroPage page = Town.Open<UIHeroPage>(town => town.OnClickHero());
            int camp1 = Create.Instance.SQLhero.Values.Count(h => h.camp == 1);
            ScrollUtil list = (ScrollUtil)typeof(UIHeroPage).GetField("scrollUtil", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(page);
            page.tabs[0].isOn = true;
            page.ShowHero(0);
            Assert.Equal(Create.Instance.SQLhero.Count, list.items.Count);
            page.tabs[1].isOn = true;
            page.ShowHero(1);
            Assert.Equal(camp1, list.items.Count);
            Town.NoErrors();
        }

        [Fact]
        public void TheAltarDismantlesThePickedHeroesForResourcesAndGear()
        {
            Town.Enter();
            int key = Town.AddHero(3);
            SQLHero hero = Create.Instance.SQLhero[key];
            Create.Instance.ModifySQL("Hero", new[] { "arms" }, new[] { "1" }, "ID", "=", hero.ID + "");
            int arms = Create.Instance.SQLequipment[1].num;
            int war1 = Saver.GetRes("S_War1");

            UIHeroDestroy altar = Town.Open<UIHeroDestroy>(town => town.OnClickHeroDestroy());
            Assert.NotNull(altar);
            int at = hero.ID;
            // The player taps the hero's cell in the altar's list.
            UIHeroDestroyCellData cell = altar.GetComponentsInChildren<UIHeroDestroyCellData>().First(c => ((cellDataArgs)c.DataObject).id == at);
            cell.Choose(cell.GetComponent<UnityEngine.UI.Button>(), (cellDataArgs)cell.DataObject);
            altar.OnClickDestroy();

            Assert.DoesNotContain(Create.Instance.SQLhero.Values, h => h.ID == hero.ID);
            Assert.Equal(arms + 1, Create.Instance.SQLequipment[1].num);
            // A 5-star hero gives war1 50 of row 5.
            Assert.Equal(war1 + 50, Saver.GetRes("S_War1"));
            Town.NoErrors();
        }
    
        [Fact]
        public void HeroSoulStonesRaiseTheLevelOfTheHeroShownInDetail()
        {
            Town.Enter();
            int id = Town.AddHero(1);
            HeroLv levels = Town.HeroDetail(id).GetComponentInChildren<HeroLv>(true);
            PlayerPrefs.SetInt("S_War1", 5);

            // A stone is 100 experience; level 2 is reached with more than 200.
            UnityEngine.UI.Button feed = levels.expStone[0].GetComponent<UnityEngine.UI.Button>();
            for (int stone = 0; stone < 2; stone++)
            {
                feed.onClick.Invoke();
                PlayerLoop.RunFrames(5);
            }
            Assert.Equal(1, Create.Instance.SQLhero[id].lv);
            Assert.Equal(200, Create.Instance.SQLhero[id].exp);
            feed.onClick.Invoke();
            PlayerLoop.RunFrames(5);
            Assert.Equal(2, Saver.GetRes("S_War1"));
            Assert.Equal(2, Create.Instance.SQLhero[id].lv);
            Town.NoErrors();
        }
    
        [Fact]
        public void PuttingOnAWeaponTakesItFromTheBagAndSwapsBackTheOneWorn()
        {
            Town.Enter();
            int id = Town.AddHero(2);
            HeroDesEq gear = Town.HeroDetail(id).GetComponentInChildren<HeroDesEq>(true);
            Create save = Create.Instance;
            save.ModifySQL("equipment", new[] { "num" }, new[] { "2" }, "ID", "=", "1");
            save.ModifySQL("equipment", new[] { "num" }, new[] { "1" }, "ID", "=", "2");

            gear.PutOnEq(1, 1);
            Assert.Equal(1, save.SQLhero[id].arms);
            Assert.Equal(1, save.SQLequipment[1].num);
            // The steel sword replaces the iron one, which goes back to the bag.
            gear.PutOnEq(1, 2);
            Assert.Equal(2, save.SQLhero[id].arms);
            Assert.Equal(0, save.SQLequipment[2].num);
            Assert.Equal(2, save.SQLequipment[1].num);
            Town.NoErrors();
        }

        [Fact]
        public void EnoughPiecesInTheWarehouseSummonTheirHero()
        {
            Town.Enter();
            UICangku warehouse = Town.Open<UICangku>(town => town.OnClickCangKu());
            Assert.True(warehouse.gameObject.activeInHierarchy);
            // Hero 3 has five stars: fifty of its pieces summon it.
            SQLBackPack_HeroesPiecesArgs pieces = Create.Instance.SQLSureHeroesPieces[2];
            Create.Instance.ModifySQL("SureHeroesPieces", new[] { "num" }, new[] { "60" }, "ID", "=", pieces.ID + "");
            int heroes = Create.Instance.SQLhero.Values.Count(h => h.tableID == 3);
            warehouse.OnClickItemHeroPie(pieces);
            PlayerLoop.RunFrames(5);
            Object.FindObjectsOfType<UIHeroPieParticulars>().Last().CallBtn.onClick.Invoke();
            Assert.Equal(heroes + 1, Create.Instance.SQLhero.Values.Count(h => h.tableID == 3));
            Assert.Equal(10, Create.Instance.SQLSureHeroesPieces[2].num);
            Town.NoErrors();
        }

        [Fact]
        public void AHeroAtItsRankLevelRanksUpForTheRowsCoinsAndStones()
        {
            Town.Enter();
            int id = Town.AddHero(1);
            Create.Instance.ModifySQL("Hero", new[] { "lv" }, new[] { "30" }, "ID", "=", id + "");
            HeroLv levels = Town.HeroDetail(id).GetComponentInChildren<HeroLv>(true);
            PlayerPrefs.SetInt("S_Coins", 10000);
            PlayerPrefs.SetInt("S_War2", 50);
            levels.OnClickAscendingOrder();
            Object.FindObjectsOfType<RiseOrder>().Last().OnClickOk();
            PlayerLoop.RunFrames(20);
            // Row 30! asks 6000 gold and 30 rank stones.
            Assert.Equal(1, Create.Instance.SQLhero[id].advance);
            Assert.Equal(4000, Saver.GetRes("S_Coins"));
            Assert.Equal(20, Saver.GetRes("S_War2"));
            Town.NoErrors();
        }
    }
}
