using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour
{
    [SerializeField]
    private Text txt_Title;

    [SerializeField]
    private Text txt_Description;

    [SerializeField]
    private Button[] buttons;

    /// <summary>
    /// One button for each pair, labelled with its key. Earlier listeners are removed, so a button
    /// runs only the action it is shown with now.
    /// </summary>
    public void Show(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        txt_Title.text = title;
        txt_Description.text = description;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].onClick.RemoveAllListeners();
            GameConfiguration.SetGameObjectStatus(buttons[i].gameObject, i < buttonparams.Length);
            if (i < buttonparams.Length)
            {
                Action action = buttonparams[i].Value;
                buttons[i].GetComponentInChildren<Text>().text = buttonparams[i].Key;
                buttons[i].onClick.AddListener(() => action());
            }
        }
        GameConfiguration.SetGameObjectStatus(gameObject, true);
    }

    public void Dismiss()
    {
        GameConfiguration.SetGameObjectStatus(gameObject, false);
    }
}
