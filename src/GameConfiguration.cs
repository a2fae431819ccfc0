/*
 * Holds the PlayerPrefs key names shared by the menu scripts and thin wrappers over PlayerPrefs
 * and SetActive. A key that was never set reads as 0 or as an empty string.
 */
using UnityEngine;

/// <summary>
/// The names of the stored keys, and the helpers that the menu's scripts share.
/// </summary>
public static class GameConfiguration
{
    public const string gameCashKey = "GameCash";
    public const string selectedLastWeaponTypeKey = "SelectedLastWeaponType";
    public const string selectedWeapon = "SelectedWeapon";
    public const string unlockedLevelsKey = "UnlockedLevels";
    public const string selectedLevelKey = "SelectedLevel";

    public static int GetIntegerGameKeyValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetIntegerGameKeyValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetStringGameKeyValue(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public static void SetStringGameKeyValue(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetGameObjectStatus(GameObject gameObject, bool status)
    {
        gameObject.SetActive(status);
    }

    public static void PlayButtonSound()
    {
        // Looks among active objects for the exact name ButtonSound; the call throws when there is
        // none or it has no AudioSource.
        GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
    }
}
