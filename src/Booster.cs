using System.Collections.Generic;

/// <summary>
/// A shop item whose pictures are downloaded: URLs by colour id, and by key ("key" + colour id, "main" or
/// a folder name).
/// </summary>
public class Booster
{
    public List<string> PicturesURL = new List<string>();
    public Dictionary<string, string> PictureUrlDico = new Dictionary<string, string>();
}
