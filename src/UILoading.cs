/*
 * Starts loading the scene whose name Init receives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour
{
    public void Init(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
