/*
 * Pairs a button with the screen type it leads to.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class NavigationPair
{
    public Button button;
    public UIScreenType screen;
}
