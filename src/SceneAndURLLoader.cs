using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{
    MenuPause m_PauseMenu;

    void Awake()
    {
        // MenuPause must be on this object or a child, or SceneLoad fails on a null reference.
        m_PauseMenu = GetComponentInChildren<MenuPause>();
    }

    public void SceneLoad(string sceneName)
    {
        m_PauseMenu.Retomar();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
