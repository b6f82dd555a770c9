/*
 * Checks that each answer in the rate popup is remembered, and that shop pictures are fetched for
 * the player's colour and then served from a saved cache. The picture test writes a small server
 * tree and a data folder in a fresh temp directory. It reads Console.Error to see whether the
 * cache went back to the server.
 */
using System;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ShopPicturesAndRateTests : ServerTest
{
    [Fact]
    public void EachRateAnswerIsRemembered()
    {
        // Each pair is a popup button and the result string RateUtils stores for it.
        foreach (var answer in new (Action<GenericPopup> Click, string Result)[] { (p => p.OnYes(), "Rated"), (p => p.OnNo(), "Declined"), (p => p.OnLater(), "Remind") })
        {
            AndroidRatePopup.ShowRatePopup();
            answer.Click(GameObject.Find("Popup").GetComponent<GenericPopup>());
            EngineHost.Frame(0.1f);
            Assert.Equal(answer.Result, PlayerPrefs.GetString(RateUtils.RateResult));
        }
        // One of the answers opened the store's market URL.
        Assert.StartsWith("market://details", Application.OpenedURLs.Last());
    }

    [Fact]
    public void PicturesAreDownloadedForThePlayersColourThenTakenFromTheCache()
    {
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        string data = Path.Combine(root, "data");
        // Pictures live under a folder named after the colour index; gold.png sits at the server
        // root.
        Directory.CreateDirectory(Path.Combine(root, "server", "3"));
        File.WriteAllBytes(Path.Combine(root, "server", "3", "tank.png"), new byte[] { 1, 2, 3 });
        File.WriteAllBytes(Path.Combine(root, "server", "gold.png"), new byte[] { 4, 5 });
        EngineHost.SetPersistentDataPath(data);
        // The cache reads its local version from this pref when it is built.
        PlayerPrefs.SetInt("shop_version", 4);
        ImageCache cache = new ImageCache(NetworkWrapper.Instance.StartCoroutine, "file://" + root + "/server/versions.csv", "file://" + root + "/server");
        Assert.Equal(4, cache.LocalVersion);

        // No player is known yet, so nothing is downloaded in the following 0.3 s.
        cache.PreLoadTexture("tank", new Booster());
        EngineHost.Run(0.3f);
        Assert.False(File.Exists(Path.Combine(data, "3", "tank.png")));
        // Once the player has colour 3, the pending preload completes into data/3/tank.png.
        GameTools.Player = new NetworkPlayer(JSON.Parse("{\"color\":\"3\"}"));
        RunUntil(() => File.Exists(Path.Combine(data, "3", "tank.png")));
        Booster gold = new Booster();
        // The list URL points to a file that does not exist. The loaded bytes match gold.png, so
        // the colour-3 dictionary entry is the one used.
        gold.PicturesURL.Add("file://" + root + "/server/unused.png");
        gold.PictureUrlDico["key3"] = "file://" + root + "/server/gold.png";
        byte[] loaded = null;
        cache.LoadTexture("gold", gold, texture => loaded = texture.EncodeToPNG());
        RunUntil(() => loaded != null);
        Assert.Equal(new byte[] { 4, 5 }, loaded);
        cache.Save();

        // The server copy of tank.png is removed, so only the saved cache can satisfy the next
        // preload.
        File.Delete(Path.Combine(root, "server", "3", "tank.png"));
        TextWriter console = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            ImageCache again = new ImageCache(NetworkWrapper.Instance.StartCoroutine, "file://" + root + "/server/versions.csv", "file://" + root + "/server");
            bool cacheLoaded = false;
            again.OnCacheLoaded += () => cacheLoaded = true;
            again.Load();
            RunUntil(() => cacheLoaded);
            // With matching versions, the preload logs nothing, so it was served from the cache.
            again.PreLoadTexture("tank", new Booster());
            Wait(300);
            Assert.Equal(string.Empty, log.ToString());
            // A newer server version forces a fresh download. The download fails because the file
            // is gone, and the error is logged.
            ImageCache.ServerVersion = 2;
            again.PreLoadTexture("tank", new Booster());
            RunUntil(() => log.ToString().Contains("Error Preloading picture tank"));
        }
        finally
        {
            // Resets the static version and the error stream so other tests are unaffected.
            ImageCache.ServerVersion = 1;
            Console.SetError(console);
        }
    }
}
