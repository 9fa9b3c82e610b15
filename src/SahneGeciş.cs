/*
 * Scene transition: on start shows the fade image, fires gel and hides the image after 2 s. When
 * other code sets boosDeath, Update starts Delay2, which waits 2 s, shows the image, fires git and
 * loads the scene named by level after 2 more seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SahneGeciş : MonoBehaviour
{
    public Animator anim;
    public GameObject image;
    public string level;
    [HideInInspector]
    public bool boosDeath;

    private void Start()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        image.SetActive(true);
        anim.SetTrigger("gel");
        yield return new WaitForSeconds(2);
        image.SetActive(false);
    }
    private void Update()
    {
        if(boosDeath)
        {
            print("2");
            StartCoroutine(Delay2(level));
        }
    }
    /// <summary>
    /// level arrives as a parameter, so the coroutine loads the name it was started with.
    /// </summary>
    IEnumerator Delay2(string level)
    {
        yield return new WaitForSeconds(2);
        image.SetActive(true);
        anim.SetTrigger("git");
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(level);
        boosDeath = false;
    }
}
