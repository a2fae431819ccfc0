using System;
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{
    [SerializeField]
    private Button[] btn_Levels;

    private void Awake()
    {
        for (int i = 0; i < btn_Levels.Length; i++)
        {
            int level = i + 1;
            btn_Levels[i].onClick.AddListener(() => OnLevel(level));
        }
    }

    /// <summary>
    /// Only the unlocked levels can be pressed: the first one, and those up to the stored count,
    /// which the gameplay scene raises.
    /// </summary>
    public void Init()
    {
        int unlockedLevels = Math.Max(1, GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.unlockedLevelsKey));
        for (int i = 0; i < btn_Levels.Length; i++)
        {
            btn_Levels[i].interactable = i < unlockedLevels;
        }
    }

    void OnLevel(int level)
    {
        GameConfiguration.PlayButtonSound();
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.selectedLevelKey, level);
        UIManager.Instance.GoToScreen(UIScreenType.Store);
    }
}
