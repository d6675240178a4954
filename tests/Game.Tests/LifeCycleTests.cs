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

namespace Game.Tests
{
    public class CoroutineTests : EngineTest
    {
        [Fact]
        public void HitEffectsAreRemovedOldestFirstEveryTwoSeconds()
        {
            AllEffects effects = new GameObject("Effects").AddComponent<AllEffects>();
            PlayerLoop.RunFrames(1);
            effects.PlayHitAttack(1);
            effects.PlayHitAttack(2);
            Assert.Equal(2, effects.transform.childCount);
            Transform second = effects.transform.GetChild(1);

            PlayerLoop.RunUntil(() => effects.transform.childCount < 2, 200);
            Assert.True(Time.time >= 2f);
            Assert.Equal(1, effects.transform.childCount);
            Assert.Same(second, effects.transform.GetChild(0));
            UnityEngine.Object.Destroy(effects.gameObject);
            PlayerLoop.RunFrames(1);
        }
    }
}

namespace Game.Tests
{
    public class AwakeTests : EngineTest
    {
        [Fact]
        public void SoundTakesTheSavedVolumesWhenItWakes()
        {
            PlayerPrefs.SetFloat("effectvolume", 0.25f);
            Sound sound = new GameObject("Sound").AddComponent<Sound>();
            Assert.Equal(0.25f, sound.EffectSound);
            Assert.Equal(0.25f, sound.MoveSound);
            Assert.Equal(1f, sound.AmbintSound);
            Assert.Equal(4, sound.GetComponents<AudioSource>().Length);
            UnityEngine.Object.Destroy(sound.gameObject);
            PlayerLoop.RunFrames(1);
        }
    }
}
