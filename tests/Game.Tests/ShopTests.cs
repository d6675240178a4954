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
    }
}
