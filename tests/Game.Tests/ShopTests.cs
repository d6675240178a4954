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
            // Slot 0 holds row 1: 1000 food for 500 gold.
            PlayerPrefs.SetInt("BazaarGrid0", 1);
            PlayerPrefs.SetInt("BazaarResId0", 3);
            BazaarItem slot = bazaar.GetComponentsInChildren<BazaarItem>(true).First();
            slot.btn_Buy.onClick.RemoveAllListeners();
            slot.Init(0);
            PlayerPrefs.SetInt("S_Coins", 800);
            int food = Saver.GetRes("S_Food");

            slot.btn_Buy.onClick.Invoke();
            UIBazaarWidow window = Object.FindObjectsOfType<UIBazaarWidow>().Last();
            window.Btn.onClick.Invoke();
            Assert.Equal(300, Saver.GetRes("S_Coins"));
            Assert.Equal(food + 1000, Saver.GetRes("S_Food"));

            // 300 gold is too little for another.
            slot.btn_Buy.onClick.Invoke();
            Object.FindObjectsOfType<UIBazaarWidow>().Last().Btn.onClick.Invoke();
            Assert.Equal(300, Saver.GetRes("S_Coins"));
            Town.NoErrors();
        }
    
        [Fact]
        public void TheBlacksmithForgesOneItemFromThreeOfTheTierBelow()
        {
            UIBlacksmith smith = Town.Open<UIBlacksmith>(town => town.OnClickTieJianPu());
            Create save = Create.Instance;
            save.ModifySQL("equipment", new[] { "num" }, new[] { "7" }, "ID", "=", "1");
            int swords = save.SQLequipment[2].num;
            PlayerPrefs.SetInt("S_Coins", 5000);
            // The steel sword (2) is forged from iron swords (1) at 500 gold each.
            smith.ItemChoose(2, smith.GetComponentInChildren<UIComItem>(true));
            Assert.Equal("2", smith.input.text);
            smith.Synthetic();
            PlayerLoop.RunFrames(5);
            Assert.Equal(swords + 2, save.SQLequipment[2].num);
            Assert.Equal(1, save.SQLequipment[1].num);
            Assert.Equal(4000, Saver.GetRes("S_Coins"));
            Town.NoErrors();
        }
    
        [Fact]
        public void APurchaseIsRefusedUnpaidAndOnlyADeliveredPaymentGrantsTheGoods()
        {
            Town.Enter();
            LorrofenUtil billing = Object.FindObjectsOfType<LorrofenUtil>().First();
            bool? paid = null;
            int diamonds = Saver.GetRes("S_Diamond");
            billing.Pay(1, 1, ok => paid = ok);
            Assert.False(paid);
            Assert.Equal(diamonds, Saver.GetRes("S_Diamond"));

            // The store's answer for the hero-soul pack, as a payment would bring it.
            int souls = Saver.GetRes("S_War3");
            billing.PayResult("14");
            Assert.Equal(souls + 50, Saver.GetRes("S_War3"));
            Town.NoErrors();
        }
    }
}
