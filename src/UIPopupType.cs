/// <summary>
/// Names the popup layouts that callers pass to UIManager.ShowPopup.
/// </summary>
public enum UIPopupType
{
    TwoButtonPopup
}
