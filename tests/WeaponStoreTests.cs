/*
 * Checks the weapon store: category showcases, the chosen weapon's size, stats and tint, cash and
 * paid purchases, and leaving for gameplay. Ownership is read back from PlayerPrefs, where a
 * weapon's name holds 1 once it is owned and 0 otherwise. Setting IntegrationManager's paysForTest
 * flag decides whether a BUY or YES purchase goes through; without it, the tests expect the
 * not-paid message and no change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponStoreTests : MenuTest
{
    /// <summary>
    /// The names double as the PlayerPrefs keys that the purchase tests read.
    /// </summary>
    static readonly string[] weapons = { "Glock", "Revolver", "AK47", "M4", "Dragunov", "AWP" };

    [Fact]
    public void FirstOpenShowsSideArmsAndWeaponZero()
    {
        // Before any category is chosen, the store opens on SideArms with its first weapon already
        // unlocked.
        Assert.Contains("Weapon: Glock, unlocked", Press("Store"));
        Assert.True(GameObject.Find("SideArms"));
        Assert.False(GameObject.Find("Assault Rifles"));
        Assert.Contains("Weapon: Revolver, price 100, locked", Press("Revolver"));
    }

    [Fact]
    public void CategoryButtonShowsOnlyItsShowcaseMarkedAndStored()
    {
        Press("Store", "Sniper");
        Assert.True(GameObject.Find("Sniper Rifles"));
        Assert.False(GameObject.Find("SideArms"));
        // The chosen category button gets its own sprite, while the two unchosen ones share
        // another.
        Assert.NotEqual(Find<Image>("Pistol").sprite, Find<Image>("Sniper").sprite);
        Assert.Equal(Find<Image>("Pistol").sprite, Find<Image>("Assault").sprite);
        Assert.Equal("Sniper", PlayerPrefs.GetString(GameConfiguration.selectedLastWeaponTypeKey));
    }

    [Fact]
    public void ReopenedStoreShowsTheStoredCategorysFirstWeapon()
    {
        // Reopening restores the Sniper category but shows its first weapon, Dragunov, rather than
        // the AWP viewed last.
        Assert.Contains("Weapon: Dragunov, price 1000, locked", Press("Store", "Sniper", "AWP", "Back", "Store"));
    }

    [Fact]
    public void ChosenWeaponIsShownAtItsSizeWithStatsAndTint()
    {
        string view = Press("Store", "Assault", "M4");
        Assert.Contains("Weapon: M4, price 800, locked", view);
        Assert.Contains("Back, Purchase, Unlock All", view);
        Vector2 size = Find<RectTransform>("Selected Weapon").sizeDelta;
        Assert.Equal((320f, 100f), (size.x, size.y));
        Assert.Equal((.7f, .6f, .6f), (Find<Slider>("Accuracy").value, Find<Slider>("Damage").value, Find<Slider>("Range").value));
        // Only the chosen weapon's first child is tinted green; the others stay white.
        Assert.Equal(Color.green, Find<Transform>("M4").GetChild(0).GetComponent<Image>().color);
        Assert.Equal(Color.white, Find<Transform>("AK47").GetChild(0).GetComponent<Image>().color);
        Assert.Contains("Back, Next, Unlock All", Press("Pistol", "Glock"));
    }

    [Fact]
    public void BuyingWithCashEqualToThePriceOwnsAndSelectsTheWeapon()
    {
        // The 100 cash reward equals the Revolver's price of 100, so buying it leaves exactly 0.
        string view = Press("Free Cash", "Yes", "No", "Store", "Revolver", "Purchase");
        Assert.Contains("Cash: 0", view);
        Assert.Contains("Weapon: Revolver, unlocked", view);
        Assert.Equal(1, PlayerPrefs.GetInt("Revolver"));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConfiguration.selectedWeapon));
        // Find returns null once no Lock object is active, which counts as false.
        Assert.False(GameObject.Find("Lock"));
    }

    [Fact]
    public void TooLittleCashOffersAnUnpaidPurchaseOrCancels()
    {
        // With no cash, Purchase opens the SORRY popup instead of buying.
        Assert.Contains("Popup: SORRY", Press("Store", "Revolver", "Purchase"));
        string printed = Press("BUY");
        Assert.Contains("The purchase of weapon_1 was not paid", printed);
        Assert.Contains("Weapon: Revolver, price 100, locked", printed);
        // CANCEL only closes the popup.
        Assert.DoesNotContain("Popup:", Press("CANCEL"));
    }

    [Fact]
    public void PaidPurchaseUnlocksOnlyThatWeapon()
    {
        // With this flag set, the BUY purchase is paid.
        IntegrationManager.Instance.paysForTest = true;
        string view = Press("Store", "Sniper", "AWP", "Purchase", "BUY");
        Assert.Contains("Weapon: AWP, unlocked", view);
        Assert.DoesNotContain("Popup:", view);
        // Every other weapon stays at 0, so the paid purchase touched only AWP.
        foreach (string weapon in weapons)
            Assert.Equal(weapon == "AWP" ? 1 : 0, PlayerPrefs.GetInt(weapon));
    }

    [Fact]
    public void UnlockAllUnpaidChangesNothingOrCancels()
    {
        Assert.Contains("The purchase of unlock_all was not paid", Press("Store", "Unlock All", "YES"));
        Assert.All(weapons, weapon => Assert.Equal(0, PlayerPrefs.GetInt(weapon)));
        Assert.DoesNotContain("Popup:", Press("CANCEL"));
    }

    [Fact]
    public void UnlockAllPaidOwnsEveryWeapon()
    {
        IntegrationManager.Instance.paysForTest = true;
        Press("Store", "Unlock All", "YES");
        Assert.All(weapons, weapon => Assert.Equal(1, PlayerPrefs.GetInt(weapon)));
        // AK47 was never bought on its own, so its unlocked state comes from Unlock All.
        Assert.Contains("Weapon: AK47, unlocked", Press("Assault", "AK47"));
    }

    [Fact]
    public void NextStoresTheWeaponLoadsGameplayAndPlacesAnAd()
    {
        // M4 is owned beforehand so that Next is offered instead of Purchase.
        PlayerPrefs.SetInt("M4", 1);
        string printed = Press("Store", "Assault", "M4", "Next");
        Assert.Equal(7, PlayerPrefs.GetInt(GameConfiguration.selectedWeapon));
        Assert.Contains("Loading scene GamePlayJungle", printed);
        Assert.Contains("Interstitial ad: levelfail", printed);
        // Nothing is printed after the scene ends, so the ad and the loading message come before
        // it.
        Assert.EndsWith("The menu scene has ended.", printed);
    }
}
