/*
 * Holds one recorded attack against the player, built from a JSON node, and manages a static list
 * of such records kept as one file each on disk. LoadFromDisk rebuilds the list from every file in
 * a per-player replay folder and logs and skips entries that fail to parse. SaveToDisk first trims
 * the list to MAX_REPLAYS by date, deleting the files of removed entries. It then writes each
 * entry whose file does not exist yet, naming new entries with a GUID. The trimming order comes
 * from CompareTo, which compares Date.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SimpleJSON;
using UnityEngine;

public class GamePlayedInformation : IComparable<GamePlayedInformation> {
    public const int MAX_REPLAYS = 20;

    public string Attacker;
    public int AttackerID;
    public JSONNode GameDescriptions;
    public DateTime Date;
    public string ScoreDefender;
    public bool DefenderVictory;
    public int NbAreas;
    public int NbAreasWon;
    public int AttackerStep;
    public int Elo = 500;
    public int ColorId;
    public string SoldierSkin;
    public int EloChangeDefender;
    public string FileName;
    public int AreaID;
    public int XpWon;
    public SafeInt MedalsWon;
    public JSONNode Version;

    public static List<GamePlayedInformation> GamePlayedInformations = new List<GamePlayedInformation>();

	/// <summary>
	/// date and elo are used only when the node lacks "date" or "elo_defender". The casts to
	/// JSONClass require node to be an object. DefenderVictory stays false unless "win" reads
	/// false.
	/// </summary>
	public GamePlayedInformation(JSONNode node, string date, int elo) {
        Attacker = (string)node["name"];
        AttackerID = node["id"].AsInt;
        ColorId = node["color"].AsInt;
        AreaID = node["map_attacked"].AsInt;

        if (!node["win"].AsBool) {
            DefenderVictory = true;
        }

        ScoreDefender = (string)node["defender_score"];
        AttackerStep = node["attacker_step"].AsInt;
        if (((JSONClass)node).Has("date")) {
            // A stored date is parsed with the en-US culture, the same one GetStringDefinition
            // writes it with.
            Date = DateTime.Parse((string)node["date"], new CultureInfo("en-US"));
        } else {
            Date = DateTime.Parse(date, CultureInfo.InvariantCulture);
        }
        if (((JSONClass)node).Has("attacker_elo")) {
            Elo = node["attacker_elo"].AsInt;
        }
        if (((JSONClass)node).Has("elo_defender")) {
            EloChangeDefender = node["elo_defender"].AsInt;
        } else {
            EloChangeDefender = elo;
        }
        SoldierSkin = (string)node["SoldierSkin"];

        GameDescriptions = node;
    }

    /// <summary>
    /// Adds Date and EloChangeDefender to the node itself, so a reload reads them instead of the
    /// constructor fallbacks.
    /// </summary>
    public string GetStringDefinition() {
        GameDescriptions.Add("date", new SimpleJSON.JSONData(Date.ToString(new CultureInfo("en-US"))));
        GameDescriptions.Add("elo_defender", new SimpleJSON.JSONData(EloChangeDefender));
        return GameDescriptions.ToString();
    }

    public static void SaveToDisk() {
        CheckDirectory();

        if (GamePlayedInformations.Count > MAX_REPLAYS) {
            // An ascending sort by date puts the oldest first. Removing the first Count -
            // MAX_REPLAYS entries keeps the newest 20; with 23 entries, 3 files are deleted.
            GamePlayedInformations.Sort();

            for (int i = 0; i < GamePlayedInformations.Count - MAX_REPLAYS; ++i) {
                if (!string.IsNullOrEmpty(GamePlayedInformations[i].FileName)) {
                    string filePath = Path.Combine(Application.persistentDataPath, GetReplaysDirectory() + "/" + GamePlayedInformations[i].FileName);
                    File.Delete(filePath);
                }
            }

            GamePlayedInformations.RemoveRange(0, GamePlayedInformations.Count - MAX_REPLAYS);
        }

        foreach (var info in GamePlayedInformations) {
            if (string.IsNullOrEmpty(info.FileName)) {
                info.FileName = Guid.NewGuid().ToString();
            }
            string filePath = Path.Combine(Application.persistentDataPath, GetReplaysDirectory() + "/" + info.FileName);
            // Files that already exist are not rewritten, so later edits to a loaded entry are not
            // saved.
            if (!File.Exists(filePath)) {
                File.WriteAllText(filePath, info.GetStringDefinition());
            }
        }
    }

    public static void LoadFromDisk() {
        CheckDirectory();
        GamePlayedInformations.Clear();

        List<string> previousText = new List<string>();
        List<string> previousFile = new List<string>();

        foreach (string file in Directory.GetFiles(Path.Combine(Application.persistentDataPath, GetReplaysDirectory() + "/"))) {
            previousText.Add(File.ReadAllText(file));
            previousFile.Add(Path.GetFileName(file));
        }

        for (int i = 0; i < previousText.Count; ++i) {
            try {
                // A file without "date" makes DateTime.Parse fail on "error", and the catch below
                // logs it and leaves it out of the list.
                GamePlayedInformation info = new GamePlayedInformation(JSON.Parse(previousText[i]), "error", -42);
                info.FileName = previousFile[i];
                GamePlayedInformations.Add(info);
            } catch (Exception ex) {
                Logger.LogError("error when loading game from disk at:  " + Path.Combine(Application.persistentDataPath, GetReplaysDirectory() + "/") + ex.ToString());
            }
        }
    }

    static void CheckDirectory() {
        if (!Directory.Exists(Path.Combine(Application.persistentDataPath, GetReplaysDirectory()))) {
            Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, GetReplaysDirectory()));
        }
    }

    /// <summary>
    /// The folder name depends on the player name's hash, which keeps replays separate per player and is the
    /// same in every run.
    /// </summary>
    static string GetReplaysDirectory() {
        // The hash starts at 17 and, for each char, multiplies by 31 and adds the char code,
        // wrapping on overflow. For example, "ab" gives (17*31+97)*31+98 = 19442, so the folder is
        // "Replays19442".
        return "Replays" + GameTools.GetPlayerPseudo().Aggregate(17, (hash, c) => hash * 31 + c);
    }

    public int CompareTo(GamePlayedInformation other) {
        return Date.CompareTo(other.Date);
    }
}
