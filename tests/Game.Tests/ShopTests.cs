/*
 * Plays the shop screens of the started game through their own click handlers and checks the save
 * afterwards. It covers the bazaar's gold buy and its refusal, the blacksmith's forging, the
 * billing callbacks, the VIP shop's month card, the VIP pages and the store's diamond goods. Each
 * test reaches its screen through Town, which points the save back at the shared folder and clears
 * the logged errors. Resources are granted or spent through the game's reduce event, so a price is
 * exactly payable or just short. Amounts are read from Saver and the static tables before and
 * after each tap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The shops, played in the started game.</summary>
    public class ShopTests
    {
        [Fact]
        public void BuyingAtTheBazaarPaysTheGoldPriceForTheGoods()
        {
            UIBazaar bazaar = Town.Open<UIBazaar>(town => town.OnClickShiChang());
            // A slot the market drew with resources for gold, refreshed for diamonds until there is one.
            BazaarItem slot = null;
            BazaarInfo row = null;
            // At most ten draws are searched, so a market that never offers a matching slot stops
            // the loop with slot still null.
            for (int refresh = 0; slot == null && refresh < 10; refresh++)
            {
                // Only the "(Clone)" slots are kept, and their order is taken as the index i used
                // in the BazaarGrid, GetBuy and BazaarResId keys.
                BazaarItem[] slots = bazaar.GetComponentsInChildren<BazaarItem>(true).Where(s => s.name.EndsWith("(Clone)")).ToArray();
                for (int i = 0; i < slots.Length && slot == null; i++)
                {
                    BazaarInfo drawn = StaticData.Instance.BazaarInfo[PlayerPrefs.GetInt("BazaarGrid" + i)];
                    // A usable slot sells for gold (resType 2), has no diamond price, and its
                    // GetBuy value is not 3.
                    if (drawn.resType == 2 && drawn.resDiams == 0 && PlayerPrefs.GetInt("GetBuy" + i) != 3) { slot = slots[i]; row = drawn; }
                }
                // The 100 diamonds are granted first so the refresh can be paid, and five frames
                // let the market redraw its slots.
                if (slot == null) { Town.Grant("S_Diamond", 100); bazaar.OnClickRefresh(); PlayerLoop.RunFrames(5); }
            }
            // The slot's index is found again among the clones to read which resource it sells.
            int bought = PlayerPrefs.GetInt("BazaarResId" + bazaar.GetComponentsInChildren<BazaarItem>(true).Where(s => s.name.EndsWith("(Clone)")).ToList().IndexOf(slot));
            string goods = StaticData.Instance.ResourcesInfo[bought].englishName;
            // Granting exactly the price guarantees at least the price is held, whatever the
            // balance was.
            Town.Grant("S_Coins", row.resGolds);
            int coins = Saver.GetRes("S_Coins"), held = Saver.GetRes(goods);

            slot.btn_Buy.onClick.Invoke();
            // The buy button only opens a confirm window; the last one found is the window just
            // opened.
            Object.FindObjectsOfType<UIBazaarWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(coins - row.resGolds, Saver.GetRes("S_Coins"));
            Assert.Equal(held + row.resCount, Saver.GetRes(goods));
            Assert.Contains("获得物品！", Town.Toasts());

            // With less gold than the price, another buy is refused.
            Town.Spend("S_Coins", Saver.GetRes("S_Coins") - (row.resGolds - 1));
            slot.btn_Buy.onClick.Invoke();
            Object.FindObjectsOfType<UIBazaarWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(row.resGolds - 1, Saver.GetRes("S_Coins"));
            Assert.Equal(held + row.resCount, Saver.GetRes(goods));
            Assert.Contains("金币不足！", Town.Toasts());

            // A refresh paid in diamonds counts toward the seven-day "consume diamonds" task.
            Town.Grant("S_Diamond", 40);
            bazaar.OnClickRefresh();
            // The counters are read only after one refresh, so the second, measured refresh costs
            // 20 diamonds; the 40 granted cover both.
            int spent = Create.Instance.SQLSevenActivity[1].consumeDiamond, diamonds = Saver.GetRes("S_Diamond");
            bazaar.OnClickRefresh();
            Assert.Equal(diamonds - 20, Saver.GetRes("S_Diamond"));
            Assert.Equal(spent + 20, Create.Instance.SQLSevenActivity[1].consumeDiamond);
            bazaar.onClickHide();
            Town.NoErrors();
        }
    
        [Fact]
        public void TheBlacksmithForgesOneItemFromThreeOfTheTierBelow()
        {
            UIBlacksmith smith = Town.Open<UIBlacksmith>(town => town.OnClickTieJianPu());
            Create save = Create.Instance;
            Saver.getKindAdd(8, 1, 6, false);
            Town.Grant("S_Coins", 1000);
            int iron = save.SQLequipment[1].num, steel = save.SQLequipment[2].num, coins = Saver.GetRes("S_Coins");
            // The steel sword (2) is forged from three iron swords (1) at 500 gold each.
            smith.ItemChoose(2, smith.GetComponentInChildren<UIComItem>(true));
            // A typed count beyond what the iron swords pay for is refused.
            Town.Grant("S_Coins", 500 * (iron / 3 + 1));
            smith.input.text = (iron / 3 + 1).ToString();
            smith.Synthetic();
            PlayerLoop.RunFrames(5);
            Assert.Contains("装备不足!", Town.Toasts());
            Assert.Equal(iron, save.SQLequipment[1].num);
            // Nothing was taken, so the balance is the old one plus the grant.
            Assert.Equal(coins + 500 * (iron / 3 + 1), Saver.GetRes("S_Coins"));
            coins = Saver.GetRes("S_Coins");
            // The player steps the count to two.
            for (int tap = 0; tap < 10 && smith.input.text != "2"; tap++)
                if (int.Parse(smith.input.text) < 2) smith.SyntheticAdd(); else smith.SyntheticSubtract();
            smith.Synthetic();
            PlayerLoop.RunFrames(5);
            Assert.Equal(steel + 2, save.SQLequipment[2].num);
            // Two steel swords use 3 × 2 = 6 iron swords and 2 × 500 = 1000 gold.
            Assert.Equal(iron - 6, save.SQLequipment[1].num);
            Assert.Equal(coins - 1000, Saver.GetRes("S_Coins"));
            Town.NoErrors();
        }

        [Fact]
        public void APurchaseIsRefusedUnpaidAndOnlyADeliveredPaymentGrantsTheGoods()
        {
            Town.Enter();
            LorrofenUtil billing = Object.FindObjectsOfType<LorrofenUtil>().First();
            bool? paid = null;
            int diamonds = Saver.GetRes("S_Diamond");
            // In this host the callback has already run with false when Pay returns, and no
            // diamonds are added.
            billing.Pay(1, 1, ok => paid = ok);
            Assert.False(paid);
            Assert.Equal(diamonds, Saver.GetRes("S_Diamond"));

            // The store's answer for the hero-soul pack, as a payment would bring it.
            int souls = Saver.GetRes("S_War3");
            // The answer string is passed as the store would deliver it, and its pack adds 50
            // S_War3.
            billing.PayResult("14");
            Assert.Equal(souls + 50, Saver.GetRes("S_War3"));
            Town.NoErrors();
        }

        [Fact]
        public void TheVipShopOpensFromTheTownAndRefusesAMonthCardUnpaid()
        {
            Town.View<UILeader>().OnClickShopVip();
            PlayerLoop.RunFrames(5);
            UIShopVIP shop = MVC.GetView<UIShopVIP>();
            Assert.True(shop.gameObject.activeInHierarchy);
            // The first card of its list is the month card.
            UIShopYueKa card = shop.GroupItem.GetComponentsInChildren<UIShopYueKa>(true).First();
            int diamonds = Saver.GetRes("S_Diamond");
            card.BuyBtn.onClick.Invoke();
            // Confirming in the shop's alert starts the purchase, which this host leaves unpaid.
            Object.FindObjectsOfType<UIShopAlert>().Last().OnClickBuy();
            PlayerLoop.RunFrames(5);
            Assert.NotEqual(3, PlayerPrefs.GetInt("MonthCard"));
            Assert.Equal(diamonds, Saver.GetRes("S_Diamond"));

            // A payment delivered for it grants the card, and the list is drawn again once.
            Object.FindObjectsOfType<LorrofenUtil>().First().PayResult(string.Empty);
            PlayerLoop.RunFrames(10);
            Assert.Equal(3, PlayerPrefs.GetInt("MonthCard"));
            Assert.True(Saver.GetRes("S_Diamond") > diamonds);
            // A rebuilt list holds one card per MonthCardInfo row, not a second copy of each.
            Assert.Equal(StaticData.Instance.MonthCardInfo.Count, shop.GroupItem.GetComponentsInChildren<UIShopYueKa>(true).Length);
            Town.NoErrors();
            // The same town button closes the shop when it is open.
            Town.View<UILeader>().OnClickShopVip();
            Assert.False(shop.gameObject.activeInHierarchy);
            Town.NoErrors();
        }

        [Fact]
        public void EveryVipLevelsPageOpensFromTheTopBar()
        {
            Town.View<UIAllTopBar>().OnClickVip();
            UIVIP vip = Object.FindObjectsOfType<UIVIP>().Last();
            PlayerLoop.RunFrames(2);
            // Fourteen PageDown calls step through the pages, checking each title as it goes, and
            // the last title must be the thirteenth level's.
            for (int page = 0; page < 14; page++)
            {
                vip.PageDown();
                Assert.StartsWith("VIP", vip.VIPExpLainTitle.text);
            }
            Assert.Equal("VIP13特权说明", vip.VIPExpLainTitle.text);
            Town.NoErrors();
        }

        [Fact]
        public void AStoreGoodIsBoughtForDiamondsAndRefusedWithout()
        {
            UIShop shop = Town.Open<UIShop>(town => town.OnClickStore());
            // It opens on its diamond packs.
            Assert.Equal(StaticData.Instance.MonthCardInfo.Values.Count(row => row.id > 4), shop.TabViewPoint.GetComponentsInChildren<UIShopItem>(true).Length);
            // The goods for diamonds are on the second tab.
            shop.toggles[1].isOn = true;
            // Setting the toggle alone is not relied on; ShowTab draws the second tab's goods.
            shop.ShowTab(1);
            PlayerLoop.RunFrames(5);
            // The wishing coins: ten for fifty diamonds.
            UIShopItem good = shop.TabViewPoint.GetComponentsInChildren<UIShopItem>(true).ElementAt(1);
            Town.Grant("S_Diamond", 50);
            int diamonds = Saver.GetRes("S_Diamond"), wishes = Saver.GetRes("S_Wishing");
            good.Btn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Object.FindObjectsOfType<UIShopAlert>().Last().OnClickBuy();
            Assert.Equal(diamonds - 50, Saver.GetRes("S_Diamond"));
            Assert.True(Saver.GetRes("S_Wishing") > wishes);
            // Spending all but 49 leaves one diamond short of the 50 price, so the second buy must
            // change nothing.
            Town.Spend("S_Diamond", Saver.GetRes("S_Diamond") - 49);
            wishes = Saver.GetRes("S_Wishing");
            good.Btn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Object.FindObjectsOfType<UIShopAlert>().Last().OnClickBuy();
            Assert.Equal(49, Saver.GetRes("S_Diamond"));
            Assert.Equal(wishes, Saver.GetRes("S_Wishing"));
            // Leaving through the back button is part of the test, since NoErrors follows it.
            shop.OnclickBack();
            Town.NoErrors();
        }
    }
}
