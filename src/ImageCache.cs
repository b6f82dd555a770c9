using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The Image Cache.
/// Will take care of downloading the images if needed and register them into a local cache
/// </summary>
public class ImageCache
{
    public System.Action OnCacheLoaded = () => { };

    /// <summary>
    /// The server images version that the client will have to check and compare
    /// </summary>
    public static int ServerVersion = 1;

    #region version utils
    private const string MasterVersion = "MASTERVERSION";

    private const string SHOP_VERSION = "shop_version";
    public int LocalVersion;


    /// <summary>
    /// Reference for the version of the image localy stored
    /// </summary>
    private readonly Dictionary<string, string> m_currentImagesVersion;

    /// <summary>
    /// url of the where we can find the image vertion
    /// </summary>
    private readonly string m_imagesVersionUrl;

    /// <summary>
    /// Whether the images version changed since the last save
    /// </summary>
    private bool IsDirty { get; set; }

    /// <summary>
    /// reference to the start coroutine method to localy start a coroutine without refering to the unity object at the caller level
    /// </summary>
    private readonly StartCoroutineFunction StartCoroutine;
    private readonly string m_imageBaseUrl;

    public delegate Coroutine StartCoroutineFunction(IEnumerator routine);
    public delegate void OnLoadAction(Texture2D texture);
    #endregion

    public ImageCache(StartCoroutineFunction startCoroutine, string imagesVersionUrl, string imageBaseUrl)
    {
        this.StartCoroutine = startCoroutine;
        this.m_imagesVersionUrl = imagesVersionUrl;
        this.m_imageBaseUrl = imageBaseUrl;

        // With no stored shop_version key, LocalVersion is 0.
        if (PlayerPrefs.HasKey(SHOP_VERSION))
        {
            LocalVersion = PlayerPrefs.GetInt(SHOP_VERSION);
        }
        else
        {
            LocalVersion = 0;
        }

        this.m_currentImagesVersion = new Dictionary<string, string>();
    }

    /// <summary>
    /// Set up the resources by fetching the local version and then by comparing with the server version
    /// </summary>
    public void Load()
    {
        this.m_currentImagesVersion.Clear();

        this.IsDirty = false;

        var localImagesVersionUrl = this.GetLocalImagesVersionUrl();
        // Reading the saved file happens asynchronously. Without the file the dictionary stays
        // empty and OnCacheLoaded never fires from here.
        if (File.Exists(localImagesVersionUrl))
        {

            this.StartCoroutine(this.GetImagesVersionCSV(this.m_currentImagesVersion, "file:///" + localImagesVersionUrl, true));
        }
    }

    /// <summary>
    /// Save the image version in local after any downloads
    /// </summary>
    public void Save()
    {
        if (!this.IsDirty)
        {
            return;
        }

        // Overwrites the whole file. Keys or values containing ';' or a newline would break
        // parsing on the next load.
        using (var fs = new StreamWriter(this.GetLocalImagesVersionUrl(), false))
        {
            var keyString = string.Empty;
            var valueString = string.Empty;
            foreach (var kvp in this.m_currentImagesVersion)
            {
                keyString += kvp.Key + ";";
                valueString += kvp.Value + ";";
            }
            

            fs.WriteLine(keyString);
            fs.WriteLine(valueString);
        }

        this.IsDirty = false;
    }

    private string GetLocalImagesVersionUrl()
    {
        return Application.persistentDataPath + "/" + Path.GetFileName(this.m_imagesVersionUrl);
    }

    private IEnumerator GetImagesVersionCSV(Dictionary<string, string> dict, string url, bool useCallback)
    {
        using (var www = new WWW(url))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                SetImagesVersionDict(dict, www.text);
            }

            if (useCallback)
            {
                OnCacheLoaded();
            }
        }
    }

    private static void SetImagesVersionDict(Dictionary<string, string> dict, string imagesVersionText)
    {
        // Expects at least two lines and at least as many values as keys, or indexing throws. A
        // duplicate key makes Add throw.
        var lines = imagesVersionText.Split('\n');
        var keysString = lines[0].Split(';');
        var valuesString = lines[1].Split(';');

        for (var i = 0; i < keysString.GetLength(0); i++)
        {
            var keyNotClean = keysString[i];
            // Control characters are removed, which also removes a trailing '\r' left by Windows
            // line endings.
            var key = new String(keyNotClean.Where(c => !Char.IsControl(c)).ToArray());
            var valueNotClean = valuesString[i];
            var value = new String(valueNotClean.Where(c => !Char.IsControl(c)).ToArray());

            // The trailing ';' produces an empty last key, and this check skips it.
            if (!string.IsNullOrEmpty(key))
            {
                dict.Add(key, value);
            }
        }
    }

    #region Downloading Actions
    /// <summary>
    /// Fetch Images from the server or the local content and pass it as in-game image
    /// </summary>
    public void LoadTexture(string pictureName, Booster booster, OnLoadAction OnLoad, string folderUrl = "")
    {
        this.StartCoroutine(this.GetTexture(pictureName, booster, OnLoad, folderUrl));
    }

    private IEnumerator GetTexture(string pictureName, Booster booster, OnLoadAction OnLoad, string folderUrl = "")
    {
        //we need to wait until the player data has been initialized
        while (GameTools.Player == null)
        {
            yield return new WaitForSeconds(.1f);
        }

        int colorID = GameTools.Player.ColorID;
        string localUrl = Application.persistentDataPath + "/" + colorID + "/" + pictureName + ".png";
        string url = this.m_imageBaseUrl + "/" + colorID + "/" + pictureName + ".png";


        // URL priority: a per-color entry "key<ColorID>", then "main", then the first listed URL.
        if (booster.PicturesURL != null && booster.PicturesURL.Count > 0)
        {
            if (booster.PictureUrlDico.ContainsKey("key" + GameTools.Player.ColorID))
            {
                url = booster.PictureUrlDico["key" + GameTools.Player.ColorID];
            }
            else if (booster.PictureUrlDico.ContainsKey("main"))
            {
                url = booster.PictureUrlDico["main"];
            }
            else
            {
                url = booster.PicturesURL[0];
            }
        }

        var isUrlForced = !string.IsNullOrEmpty(folderUrl);
        if (isUrlForced)
        {
            // A forced folder also redirects the local save path, even when the dictionary has no
            // URL entry for it.
            if (booster.PictureUrlDico.ContainsKey(folderUrl))
            {
                url = booster.PictureUrlDico[folderUrl];
            }

            localUrl = Application.persistentDataPath + "/" + folderUrl + "/" + pictureName + ".png";
        }

        bool useCachedFile = false;
        
        // useCachedFile is always false here, so the image is always downloaded and then saved
        // again.
        using (WWW www = new WWW(useCachedFile ? "file:///" + localUrl : url))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                OnLoad(www.texture);

                if (!useCachedFile)
                {
                    this.SaveTextureFile(pictureName, localUrl, www.texture);
                }
            }
        }
    }

    #endregion
    #region Preload Actions
    /// <summary>
    /// Load the image from the server without passing it as in game image
    /// only to store it in the local file system
    /// </summary>
    internal void PreLoadTexture(string pictureName, Booster booster)
    {
        this.StartCoroutine(this.PreloadTexture(pictureName, booster));
    }

    private IEnumerator PreloadTexture(string pictureName, Booster booster)
    {
        //we need to wait until the player data has been initialized
        while (GameTools.Player == null)
        {
            yield return new WaitForSeconds(.1f);
        }

        int colorID = GameTools.Player.ColorID;
        string localUrl = Application.persistentDataPath + "/" + colorID + "/" + pictureName + ".png";

        if (!this.CanUseCache(pictureName, localUrl))
        {
            string url = this.m_imageBaseUrl + "/" + colorID + "/" + pictureName + ".png";

            if (booster.PicturesURL != null && booster.PicturesURL.Count > 0)
            {
                // Here PicturesURL is indexed by ColorID directly; an out-of-range index falls
                // back to the first entry.
                if (GameTools.Player.ColorID < booster.PicturesURL.Count)
                {
                    url = booster.PicturesURL[GameTools.Player.ColorID];
                }
                else
                {
                    url = booster.PicturesURL[0];
                }
            }

            using (WWW www = new WWW(url))
            {
                yield return www;
                Texture2D texture = www.texture;

                if (string.IsNullOrEmpty(www.error))
                {
                    this.SaveTextureFile(pictureName, localUrl, texture);
                }
                else
                {
                    Logger.LogError("Error Preloading picture " + pictureName, LogLevel.Error, "Shop");
                }
                // The texture is only written to disk, so it is destroyed to release its memory.
                UnityEngine.Object.Destroy(texture);
            }
        }
    }


    #endregion

    #region Common

    private bool CanUseCache(string pictureName, string localUrl)
    {
        var useCachedFile =
            this.m_currentImagesVersion.ContainsKey(pictureName) && File.Exists(localUrl) && this.m_currentImagesVersion[pictureName] == ServerVersion.ToString();

        return useCachedFile;
    }

    private void SaveTextureFile(string pictureName, string localUrl, Texture2D texture)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(localUrl));
        
        var version = ServerVersion.ToString();

        this.IsDirty = true;
        // Remove before Add replaces the entry; a plain Add would throw on an existing key.
        this.m_currentImagesVersion.Remove(pictureName);
        this.m_currentImagesVersion.Add(pictureName, version);

        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes(localUrl, bytes);
    }
    #endregion

}
