using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class ScreenTests : EngineTest
    {
        [Fact]
        public void SideMenuFoldsAndUnfoldsWhenItsButtonIsClicked()
        {
            UISetTab menu = new GameObject("SetTab").AddComponent<UISetTab>();
            PlayerLoop.RunFrames(5);
            Assert.False(menu.BtnSet.gameObject.activeSelf);
            Assert.False(menu.bg.enabled);

            menu.BtnUpOrDown.OnPointerClick(new PointerEventData(EventSystem.current));
            PlayerLoop.RunFrames(5);
            Assert.True(menu.BtnSet.gameObject.activeSelf);
            Assert.True(menu.FuLi.gameObject.activeSelf);
            Assert.True(menu.bg.enabled);
            Assert.Equal("main_btn_up_1", menu.BtnUpOrDown.GetComponent<UnityEngine.UI.Image>().sprite.name);

            menu.BtnUpOrDown.interactable = false;
            menu.BtnUpOrDown.OnPointerClick(new PointerEventData(EventSystem.current));
            PlayerLoop.RunFrames(5);
            Assert.True(menu.BtnSet.gameObject.activeSelf);
            Object.Destroy(menu.gameObject);
            PlayerLoop.RunFrames(1);
        }
    }
}
