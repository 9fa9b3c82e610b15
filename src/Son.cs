/*
 * Ending sequence. DiyKar fires gel and shows four lines (the first after 2 s, then 4 s apart),
 * then sets diySon 2 s later. Update sees the flag, shows eye, starts Gölge and clears the flag.
 * Gölge plays clip, shows a reply after 2 s, fires git after 2 more and loads MainMenu 2 s later,
 * about 22 s after start.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Son : MonoBehaviour
{
    public GameObject eye;
    public TextMeshProUGUI text;
    bool diySon;
    public Animator anim;

    public AudioClip clip;
    public AudioSource source;

    void Start()
    {
        StartCoroutine(DiyKar());
    }

    private void Update()
    {
        if(diySon)
        {
            eye.SetActive(true);
            StartCoroutine(Gölge());
            // Clearing the flag in the same frame keeps Update from starting Gölge again next
            // frame.
            diySon = false;
        }
    }

    IEnumerator DiyKar()
    {
        
        anim.SetTrigger("gel");
        yield return new WaitForSeconds(2);
        text.text = "Başardım. Tüm elementleri ele geçirdim";

        yield return new WaitForSeconds(4);
        
        text.text = "Artık hazırım.";

        yield return new WaitForSeconds(4);
        
        text.text = "Ve önümde hiç bir engel yok.";

        yield return new WaitForSeconds(4);
        
        text.text = "Dünya'yı yok ettikten sonra benden kötüsü var olmayacak.";

        yield return new WaitForSeconds(2);

        diySon = true;
    }

    IEnumerator Gölge()
    {
        source.PlayOneShot(clip);

        yield return new WaitForSeconds(2);

        text.text = "Öyle mi dersin?";

        yield return new WaitForSeconds(2);

        anim.SetTrigger("git");

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("MainMenu");
        diySon = true;
    }
}
