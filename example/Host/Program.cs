// The host's part: starts the server stand-in, builds the profile-creation screen as its scene would hold it,
// plays a player's input on it and prints what happened.
using System;
using System.Diagnostics;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The screen's objects, set anew by each BuildScreen and read by Main to type, click and check
    /// results.
    /// </summary>
    private static CreateNewProfilButton s_create;
    private static UILabel s_pseudo;
    private static UILabel s_error;
    private static GameObject s_video;

    public static void Main()
    {
        using (GameServer server = new GameServer())
        {
            // Requests go to the local server's URL, set before the first screen is built.
            WWWRequest.ServerUrl = server.Url;
            TWGooglePlayGamesSuccess.Initialize();
            BuildScreen();
            Type("Bad name");
            Console.WriteLine("Typed \"Bad name\": button enabled = " + s_create.GetComponent<UIButton>().isEnabled);
            Type("Commander");
            Console.WriteLine("Typed \"Commander\": button enabled = " + s_create.GetComponent<UIButton>().isEnabled);
            s_create.OnClickButton();
            // The video panel turning active marks the account as created.
            RunUntil(() => s_video.activeSelf);
            Account account = server.FindAccount("Commander");
            Console.WriteLine("Server: account " + account.Profile["id"].Value + " \"" + account.Name + "\", hash " + account.Hash);
            Console.WriteLine("PlayerPrefs: Login = " + PlayerPrefs.GetString("Login") + ", Hash = " + PlayerPrefs.GetString("Hash") + ", PlayerColor = " + GameTools.PlayerColor);
            Console.WriteLine("Shown: " + (s_video.activeSelf ? "video panel" : "create panel"));

            Console.WriteLine("Another device takes the same name:");
            // Reset and a new BuildScreen start a fresh screen, while the server keeps the account
            // made above.
            EngineHost.Reset();
            BuildScreen();
            Type("Commander");
            s_create.OnClickButton();
            // Here the refusal shows as text on the error label rather than as the video panel.
            RunUntil(() => s_error.text != string.Empty);
            Console.WriteLine("Refused: " + s_error.text);

            s_create.DontWatchVideo();
            // Runs 1.1 seconds of frames before the loaded scene's name is read.
            EngineHost.Run(1.1f);
            Console.WriteLine("Video skipped: scene \"" + Application.loadedLevelName + "\" loaded");
        }
    }

    private static void BuildScreen()
    {
        new GameObject("NetworkWrapper", typeof(NetworkWrapper), typeof(SuccesManager), typeof(ScenesManager));
        new GameObject("AdManager", typeof(AdManager)).GetComponent<AdManager>().InitializeAdProviders();
        ChartboostSDK.Chartboost.Started(true);
        s_pseudo = new GameObject("newLabelPseudo").AddComponent<UILabel>();
        // The error label's object also carries NewProfileErrorLabel and is set as the button's
        // Listener below.
        s_error = new GameObject("Listener", typeof(UILabel), typeof(NewProfileErrorLabel)).GetComponent<UILabel>();
        s_video = new GameObject("VideoPanel");
        // Hidden at first, so its becoming active can be watched for.
        s_video.SetActive(false);
        s_create = new GameObject("CreateButton", typeof(Collider), typeof(UIButton)).AddComponent<CreateNewProfilButton>();
        s_create.Listener = s_error.gameObject;
        s_create.VideoParent = s_video;
        s_create.CreateAcountParent = new GameObject("CreatePanel");
        s_create.SpriteColor = new GameObject("ColorTexture").AddComponent<UITexture>();
        ColorSelector.SelectedColorIndex = 1;
    }

    private static void Type(string name)
    {
        s_pseudo.text = name;
        // One 0.1 second frame lets the screen react to the new text before the button is read.
        EngineHost.Frame(0.1f);
    }

    private static void RunUntil(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // The condition is tested before each frame, and the wall-clock cap of ten seconds ends
        // the loop even if it never holds; the caller cannot tell which ended it.
        while (!condition() && watch.Elapsed.TotalSeconds < 10)
        {
            EngineHost.Frame(1f / 30f);
        }
    }
}
