using UnityEngine;

/// <summary>
/// Key-value save store used by the deal, ad and purchase code. It is the same store as
/// PlayerPrefs, so a key written here can be read through PlayerPrefs and the other way round.
/// </summary>
public class SaveData
{
    public static SaveData instance = new SaveData();

    public int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
