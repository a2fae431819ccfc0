/*
 * Fades a screen's CanvasGroup in or out and turns button clicks into UIManager navigation.
 * Setting isVisible picks a target alpha and starts a fade. Update then calls FadeAnimation every
 * frame until the alpha comes within 0.01 of the target. At that point the alpha snaps to the
 * target, fading stops and the callback stored by Show or Hide runs. Awake wires the navigation
 * and back buttons once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour
{
    public UIScreenType screenID;
    public List<NavigationPair> ButtonToScreenList;
    public Button backButton;

    [HideInInspector]
    [SerializeField]
    private bool visibility = true;

    public bool isVisible
    {
        get { return visibility; }
        set
        {
            visibility = value;
            if (value == true)
                targetAlpha = 1.0f;
            else
                targetAlpha = 0.0f;

            // The fade restarts even when the value is unchanged; if alpha already equals the
            // target, the next frame ends it at once and still runs the callback.
            isFading = true;
        }
    }
    /// <summary>
    /// Approximate smoothing time in seconds passed to SmoothDamp.
    /// </summary>
    private float timeToFade = .15f;

    private bool isFading = false;
    private float targetAlpha;
    /// <summary>
    /// SmoothDamp velocity carried from frame to frame; it is not reset when a new fade starts.
    /// </summary>
    private float currentVelocity;

    private Action _postFadeAction;

    private CanvasGroup canvasGroup;

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        //bind buttons to screens
        BindButtonsToScreens();

        //bind back button to go back scerrn
        if(backButton != null)
        {
            backButton.onClick.AddListener(() => { UIManager.Instance.GoBack(); });
        }
    }

    private void Update()
    {
        if (isFading)
        {
            FadeAnimation();
        }
    }

    /// <summary>
    /// bind button click to go to next screen
    /// </summary>
    private void BindButtonsToScreens()
    {
        if (ButtonToScreenList.Count == 0)
        {
            return;
        }
        for(int i=0;i<ButtonToScreenList.Count;i++)
        {
            Button tempButton = ButtonToScreenList[i].button;

            // to avoid refrence confusion inside inline function due to loop
            UIScreenType tempScreen = ButtonToScreenList[i].screen;
            tempButton.onClick.AddListener(() => {
                UIManager.Instance.GoToScreen(tempScreen);
            });
        }
    }

    private void FadeAnimation()
    {
        canvasGroup.alpha = Mathf.SmoothDamp(canvasGroup.alpha, targetAlpha, ref currentVelocity, timeToFade);
        // For example, alpha 0.995 against target 1 counts as done, so it snaps to 1 rather than
        // easing forever toward it.
        if (IsApproximately(canvasGroup.alpha, targetAlpha, 0.01f) == true)
        {
            canvasGroup.alpha = targetAlpha;
            isFading = false;
            if(_postFadeAction != null)
            {
                _postFadeAction();
            }
        }
    }

    private bool IsApproximately(float a, float b, float tolerance)
    {
        return (Mathf.Abs(a - b) < tolerance);
    }

    public void Show(Action postFadeAction = null)
    {
        isVisible = true;
        // Raycast blocking changes immediately, so a hiding screen stops taking clicks when the
        // fade starts, not when it ends.
        ToggleInteractivity(true);
        // Stored after the fade is started, but the fade only advances in Update, so the callback
        // is in place before it can fire.
        _postFadeAction = postFadeAction;
        // Raised right away, before the fade has finished.
        OnShow.Invoke();
    }

    public void Hide(Action postFadeAction = null)
    {
        isVisible = false;
        ToggleInteractivity(false);
        _postFadeAction = postFadeAction;
        OnHide.Invoke();
    }

    /// <summary>
    /// Toggle raycast on and off
    /// </summary>
    public void ToggleInteractivity(bool val)
    {
        canvasGroup.blocksRaycasts = val;
    }

    public UnityEngine.Events.UnityEvent OnShow;
    public UnityEngine.Events.UnityEvent OnHide;
}
