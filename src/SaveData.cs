using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    /// <summary>
    /// The singleton save data instance
    /// </summary>
    public static SaveData Instance;

    public bool RemoveAds;

    #region Local Data

    public float MusicVolume = 1;
    public float SFXVolume = 1;

    public int Level = 1;
    public int Coins = 0;

    public bool FirstLaunch = true;

    public List<bool> Players = new List<bool>();
    public string PlayerName = string.Empty;

    /// <summary>
    /// Not set anywhere in this class, and not copied by SaveObjectCreator.
    /// </summary>
    public string hashOfSaveData;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SaveData()
    {
    }

    public SaveData(bool ads, int levels, int coins, bool firstLaunch, List<bool> players, string playerName)
    {
        FirstLaunch = firstLaunch;
        RemoveAds = ads;
        Level = levels;
        Coins = coins;
        Players = players;
        PlayerName = playerName;
    }

    #endregion

    #region Methods

    public SaveData SaveObjectCreator()
    {
        // Builds a snapshot for saving, volumes included; the Players list is shared with the live
        // data rather than copied.
        SaveData tempObject = new SaveData(Instance.RemoveAds, Instance.Level, Instance.Coins, Instance.FirstLaunch, Instance.Players, Instance.PlayerName);
        tempObject.MusicVolume = Instance.MusicVolume;
        tempObject.SFXVolume = Instance.SFXVolume;
        return tempObject;
    }

    #endregion
}
