/*
 * Restart reloads the scene named by thisScene; ReturnToMain loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartMenu : MonoBehaviour
{
    public string thisScene;

    public void Restart()
    {
        SceneManager.LoadScene(thisScene);
    }

    public void ReturnToMain()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
