/*
 * Checks menu navigation through the MenuTest harness, which gives each xUnit test a freshly built
 * scene with empty PlayerPrefs. The areas covered are screen fades, back history, popups, button
 * sounds and the top bar's cash. Most tests press buttons by name and search the printed text plus
 * the described view that Press returns; the fade test instead calls GoToScreen and runs frames
 * itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NavigationTests : MenuTest
{
    [Fact]
    public void ScreenShownThroughGoToScreenFadesInOverFrames()
    {
        // Single throws unless exactly one UIScreen carries the Setting id.
        CanvasGroup setting = Object.FindObjectsOfType<UIScreen>().Single(s => s.screenID == UIScreenType.Setting).GetComponent<CanvasGroup>();
        UIManager.Instance.GoToScreen(UIScreenType.Setting);
        // Samples the alpha after each of 120 frames, so a partial value proves the change was
        // gradual.
        float[] alphas = Enumerable.Range(0, 120).Select(_ => { PlayerLoop.RunFrame(); return setting.alpha; }).ToArray();
        Assert.Contains(alphas, a => a > 0 && a < 1);
        Assert.Equal(1, alphas.Last());
    }

    [Fact]
    public void BackButtonAndNavigationPairsGoToTheirScreens()
    {
        // The trailing space keeps a longer screen name from matching.
        Assert.Contains("Screen: Setting ", Press("Setting"));
        Assert.Contains("Screen: MainMenu ", Press("Back"));
        Assert.Contains("Screen: MainMenu ", Press("Setting", "Home"));
    }

    [Fact]
    public void GoingToTheCurrentScreenAddsNoHistoryAndEachBackUndoesOneStep()
    {
        // If the second Store press had been recorded, Back would land on Store rather than
        // MainMenu.
        Assert.Contains("Screen: MainMenu ", Press("Store", "Store", "Back"));
        // Level 1 opens a further screen, so one Back returns to LevelSelection and the next
        // reaches MainMenu.
        Assert.Contains("Screen: LevelSelection ", Press("Start", "Level 1", "Back"));
        Assert.Contains("Screen: MainMenu ", Press("Back"));
    }

    [Fact]
    public void PopupShowsTitleTextAndOneButtonForEachPair()
    {
        string view = Press("Free Cash");
        Assert.Contains("Popup: Watch Ad | Would you like to watch Ad to get 100 free cash.", view);
        Assert.Contains("Quit, Yes, No, Store", view);
        Assert.DoesNotContain("Popup:", Press("No"));
    }

    [Fact]
    public void PopupButtonShownAgainRunsOnlyItsNewAction()
    {
        // Yes first belongs to the Free Cash popup and is then reused by Quit, so the old ad
        // action must not fire.
        string printed = Press("Free Cash", "No", "Quit", "Yes");
        Assert.Contains("Application quits", printed);
        Assert.DoesNotContain("rewarded video", printed);
    }

    [Fact]
    public void EveryButtonThatCallsPlayButtonSoundPlaysIt()
    {
        // The presses run in sequence on one scene; Home is the only button expected to stay
        // silent.
        foreach (string name in new[] { "Remove Ads", "Privacy Policy", "CANCEL", "More Games", "YES", "Rate Us", "Quit", "No", "Setting", "Home",
            "Free Cash", "Start", "Level 1", "Pistol", "Revolver", "Purchase", "BUY", "Unlock All", "Back", "Store", "Next" })
            Assert.True(Press(name).Contains("Sound: ButtonSound") == (name != "Home"), name);
    }

    [Fact]
    public void TopBarShowsStoredCashOpensStoreAndRewardsFreeCash()
    {
        PlayerPrefs.SetInt(GameConfiguration.gameCashKey, 250);
        // Rebuilding makes the top bar read the cash stored just before.
        MenuScene.Build();
        Assert.Contains("Cash: 250", Press());
        Assert.Contains("Screen: Store ", Press("Store"));
        // 250 plus the 100 reward gives 350; the popup stays open, so a second Yes gives 450 until
        // No closes it.
        Assert.Contains("Cash: 350", Press("Free Cash", "Yes"));
        Assert.Contains("Cash: 450", Press("Yes"));
        Assert.DoesNotContain("Popup:", Press("No"));
    }
}
