using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>
    /// The game started once, as the host starts it, for the tests that play it. Its save stays in
    /// one folder; each test enters it again, since other tests point the save elsewhere.
    /// </summary>
    public static class Town
    {
        private static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-town-" + Guid.NewGuid().ToString("N"));
        public static readonly bool Reached;
        public static readonly List<string> StartErrors;
        public static readonly int StartCoins;
        /// <summary>The new player's story: the first line of each page as shown, then whether the town and the guide's first step opened after it.</summary>
        public static readonly List<string> StoryPages = new List<string>();
        public static readonly bool LeaderOpenedAfterStory;
        public static readonly int GuideStepAfterStory;

        static Town()
        {
            Enter();
            // The host's start.
            Program.Scene0();
            Reached = PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000);
            // The town's panels load over the next frames, as the host lets them.
            PlayerLoop.RunFrames(60);
            StartErrors = UnityEngine.Debug.Errors.ToList();
            StartCoins = PlayerPrefs.GetInt("S_Coins");

            // The new player reads the three pages of the story, then skips the guide that follows.
            OpeningAnimation story = UnityEngine.Object.FindObjectOfType<OpeningAnimation>();
            for (int page = 0; story != null && page < 3; page++)
            {
                PlayerLoop.RunFrames(2);
                StoryPages.Add(story.txt_info[0].text);
                story.OnCilckNext();
            }
            PlayerLoop.RunFrames(5);
            LeaderOpenedAfterStory = MVC.GetView<UILeader>().gameObject.activeInHierarchy;
            GuideStepAfterStory = PlayerPrefs.GetString("BeginnerGuide") == "true" ? PlayerPrefs.GetInt("GuideId") : 0;
            UnityEngine.Object.FindObjectsOfType<BeginnerGuide>().ToList().ForEach(guide => guide.Close());
            // A frame writes the save, as tests that read another save folder read files.
            PlayerLoop.RunFrames(1);
            StartErrors.AddRange(UnityEngine.Debug.Errors.Skip(StartErrors.Count));
        }

        /// <summary>Back to the town's save, with no errors logged yet.</summary>
        public static void Enter()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, SaveDir);
            UnityEngine.Debug.Errors.Clear();
        }

        /// <summary>A hero of the static table joins the save, as the tavern's draw adds one; its ID.</summary>
        public static int AddHero(int tableID)
        {
            AboutHeroArgs about = DataTools.GetAboutHeroDes(tableID);
            string[] stats = { tableID + "", about.m_star + "", about.m_heroProperty[0] + "", about.m_heroProperty[1] + "", about.m_heroProperty[2] + "", about.m_heroProperty[3] + "" };
            Create.Instance.InsertIntoSQL2("Hero", new[] { "tableID", "star", "hp", "attract", "def", "speed" }, new Dictionary<int, string[]> { { 0, stats } }, new[] { about });
            return Create.Instance.SQLhero.Keys.Max();
        }

        public static T View<T>() where T : View
        {
            Enter();
            return MVC.GetView<T>();
        }

        /// <summary>Nothing was logged as an error since the test entered.</summary>
        public static void NoErrors()
        {
            Xunit.Assert.True(UnityEngine.Debug.Errors.Count == 0, string.Join("\n", UnityEngine.Debug.Errors));
        }

        /// <summary>Clicks the item window's button with this label, as the player does.</summary>
        public static void ClickWindow(string label)
        {
            showWindows window = MVC.GetView<showWindows>();
            UnityEngine.UI.Button button = window.GetComponentsInChildren<UnityEngine.UI.Button>(true)
                .Last(b => b.GetComponentsInChildren<UnityEngine.UI.Text>(true).Any(t => t.text == label));
            button.onClick.Invoke();
        }

        /// <summary>The detail screen of a hero, opened as the hero page opens it.</summary>
        public static GameObject HeroDetail(int id)
        {
            GameObject detail = PrefabsKey.Load(PrefabsKey.UIHeroDes);
            MVC.SendEvent("EB_HeroDes", new BackpackArgs { table = 1, ID = id });
            PlayerLoop.RunFrames(20);
            return detail;
        }

        /// <summary>Every hero listed in the open line-up is tapped in and the fight starts.</summary>
        public static void StartFightWithAll()
        {
            UIHeroPlay lineUp = MVC.GetView<UIHeroPlay>();
            foreach (UIComItem hero in lineUp.GetComponentsInChildren<UIComItem>(true).ToList())
                hero.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            DataTools.custom = 0;
            lineUp.OnClickPlay();
        }

        /// <summary>A screen opened from the town as the player opens it, a few frames on.</summary>
        public static T Open<T>(Action<UILeader> click) where T : View
        {
            click(View<UILeader>());
            PlayerLoop.RunFrames(5);
            return MVC.GetView<T>();
        }
    }
}
