// The start: does the engine's part and no more. It builds what scene 0 holds (the object with
// the Game component and the LoadingUI object with UILoading), then runs frames of the Unity
// stand-in's player loop until the town scene (build index 1) is loaded or a frame limit passes.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 3000;
        Console.WriteLine("save folder: " + Application.persistentDataPath);
        Type game = GameType("Game");
        Type loading = GameType("UILoading");
        if (game == null || loading == null)
        {
            Console.WriteLine("The start is not in the build yet (Game and UILoading are held out: see README).");
            return 0;
        }
        Component loadingScreen = PlayerLoop.PlaceInScene("LoadingUI", loading).GetComponent(loading);
        PlayerLoop.PlaceInScene("Game", game);
        // The loading screen's percentage, printed as it changes.
        UnityEngine.UI.Text progress = (UnityEngine.UI.Text)loading.GetField("loadingNum").GetValue(loadingScreen);
        string shown = null;
        bool town = PlayerLoop.RunUntil(() =>
        {
            if (progress.text != shown && !string.IsNullOrEmpty(progress.text)) Console.WriteLine("loading " + (shown = progress.text));
            return SceneManager.GetActiveScene().buildIndex == 1;
        }, maxFrames);
        PlayerLoop.RunFrames(60);
        PlayerLoop.SendApplicationMessage("OnApplicationQuit");
        PlayerPrefs.Save();
        Console.WriteLine(town ? "reached the town (scene 1) at frame " + Time.frameCount : "did not reach the town in " + maxFrames + " frames");
        Console.WriteLine("errors logged: " + UnityEngine.Debug.Errors.Count);
        return 0;
    }

    private static Type GameType(string name)
    {
        return typeof(MVC).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && t.Namespace == null);
    }
}
