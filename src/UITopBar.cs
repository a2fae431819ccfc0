/*
 * Top bar showing the player's cash, with buttons for the store and for free cash. The store
 * button navigates to the Store screen. The free-cash button opens a two-button popup whose "Yes"
 * starts a rewarded video. The video's callback adds 100 to the stored cash and refreshes the
 * display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITopBar : MonoBehaviour
{
    [SerializeField]
    private Button btn_Store;

    [SerializeField]
    private Button btn_FreeCash;

    [SerializeField]
    private Text txt_CashInHand;

    [SerializeField]
    private ParticleSystem spendCurrenyParticles;

    private void Awake()
    {
        btn_Store.onClick.AddListener(OnStore);
        btn_FreeCash.onClick.AddListener(OnFreeCash);
    }

    private void Start()
    {
        InitCashInHand();
    }
    void OnStore()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.GoToScreen(UIScreenType.Store);
    }

    void OnFreeCash()
    {
        GameConfiguration.PlayButtonSound();
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Watch Ad", "Would you like to watch Ad to get 100 free cash.",
            new KeyValuePair<string, Action>("Yes", () =>
            {
                //show rewarded ad here
                IntegrationManager.Instance.ShowRewardedVideo(OnRewardedCallBack);
            }),
            new KeyValuePair<string, Action>("No", () => {
                UIManager.Instance.DismissPopup();
            })
            );
    }

    /// <summary>
    /// Updates the cash txt in the Top bar
    /// </summary>
    public void InitCashInHand()
    {
        // Reads the stored value on every call rather than caching it.
        txt_CashInHand.text = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey).ToString();

        // Every refresh, including the first one from Start, emits 15 particles and plays the
        // sound.
        spendCurrenyParticles.Emit(15);
        spendCurrenyParticles.GetComponent<AudioSource>().Play();
    }

    private void OnRewardedCallBack()
    {
        int currentCash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);
        // For example, 250 stored becomes 350, is saved, then shown.
        currentCash += 100;
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, currentCash);
        InitCashInHand();
    }
}
