/*
 * Escape toggles between pause and resume unless isGameOver is set. Pausing disables the player's
 * Control, sets timeScale to 0, shows the menu and pauses the music; resume reverses each step.
 * Update still runs at timeScale 0, which lets Escape resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    private bool isGamePaused = false;
    private bool isGameOver = false;

    public GameObject pauseMenu_obj;

    public GameObject player;
    public AudioSource music;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && isGameOver == false)
        {
            if (isGamePaused == false)
            {
                pause();
            }
            else if (isGamePaused == true)
            {
                resume();
            }
        }
    }

    public void pause()
    {
        player.GetComponent<Control>().enabled = false;
        // At 0, Time.deltaTime-based movement and WaitForSeconds coroutines stop; disabling
        // Control also stops its click reading.
        Time.timeScale = 0f;
        isGamePaused = true;
        pauseMenu_obj.SetActive(true);
        music.Pause();
    }

    public void resume()
    {
        player.GetComponent<Control>().enabled = true;
        Time.timeScale = 1f;
        isGamePaused = false;
        pauseMenu_obj.SetActive(false);
        music.UnPause();
    }

    public void openMainMenu()
    {
        // timeScale persists across scene loads, so it is reset to 1 before MainMenu loads from a
        // paused game.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }
}
