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
            page.OnclickBack();
            Town.NoErrors();
        }

        [Fact]
        public void TheAltarDismantlesThePickedHeroesForResourcesAndGear()
        {
            Town.Enter();
            int key = Town.AddHero(3);
            SQLHero hero = Create.Instance.SQLhero[key];
            // The hero wears an iron sword, put on in its detail screen.
            Saver.getKindAdd(8, 1, 1, false);
            GameObject detail = Town.HeroDetail(key);
            detail.GetComponentInChildren<HeroDesEq>(true).PutOnEq(1, 1);
            detail.GetComponent<UIHeroDes>().OnClickHide();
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
            GameObject detail = Town.HeroDetail(id);
            HeroLv levels = detail.GetComponentInChildren<HeroLv>(true);
            Town.Grant("S_War1", 3);
            int stones = Saver.GetRes("S_War1");

            // One stone a tap; a stone is 100 experience, and level 2 is reached with more than 200.
            while (levels.useExpNum[0] != 1) levels.OnClickUseNum(0);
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
            Assert.Equal(stones - 3, Saver.GetRes("S_War1"));
            Assert.Equal(2, Create.Instance.SQLhero[id].lv);
            detail.GetComponent<UIHeroDes>().OnClickHide();
            Town.NoErrors();
        }

        [Fact]
        public void PuttingOnAWeaponTakesItFromTheBagAndSwapsBackTheOneWorn()
        {
            Town.Enter();
            int id = Town.AddHero(2);
            GameObject detail = Town.HeroDetail(id);
            HeroDesEq gear = detail.GetComponentInChildren<HeroDesEq>(true);
            Create save = Create.Instance;
            Saver.getKindAdd(8, 1, 1, false);
            Saver.getKindAdd(8, 2, 1, false);
            int iron = save.SQLequipment[1].num, steel = save.SQLequipment[2].num;

            gear.PutOnEq(1, 1);
            Assert.Equal(1, save.SQLhero[id].arms);
            Assert.Equal(iron - 1, save.SQLequipment[1].num);
            // The steel sword replaces the iron one, which goes back to the bag.
            gear.PutOnEq(1, 2);
            Assert.Equal(2, save.SQLhero[id].arms);
            Assert.Equal(steel - 1, save.SQLequipment[2].num);
            Assert.Equal(iron, save.SQLequipment[1].num);
            detail.GetComponent<UIHeroDes>().OnClickHide();
            Town.NoErrors();
        }

        [Fact]
        public void PiecesInTheWarehouseSummonTheirHeroWhoThenShowsInColourInTheCodex()
        {
            Town.Enter();
            // The codex's camp of heroes 3 and 6 shows hero 6, never owned, in grey.
            Assert.True(CodexOfCampThree()[1]);
            UICangku warehouse = Town.Open<UICangku>(town => town.OnClickCangKu());
            Assert.True(warehouse.gameObject.activeInHierarchy);
            // A hero's own pieces summon that hero: twenty, thirty or fifty of them for three, four or five stars.
            for (int hero = 3; hero <= 6; hero++)
            {
                int cost = new[] { 20, 30, 50 }[DataTools.GetAboutHeroDes(hero).m_star - 3];
                Saver.getKindAdd(10, hero, cost, false);
                SQLBackPack_HeroesPiecesArgs pieces = Create.Instance.SQLSureHeroesPieces[hero - 1];
                int held = pieces.num;
                int heroes = Create.Instance.SQLhero.Values.Count(h => h.tableID == hero);
                warehouse.OnClickItemHeroPie(pieces);
                PlayerLoop.RunFrames(5);
                Object.FindObjectsOfType<UIHeroPieParticulars>().Last().CallBtn.onClick.Invoke();
                Assert.Equal(heroes + 1, Create.Instance.SQLhero.Values.Count(h => h.tableID == hero));
                Assert.Equal(held - cost, Create.Instance.SQLSureHeroesPieces[hero - 1].num);
            }

            // Random pieces of three and four stars summon heroes of that star, one for each twenty
            // or thirty pieces.
            for (int kind = 0; kind < 2; kind++)
            {
                Saver.getKindAdd(9, kind + 1, 20 + 10 * kind, false);
                int drawn = Create.Instance.SQLhero.Values.Count(h => h.star == kind + 3), random = Create.Instance.SQLHeroesPieces[kind].num;
                warehouse.OnClickItemHeroPie(Create.Instance.SQLHeroesPieces[kind]);
                PlayerLoop.RunFrames(5);
                Object.FindObjectsOfType<UIHeroPieParticulars>().Last().CallBtn.onClick.Invoke();
                Assert.Equal(drawn + random / (20 + 10 * kind), Create.Instance.SQLhero.Values.Count(h => h.star == kind + 3));
                Assert.Equal(random % (20 + 10 * kind), Create.Instance.SQLHeroesPieces[kind].num);
            }
            warehouse.OnclickBack();

            // Both now show in colour.
            Assert.Equal(new[] { false, false }, CodexOfCampThree());
            Town.NoErrors();
        }

        /// <summary>Whether each hero of camp 3 shows grey in the codex, opened from the hero page.</summary>
        private static bool[] CodexOfCampThree()
        {
            UIHeroPage page = Town.Open<UIHeroPage>(town => town.OnClickHero());
            page.OnClickHeroMap();
            UIHeroMap codex = Object.FindObjectsOfType<UIHeroMap>().Last();
            PlayerLoop.RunFrames(1);
            codex.tabs[2].isOn = true;
            codex.ShowHeroMap(3);
            PlayerLoop.RunFrames(2);
            bool[] grey = codex.scroll.items.Cast<UIComItemArgs>().Select(item => item.iconDisabled).ToArray();
            page.OnclickBack();
            return grey;
        }

        [Fact]
        public void AHeroRaisedToItsRankLevelRanksUpForTheRowsCoinsAndStones()
        {
            Town.Enter();
            int id = Town.AddHero(1);
            // Fed soul stones, the hero stops at its rank level 30.
            Town.Train(id, 30);
            Assert.Equal(30, Create.Instance.SQLhero[id].lv);
            GameObject detail = Town.HeroDetail(id);
            HeroLv levels = detail.GetComponentInChildren<HeroLv>(true);
            Town.Grant("S_Coins", 6000);
            Town.Grant("S_War2", 30);
            int coins = Saver.GetRes("S_Coins"), stones = Saver.GetRes("S_War2");
            levels.OnClickAscendingOrder();
            Object.FindObjectsOfType<RiseOrder>().Last().OnClickOk();
            PlayerLoop.RunFrames(20);
            // Row 30! asks 6000 gold and 30 rank stones.
            Assert.Equal(1, Create.Instance.SQLhero[id].advance);
            Assert.Equal(coins - 6000, Saver.GetRes("S_Coins"));
            Assert.Equal(stones - 30, Saver.GetRes("S_War2"));
            detail.GetComponent<UIHeroDes>().OnClickHide();
            Town.NoErrors();
        }

        [Fact]
        public void AFourStarHeroRisesAStarFeedingAnotherOfItsCampAndStars()
        {
            Town.Enter();
            int id = Town.AddHero(2);
            int fed = Town.AddHero(5);
            RiseAStar(id);
            Assert.Equal(5, Create.Instance.SQLhero[id].star);
            Assert.False(Create.Instance.SQLhero.ContainsKey(fed));
            Town.NoErrors();
        }

        /// <summary>A four-star hero of camp 2 rises a star in its detail screen, fed the last other four-star hero of its camp listed.</summary>
        public static void RiseAStar(int id)
        {
            GameObject detail = Town.HeroDetail(id);
            HeroRisingStars stars = detail.GetComponentInChildren<HeroRisingStars>(true);
            stars.Init(DataTools.GetAboutHeroDes(2), 1, id);
            Assert.True(stars.updStarPanle.activeSelf);
            // The slot asks for one four-star hero of camp 2; the player picks the other one.
            stars.ress.GetComponentsInChildren<UIComItem>(true).Last().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            UIBackPageEq picker = Object.FindObjectsOfType<UIBackPageEq>().Last();
            picker.content.GetComponentsInChildren<UIComItem>(true).Select(item => item.GetComponent<UnityEngine.UI.Button>()).Last().onClick.Invoke();
            stars.OnclickUpdStar();
            Object.FindObjectsOfType<UIRisingStarsAlert>().Last().btn_ok.onClick.Invoke();
            // The screen shows the risen hero half a second on.
            PlayerLoop.RunFrames(60);
            detail.GetComponent<UIHeroDes>().OnClickHide();
        }
        [Fact]
        public void AFullBeginnersSuitRaisesTheHerosAttackByItsBonus()
        {
            Town.Enter();
            int id = Town.AddHero(1);
            int bare = Util.GetHeroAttack(id);
            // The iron sword, cloth armour, leather boots and copper ring of the beginner's suit.
            int[] suit = { 1, 4, 5, 6 };
            GameObject detail = Town.HeroDetail(id);
            HeroDesEq gear = detail.GetComponentInChildren<HeroDesEq>(true);
            foreach (int piece in suit)
            {
                Saver.getKindAdd(8, piece, 1, false);
                gear.PutOnEq(StaticData.Instance.EquipmentInfo[piece].type, piece);
            }
            int worn = bare + suit.Sum(piece => StaticData.Instance.EquipmentInfo[piece].attack);
            // Two, three and four pieces add 0, 5 and 10 percent of attack.
            Assert.Equal(worn * 115 / 100, Util.GetHeroAttack(id));
            detail.GetComponent<UIHeroDes>().OnClickHide();
            Town.NoErrors();
        }

        [Fact]
        public void TheHeroBackpackListsTheDatabasesHeroesAndOpensOnesDetail()
        {
            Town.Enter();
            Town.AddHero(2);
            // The backpack module opens on its host's call.
            Fenvevex.Game.BaseGame<Fenvevex.Game.View.Hero.HeroBackPack>.Instance.SendMsg(Fenvevex.Game.MsgKey.HeroMsgKey.HERO_OPEN_BACKPACK);
            PlayerLoop.RunFrames(30);
            Fenvevex.Game.UI.Hero.UIHeroBackPack backpack = Object.FindObjectsOfType<Fenvevex.Game.UI.Hero.UIHeroBackPack>().Last();
            Fenvevex.Game.UI.Item.UIItem[] rows = backpack.GetComponentsInChildren<Fenvevex.Game.UI.Item.UIItem>(true);
            Assert.Equal(Create.Instance.SQLhero.Count, rows.Length);
            Assert.StartsWith(Create.Instance.SQLhero.Count + "/", backpack.packNum.text);
            // A row opens that hero's detail.
            rows[0].OnClick();
            PlayerLoop.RunFrames(20);
            UIHeroDes detail = MVC.GetView<UIHeroDes>();
            Assert.True(detail.gameObject.activeInHierarchy);
            detail.OnClickHide();
            backpack.BackClick();
            PlayerLoop.RunFrames(5);
            Assert.True(Town.View<UILeader>().gameObject.activeInHierarchy);
            Town.NoErrors();
        }
    }
}
