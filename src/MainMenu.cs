/*
 * Menu button handlers. Oyna_btn shows the fade image, fires git and loads HikayeGiriş 2 s later
 * from a coroutine. Cikis_btn quits the built application; in the Editor Application.Quit has no
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Animator anim;
    public GameObject image;
    public void Oyna_btn()
    {
        StartCoroutine(FadeToIntro());
    }

    IEnumerator FadeToIntro()
    {
        image.SetActive(true);
        anim.SetTrigger("git");

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("HikayeGiriş");
    }

    public void Cikis_btn()
    {
        Application.Quit();
    }
}
