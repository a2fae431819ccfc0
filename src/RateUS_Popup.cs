/*
 * Shows a two-button rating popup through UIManager. Yes opens the store page built from
 * Application.identifier, then closes the popup; No only closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;

    private void Awake()
    {
        // Set in Awake, so it stays null until the first frame runs.
        instance = this;
    }

    public void RateUS()
    {
        UIManager.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Rate Us", "Enjoying the game? Please rate us on the store.",
            new KeyValuePair<string, Action>("Yes", () =>
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                UIManager.Instance.DismissPopup();
            }),
            new KeyValuePair<string, Action>("No", () => { UIManager.Instance.DismissPopup(); }));
    }
}
