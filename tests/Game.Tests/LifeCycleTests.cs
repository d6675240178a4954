using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LifeCycleTests : EngineTest
    {
        [Fact]
        public void StartRunsOnFirstFrameAndItsSettingSurvivesARestart()
        {
            GameObject panel = new GameObject("Panel");
            panel.AddComponent<RectTransform>();
            GameobgSclse scaler = panel.AddComponent<GameobgSclse>();
            Assert.Equal(Vector3.one, panel.transform.localScale);

            PlayerLoop.RunFrames(1);
            // 1280 wide is 530 past 750: the 0.95 band, saved as level 2.
            Assert.Equal(new Vector3(0.95f, 0.95f), panel.transform.localScale);
            PlayerPrefs.Save();

            PlayerPrefs.SetInt("scale", 0);
            Environment(SaveDir);
            Assert.Equal(2, PlayerPrefs.GetInt("scale"));
            Object.Destroy(panel);
        }

        /// <summary>Another save folder, then back: PlayerPrefs reads the file anew, as a second start would.</summary>
        private static void Environment(string dir)
        {
            System.Environment.SetEnvironmentVariable(Application.DataPathVariable, dir + "-other");
            PlayerPrefs.GetInt("scale");
            System.Environment.SetEnvironmentVariable(Application.DataPathVariable, dir);
        }
    }
}
