/*
 * Keeps the save data in a static table keyed by the names of ItemKeys. The first DataHandler
 * constructed loads it: Load puts in a typed default for every key, then overrides these with file
 * lines whose key it knows, parsing each value by the type of its default. The getters read that
 * shared table, and each setter updates one entry and then rewrites the whole file in ItemKeys
 * order. A key's default therefore fixes both its type and how its saved text is read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The save data: one plain-text file of key=value lines under Application.persistentDataPath. It is
/// read once into a table that every DataHandler shares; each value keeps its type (int, float,
/// bool, string, or the list of saved scores), every key has a default, and every save writes the
/// whole file at once.
/// </summary>
public class DataHandler
{
    private const string fileName = "savedata.txt";
    /// <summary>
    /// Shared by all instances and filled only once, so later DataHandler objects see what earlier
    /// ones saved.
    /// </summary>
    private static Hashtable table;

    public DataHandler()
    {
        if (table == null)
        {
            Load();
        }
    }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, fileName); }
    }

    /// <summary>
    /// The type returned here is the type the key keeps for good: Parse follows it and the typed
    /// getters cast to it. For example, isMusic defaults to int 1, so saveMusicStatus must store an
    /// int.
    /// </summary>
    private static object DefaultValue(ItemKeys key)
    {
        switch (key)
        {
            case ItemKeys.userdata: return new List<UserData>();
            case ItemKeys.isMusic:
            case ItemKeys.isVibrat: return 1;
            case ItemKeys.playTime: return 0f;
            case ItemKeys.carUpdateLevel: return "0,0,0,0,0";
            case ItemKeys.currentUser:
            case ItemKeys.updateDisplayTime:
            case ItemKeys.giftTime: return string.Empty;
            case ItemKeys.isCar1Unlocked:
            case ItemKeys.isCar2Unlocked:
            case ItemKeys.isCar3Unlocked:
            case ItemKeys.isCar4Unlocked:
            case ItemKeys.isRoad1Unlocked:
            case ItemKeys.isRoad2Unlocked:
            case ItemKeys.isRoad3Unlocked: return false;
            default: return 0;
        }
    }

    private static void Load()
    {
        table = new Hashtable();
        // Every key gets a default first, so a missing file or a missing line still leaves each
        // getter with a value of the right type.
        foreach (ItemKeys key in Enum.GetValues(typeof(ItemKeys)))
        {
            table[key.ToString()] = DefaultValue(key);
        }
        if (!File.Exists(FilePath))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(FilePath))
        {
            // The split is at the first '=', so a value that itself holds '=' is kept whole.
            int split = line.IndexOf('=');
            // Lines with no '=' or with a key that is not in ItemKeys are skipped, so a renamed or
            // dropped key falls back to its default.
            if (split < 0 || !table.ContainsKey(line.Substring(0, split)))
            {
                continue;
            }
            string key = line.Substring(0, split);
            table[key] = Parse(table[key], line.Substring(split + 1));
        }
    }

    /// <summary>
    /// The sample is the key's current value and only its type is used. For example, "playTime=2.5"
    /// meets the float default 0f and becomes 2.5f. Text that does not parse as the expected number
    /// or bool makes Parse throw, and Load with it.
    /// </summary>
    private static object Parse(object sample, string text)
    {
        if (sample is int) return int.Parse(text, CultureInfo.InvariantCulture);
        if (sample is float) return float.Parse(text, CultureInfo.InvariantCulture);
        if (sample is bool) return bool.Parse(text);
        if (sample is string) return text;
        // Whatever is left is the score list: "120,80" becomes two UserData with scores 120 and
        // 80, and empty text gives an empty list.
        List<UserData> scores = new List<UserData>();
        foreach (string score in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            UserData data = new UserData();
            data.score = int.Parse(score, CultureInfo.InvariantCulture);
            scores.Add(data);
        }
        return scores;
    }

    private static string Format(object value)
    {
        List<UserData> scores = value as List<UserData>;
        if (scores == null)
        {
            // Non-list values are written with the invariant culture, the same culture Parse reads
            // them with, so a float written with a dot reads back with a dot.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        return string.Join(",", scores.ConvertAll(data => data.score.ToString(CultureInfo.InvariantCulture)).ToArray());
    }

    private static void Save(ItemKeys key, object value)
    {
        // The table is updated before writing, so the new value is in memory even if the write
        // then fails.
        table[key.ToString()] = value;
        List<string> lines = new List<string>();
        foreach (ItemKeys item in Enum.GetValues(typeof(ItemKeys)))
        {
            // Writes every key and not only the changed one, so each save leaves a complete file
            // in enum order.
            lines.Add(item + "=" + Format(table[item.ToString()]));
        }
        File.WriteAllLines(FilePath, lines.ToArray());
    }

    /// <summary>
    /// Takes the raw key name; an unknown name gives null from the Hashtable.
    /// </summary>
    public object GetValueFromHashTable(string key)
    {
        return table[key];
    }

    public List<UserData> LoadScoreData() { return (List<UserData>)table[ItemKeys.userdata.ToString()]; }

    public int LoadCarLock() { return (int)table[ItemKeys.carLock.ToString()]; }
    public void SaveCarLock(int carLock) { Save(ItemKeys.carLock, carLock); }
    public int LoadRoadLock() { return (int)table[ItemKeys.roadLock.ToString()]; }
    public void SaveRoadLock(int roadLock) { Save(ItemKeys.roadLock, roadLock); }
    public void SaveCarUpdateLevel(string levels) { Save(ItemKeys.carUpdateLevel, levels); }

    public int LoadGemAmount() { return (int)table[ItemKeys.gemAmount.ToString()]; }
    public void saveGemAmount(int amount) { Save(ItemKeys.gemAmount, amount); }
    public int LoadGiftGemAmount() { return (int)table[ItemKeys.giftGemAmount.ToString()]; }
    public void saveGiftGemAmount(int amount) { Save(ItemKeys.giftGemAmount, amount); }
    public int LoadNitroAmount() { return (int)table[ItemKeys.nitroAmount.ToString()]; }
    public int LoadGiftNitroAmount() { return (int)table[ItemKeys.giftNitroAmount.ToString()]; }
    public void SaveGiftNitroAmount(int amount) { Save(ItemKeys.giftNitroAmount, amount); }
    public int LoadRocketAmount() { return (int)table[ItemKeys.rocketAmount.ToString()]; }
    public int LoadGiftRocketAmount() { return (int)table[ItemKeys.giftRocketAmount.ToString()]; }
    public void SaveGiftRocketAmount(int amount) { Save(ItemKeys.giftRocketAmount, amount); }

    public string LoadGiftTime() { return (string)table[ItemKeys.giftTime.ToString()]; }
    public void saveGiftTime(string time) { Save(ItemKeys.giftTime, time); }
    public int LoadIsGiftUsed() { return (int)table[ItemKeys.isGiftUsed.ToString()]; }
    public void saveIsGiftUsed(int isGiftUsed) { Save(ItemKeys.isGiftUsed, isGiftUsed); }
    public void SaveIsUpdateDisplay(int isUpdateDisplay) { Save(ItemKeys.isUpdateDisplay, isUpdateDisplay); }
    public void saveUpdateDisplayTime(string time) { Save(ItemKeys.updateDisplayTime, time); }

    public void saveCurrentMotor(int motor) { Save(ItemKeys.currentMotor, motor); }
    public void saveCurrentRoad(int road) { Save(ItemKeys.currentRoad, road); }
    public void saveCurrentUser(string user) { Save(ItemKeys.currentUser, user); }
    public void saveMusicStatus(int isMusic) { Save(ItemKeys.isMusic, isMusic); }
    public void saveRateStatus(int isRate) { Save(ItemKeys.isRate, isRate); }
    public void saveRuntime(int runTime) { Save(ItemKeys.runTime, runTime); }

    public void SaveIsCar1Unlocked(bool unlocked) { Save(ItemKeys.isCar1Unlocked, unlocked); }
    public void SaveIsCar2Unlocked(bool unlocked) { Save(ItemKeys.isCar2Unlocked, unlocked); }
    public void SaveIsCar3Unlocked(bool unlocked) { Save(ItemKeys.isCar3Unlocked, unlocked); }
    public void SaveIsCar4Unlocked(bool unlocked) { Save(ItemKeys.isCar4Unlocked, unlocked); }
    public void SaveIsRoad1Unlocked(bool unlocked) { Save(ItemKeys.isRoad1Unlocked, unlocked); }
    public void SaveIsRoad2Unlocked(bool unlocked) { Save(ItemKeys.isRoad2Unlocked, unlocked); }
    public void SaveIsRoad3Unlocked(bool unlocked) { Save(ItemKeys.isRoad3Unlocked, unlocked); }
}
