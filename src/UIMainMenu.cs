/*
 * Main menu controller. Awake attaches one handler to each of seven serialized buttons, and every
 * handler first plays the shared button sound. Most handlers either move to another screen through
 * UIManager or open its two-button popup, passing label/action pairs whose actions run when
 * tapped. Cancel and no paths end in OnNo, which closes the popup. Ad placements are requested
 * after opening settings, after a declined more-games popup, and when the quit popup opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour
{
    [SerializeField]
    Button btn_RemoveAds, btn_PrivacyPolicy, btn_Start, btn_MoreGames, btn_RateUs, btn_Setting, btn_Quit;

    [SerializeField]
    string playStoreAccountID;

    /// <summary>
    /// Listeners are added in Awake, so all seven button references must be assigned in the
    /// inspector before this runs; a missing one stops the wiring at that button.
    /// </summary>
    private void Awake()
    {
        btn_RemoveAds.onClick.AddListener(OnRemoveAds);
        btn_PrivacyPolicy.onClick.AddListener(OnPrivacyPolicy);
        btn_Start.onClick.AddListener(OnStart);
        btn_MoreGames.onClick.AddListener(OnMoreGames);
        btn_RateUs.onClick.AddListener(OnRateUs);
        btn_Setting.onClick.AddListener(OnSetting);
        btn_Quit.onClick.AddListener(OnQuit);
    }
    void OnRemoveAds()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Remove Ads", "Would you like to purchase ads free version of this game.",
           new KeyValuePair<string, Action>("Yes", () => {
               
               // The purchase callback receives no product ID, so the ID is passed again to
               // OnItemPurchased. The No action dismisses without the click sound that OnNo plays.
               IntegrationManager.Instance.PurchaseProduct("remove_ads", () => {
                   OnItemPurchased("remove_ads");
               });
           }),
                       new KeyValuePair<string, Action>("No", () => { UIManager.Instance.DismissPopup(); }));
    }
    /// <summary>
    /// Only the remove_ads ID is recognised, and any other ID is ignored. The flag is written under
    /// two keys, as the int 1 and as the string "true", so code reading either form sees the
    /// purchase.
    /// </summary>
    void OnItemPurchased(string _productID)
    {

        if (_productID.Equals("remove_ads"))
        {
            PlayerPrefs.SetInt("remove_ads", 1);
            PlayerPrefs.SetString("RemoveAds", "true");
        }
    }
    void OnPrivacyPolicy()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "PRIVACY POLICY", "Please Review Our privacy Policy!",
           new KeyValuePair<string, Action>("YES", OnYesPrivacy),
                       new KeyValuePair<string, Action>("CANCEL", OnNo));
    }
    void OnYesPrivacy()
    {
        Application.OpenURL("https://sites.google.com/view/solsabex-games/home");
        OnNo();
    }
    void OnStart()
    {
        GameConfiguration.PlayButtonSound();
        // The level selection is initialised before the switch, which may wait until the main
        // menu's hide finishes.
        FindObjectOfType<UILevelSelection>().Init();
        UIManager.Instance.GoToScreen(UIScreenType.LevelSelection);
    }
    void OnMoreGames()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "MORE GAMES", "Play More Action Games By Solsabex?",
                   new KeyValuePair<string, Action>("YES", OnYesMoreGames),
                               new KeyValuePair<string, Action>("CANCEL", () => { OnNo(); IntegrationManager.Instance.AdsPlacement(eventcall.MAIN_MENU_MORE_GAMES); }));
    }
    void OnYesMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
        OnNo();
    }
    void OnRateUs()
    {
        Debug.Log("rate");
        GameConfiguration.PlayButtonSound();
        // Rating goes through its own singleton popup, not UIManager's two-button popup.
        RateUS_Popup.instance.RateUS();
    }
    void OnSetting()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.Setting);
        IntegrationManager.Instance.AdsPlacement(eventcall.SETTING);
    }
    void OnQuit()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Confirmation", "Are You Sure! \n \n You Want To Quit From Game?",
                   new KeyValuePair<string, Action>("Yes", OnYes),
                               new KeyValuePair<string, Action>("No", OnNo));
        // The exit ad placement is requested as soon as the confirmation opens, before the player
        // answers.
        IntegrationManager.Instance.AdsPlacement(eventcall.EXIT);
    }
    void OnYes()
    {
        GameConfiguration.PlayButtonSound();
        Application.Quit();
    }
    /// <summary>
    /// Shared close action for popups: plays the click sound, then dismisses. OnYesPrivacy and
    /// OnYesMoreGames call it after opening their link, so the popup closes once the page is
    /// launched.
    /// </summary>
    void OnNo()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.DismissPopup();
    }
}
