/*
 * Checks settings and help screens in the started game. The music test sets the slider to 0.4 and
 * calls OnChangeSound. It checks that bgvolume in PlayerPrefs and the percent label follow. The
 * help test reads the achievement screen's help text with its line break. The rating test opens
 * the evaluate prompt from the settings and checks that going to the store hides its dialog.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TheMusicSliderSetsAndKeepsTheVolume()
        {
            // The map's top bar opens the settings this way.
            Town.Enter();
            // The settings panel is made straight from its prefab key, and two frames let it set
            // up before the slider is touched.
            UISet settings = PrefabsKey.Load(PrefabsKey.UISet).GetComponent<UISet>();
            PlayerLoop.RunFrames(2);
            settings.soundChange.GetComponent<UnityEngine.UI.Slider>().value = 0.4f;
            settings.OnChangeSound();
            // The float is compared to three decimals; 0.4 × 100 gives the "40%" label.
            Assert.Equal(0.4f, PlayerPrefs.GetFloat("bgvolume"), 3);
            Assert.Equal("40%", settings.soundVolume.GetComponent<UnityEngine.UI.Text>().text);
            Town.NoErrors();
        }

        [Fact]
        public void AScreensHelpShowsItsTextWithLineBreaks()
        {
            UIChengjiu achievements = Town.Open<UIChengjiu>(town => town.OnClickChengJiu());
            achievements.OnClickHelpInfo();
            UIHelp help = MVC.GetView<UIHelp>();
            // The expected text holds a real newline, not the two characters of an escape.
            Assert.Equal("这里是第18个界面的说明。\n按提示操作即可。", help.txt_Info.text);
            Town.NoErrors();
        }

        [Fact]
        public void RatingTheGameFromTheSettingsGoesToTheStoreAndClosesThePrompt()
        {
            Town.Enter();
            UISet settings = PrefabsKey.Load(PrefabsKey.UISet).GetComponent<UISet>();
            PlayerLoop.RunFrames(2);
            settings.OnClickEvaluate();
            // The first prompt found is used, and its parent dialog is what the go-to button must
            // hide.
            UIEvaluateAlert prompt = Object.FindObjectsOfType<UIEvaluateAlert>()[0];
            UIAlertDialog dialog = prompt.GetComponentInParent<UIAlertDialog>();
            Assert.True(dialog.gameObject.activeInHierarchy);
            prompt.OnClickGoTo();
            PlayerLoop.RunFrames(30);
            Assert.False(dialog.gameObject.activeInHierarchy);
            Town.NoErrors();
        }
    }
}
