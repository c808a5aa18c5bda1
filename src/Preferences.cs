using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs: the coins, the highest unlocked level (1 at first) and the remove-ads flag.
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }
}
