/*
 * Checks the main menu's buttons end to end: each test presses buttons by their shown labels, in
 * the given order, and asserts on the printed text and on values stored in PlayerPrefs. Purchases
 * and ads are read from the lines IntegrationManager logs.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : MenuTest
{
    [Fact]
    public void RemoveAdsUnpaidStoresNothing()
    {
        // Without paysForTest the purchase logs as unpaid and its callback never runs, so the
        // popup stays and nothing is stored.
        string printed = Press("Remove Ads", "Yes");
        Assert.Contains("The purchase of remove_ads was not paid", printed);
        Assert.Contains("Popup: Remove Ads", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
        Assert.DoesNotContain("Popup:", Press("No"));
    }

    [Fact]
    public void RemoveAdsPaidStoresBothFlagsAndRemovesAds()
    {
        // Set before pressing, so PurchaseProduct runs its callback. The later Setting press
        // reaches AdsPlacement, which prints that ads are removed because remove_ads is 1.
        IntegrationManager.Instance.paysForTest = true;
        Press("Remove Ads", "Yes");
        Assert.Equal(1, PlayerPrefs.GetInt("remove_ads"));
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds"));
        Assert.Contains("Ads are removed", Press("Setting"));
    }

    [Fact]
    public void PrivacyPolicyOpensItsAddressOrCancels()
    {
        string printed = Press("Privacy Policy", "YES");
        Assert.Contains("Opening https://sites.google.com/view/solsabex-games/home", printed);
        Assert.DoesNotContain("Popup:", printed);
        Assert.DoesNotContain("Popup:", Press("Privacy Policy", "CANCEL"));
    }

    [Fact]
    public void StartShowsLevelSelectionWithOnlyUnlockedLevelsPressable()
    {
        string view = Press("Start");
        Assert.Contains("Screen: LevelSelection ", view);
        Assert.Contains("Back, Level 1, Store", view);
        // No level count is stored, so Math.Max raises 0 to 1 and only Level 1 is interactable.
        Assert.Contains("Level 2 cannot be pressed now.", Press("Level 2"));

        PlayerPrefs.SetInt(GameConfiguration.unlockedLevelsKey, 2);
        // With two levels stored, going back and starting again lists Level 2 as pressable.
        Assert.Contains("Back, Level 1, Level 2, Store", Press("Back", "Start"));
        Assert.Contains("Screen: Store ", Press("Level 2"));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConfiguration.selectedLevelKey));
    }

    [Fact]
    public void MoreGamesOpensDeveloperPageOrCancelsWithAnAd()
    {
        // This popup's labels are YES and CANCEL in capitals, and Press matches labels exactly.
        string printed = Press("More Games", "YES");
        Assert.Contains("Opening https://play.google.com/store/apps/dev?id=", printed);
        Assert.DoesNotContain("Popup:", printed);
        printed = Press("More Games", "CANCEL");
        Assert.Contains("Interstitial ad: MAIN_MENU_MORE_GAMES", printed);
        Assert.DoesNotContain("Popup:", printed);
    }

    [Fact]
    public void RateUsOpensTheGamesStorePageOrCloses()
    {
        Assert.Contains("Popup: Rate Us", Press("Rate Us"));
        string printed = Press("Yes");
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=" + Application.identifier, printed);
        Assert.DoesNotContain("Popup:", printed);
        Assert.DoesNotContain("Popup:", Press("Rate Us", "No"));
    }

    [Fact]
    public void SettingShowsItsScreenAndPlacesAnAd()
    {
        string printed = Press("Setting");
        Assert.Contains("Interstitial ad: SETTING", printed);
        Assert.Contains("Screen: Setting ", printed);
    }

    [Fact]
    public void QuitPlacesAnAdAtOnceAndQuitsOnYes()
    {
        // The ad is placed on the Quit press itself, before any answer. No closes the popup
        // without quitting, while Yes reaches Application.Quit, which prints.
        string printed = Press("Quit");
        Assert.Contains("Interstitial ad: EXIT", printed);
        Assert.Contains("Popup: Confirmation", printed);
        printed = Press("No");
        Assert.DoesNotContain("Application quits", printed);
        Assert.DoesNotContain("Popup:", printed);
        Assert.Contains("Application quits", Press("Quit", "Yes"));
    }
}
