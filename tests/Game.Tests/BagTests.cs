/*
 * Each test starts the game in town, adds items to the save, opens the warehouse and acts on an
 * item through its details window, then checks the saved counts. Counts are read before the
 * action, so the checks compare changes and not totals. Any test that closes the warehouse ends
 * with Town.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The warehouse and its items, played in the started game.</summary>
    public class BagTests
    {
        [Fact]
        public void TheWarehouseComposesATreasureMapFromItsFourPieces()
        {
            Town.Enter();
            // Pieces 17 to 20 are one set. Each is granted once, so the zero check at the end
            // expects composing to use up every held piece.
            for (int piece = 17; piece <= 20; piece++) Town.Grant(StaticData.Instance.ResourcesInfo[piece].englishName, 1);
            int maps = Saver.GetRes("S_TreasurePic1");
            UICangku warehouse = Town.Open<UICangku>(town => town.OnClickCangKu());
            // The resources tab lists the pieces; the first one's details can compose the set.
            warehouse.toggles[1].isOn = true;
            warehouse.OnChanageTab();
            // The frames let the tab rebuild its item list before an item is tapped.
            PlayerLoop.RunFrames(10);
            warehouse.OnClickItemRes(17);
            UIResParticulars details = Object.FindObjectsOfType<UIResParticulars>().Last();
            // The compose button is enabled only once the details window has found all four
            // pieces.
            Assert.True(details.btn.interactable);
            details.btn.onClick.Invoke();
            PlayerLoop.RunFrames(5);
            Assert.Equal(maps + 1, Saver.GetRes("S_TreasurePic1"));
            for (int piece = 17; piece <= 20; piece++) Assert.Equal(0, Saver.GetRes(StaticData.Instance.ResourcesInfo[piece].englishName));
            warehouse.OnclickBack();
            Town.NoErrors();
        }

        [Fact]
        public void SellingOneOfAStackOfSwordsSellsOne()
        {
            Town.Enter();
            // This adds two of equipment 1, so lowering the count to one leaves one sword in the
            // stack.
            Saver.getKindAdd(8, 1, 2, false);
            int swords = Create.Instance.SQLequipment[1].num, coins = Saver.GetRes("S_Coins");
            UICangku warehouse = Town.Open<UICangku>(town => town.OnClickCangKu());
            warehouse.OnClickItemEq(1);
            UIEqParticulars details = Object.FindObjectsOfType<UIEqParticulars>().Last();
            // The count starts at the whole stack; the player lowers it to one and sells.
            while (details.Num.text != "1") details.Btn_Sub.onClick.Invoke();
            details.Btn_Sell.onClick.Invoke();
            Assert.Equal(swords - 1, Create.Instance.SQLequipment[1].num);
            // One sword sold adds one unit price. With a price of 50 and 300 coins, the save shows
            // 350.
            Assert.Equal(coins + StaticData.Instance.EquipmentInfo[1].price, Saver.GetRes("S_Coins"));
            warehouse.OnclickBack();
            Town.NoErrors();
        }
    }
}
