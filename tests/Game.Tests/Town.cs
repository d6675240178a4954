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

        static Town()
        {
            Enter();
            PlayerLoop.PlaceInScene("LoadingUI", typeof(UILoading));
            // The test namespace hides the class named Game, so it is found by name.
            PlayerLoop.PlaceInScene("Game", typeof(MVC).Assembly.GetType("Game"));
            Reached = PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 3000);
            StartErrors = UnityEngine.Debug.Errors.ToList();
            StartCoins = PlayerPrefs.GetInt("S_Coins");
        }

        /// <summary>Back to the town's save, with no errors logged yet.</summary>
        public static void Enter()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, SaveDir);
            UnityEngine.Debug.Errors.Clear();
        }

        public static T View<T>() where T : View
        {
            Enter();
            return MVC.GetView<T>();
        }
    }
}
