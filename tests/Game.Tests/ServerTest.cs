using System;
using System.Diagnostics;
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the tests that talk to the game's server: one server stand-in for the run, the game pointed at
/// it, a NetworkWrapper in the scene and no player, translation, ad or Facebook user left from before.
/// </summary>
public abstract class ServerTest : EngineTest
{
    protected static readonly GameServer Server = new GameServer();

    protected ServerTest()
    {
        WWWRequest.ServerUrl = Server.Url;
        new GameObject("NetworkWrapper", typeof(NetworkWrapper), typeof(ScenesManager));
        GameTools.Player = null;
        TranslationBase.Instance.current.Texts.Clear();
        Analytics.Instance.Events.Clear();
        Vungle.Reset();
        Chartboost.Reset();
        FB.SetUser(null, null);
    }

    /// <summary>
    /// A prefab that Resources.Load finds at that path, as the build holds it.
    /// </summary>
    protected static GameObject Prefab(string path, params Type[] components)
    {
        GameObject prefab = EngineHost.MakePrefab(new GameObject(path, components));
        EngineHost.RegisterResource(path, prefab);
        return prefab;
    }

    protected static string NewName()
    {
        return "P" + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    /// <summary>
    /// Runs frames until the condition holds (the server answers in real time); fails after ten seconds.
    /// </summary>
    protected static void RunUntil(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > 10)
            {
                throw new TimeoutException();
            }
            EngineHost.Frame(1f / 30f);
        }
    }

    /// <summary>
    /// Runs frames for that many milliseconds of real time, as the server's and the files' answers take.
    /// </summary>
    protected static void Wait(int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        RunUntil(() => watch.ElapsedMilliseconds > milliseconds);
    }

    /// <summary>
    /// Creates an account on the server, as the profile screen does, and keeps its login on this device.
    /// </summary>
    protected static Account CreateAccount(string name, int color)
    {
        bool created = false;
        NetworkWrapper.Instance.OldCreateAccount(name, color, (state, node) =>
        {
            PlayerPrefs.SetString("Login", name);
            PlayerPrefs.SetString("Hash", node["security_hash"]);
            created = true;
        });
        RunUntil(() => created);
        return Server.FindAccount(name);
    }

    /// <summary>
    /// The device took that account (login, hash and colour) and the game restarts from Splash without the
    /// old NetworkWrapper.
    /// </summary>
    protected static void AssertRestarted(Account account)
    {
        Assert.Equal(account.Name, PlayerPrefs.GetString("Login"));
        Assert.Equal(account.Hash, PlayerPrefs.GetString("Hash"));
        Assert.Equal(ColorTool.GetColorFromIndex(account.Profile["color"].AsInt), GameTools.PlayerColor);
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.True(NetworkWrapper.Instance == null);
    }
}
