/*
 * Screen navigator and popup owner for the UI root. On Start it indexes the screen components on
 * direct children by their screenID, keeps the first popup child, and takes a visible screen as
 * the active one. GoToScreen hides the active screen and shows the target in the hide callback,
 * pushing the screen it left onto a history stack that GoBack pops. Popup calls are forwarded to
 * the single stored popup, so they rely on Init having found one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{
    private Dictionary<UIScreenType, UIScreen> screenRefs;
    private UIPopup popup;
    private UIScreen activeScreen;
    private Stack<UIScreenType> historyStack;

    public override void Awake()
    {
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
    }

    private void Init()
    {
        historyStack = new Stack<UIScreenType>();
        screenRefs = new Dictionary<UIScreenType, UIScreen>();
        // Every enum value gets a null entry first, so ShowScreen and HideScreen can index any
        // type without a missing-key error and only test for null.
        foreach (UIScreenType screenType in Enum.GetValues(typeof(UIScreenType)))
        {
            screenRefs.Add(screenType, null);
        }
        Debug.Log("initFirst");
        // With one child or none the scan is skipped, leaving popup and activeScreen null.
        if (transform.childCount <= 1)
        {
            return;
        }

        foreach (Transform child in transform)
        {
            if (child.GetComponent<UIScreen>() != null)
            {
                // A later child with the same screenID replaces an earlier one. A popup is taken
                // only from a child that has no screen component.
                screenRefs[child.GetComponent<UIScreen>().screenID] = child.GetComponent<UIScreen>();
            }
            else if (popup == null && child.GetComponent<UIPopup>() != null)
            {
                popup = child.GetComponent<UIPopup>();
            }
        }
        // If several screens are visible, only one is chosen. If none is visible, activeScreen
        // stays null and the first GoToScreen shows its target without hiding or recording
        // history.
        activeScreen = screenRefs.Where(n => n.Value != null && n.Value.isVisible).Select(n => n.Value).FirstOrDefault();

        Debug.Log("init");
    }

    public void GoToScreen(UIScreenType type)
    {
        if (activeScreen != null)
        {
            // An empty history always records the current screen, even when returning to it;
            // otherwise a move to the same screen is not recorded. Example: MainMenu to
            // LevelSelection pushes MainMenu.
            if (historyStack.Count != 0)
            {
                if (!activeScreen.screenID.Equals(type))
                {
                    historyStack.Push(activeScreen.screenID);
                }
            }
            else
            {
                historyStack.Push(activeScreen.screenID);
            }
            activeScreen.Hide(() => ShowScreen(type));
        }
        else
        {
            ShowScreen(type);
        }
    }

    public void GoBack()
    {
        if (historyStack.Count != 0)
        {
            // The pop happens inside the hide callback, so the stack changes only when the hide
            // completes.
            activeScreen.Hide(() => ShowScreen(historyStack.Pop()));
        }
    }

    public void ShowScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Show();
            activeScreen = screenRefs[type];
        }
        else
        {
            Debug.Log(type.ToString() + " screen is missing from the UI Root");
        }
    }

    public void HideScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Hide();
            // activeScreen is cleared whichever screen was hidden, so the next GoToScreen neither
            // hides nor pushes history.
            activeScreen = null;
        }
    }

    public void ShowPopup(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        popup.Show(type, title, description, buttonparams);
    }

    public void DismissPopup()
    {
        popup.Dismiss();
    }
}
