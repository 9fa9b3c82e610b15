/*
 * Intro sequence: fires the fade-in trigger gel, shows seven subtitle lines (the first after 2 s,
 * then 4 s apart), fires git and loads level1. The waits add up to 30 s. WaitForSeconds follows
 * Time.timeScale, so any pause stretches the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Giriş : MonoBehaviour
{
    public TextMeshProUGUI text;
    public Animator anim;

    void Start()
    {
        StartCoroutine(Altyazı());
    }

    IEnumerator Altyazı()
    {
        anim.SetTrigger("gel");

        yield return new WaitForSeconds(2);

        text.text = "Bu Dünya artık canımı sıkmaya başladı.";

        yield return new WaitForSeconds(4);

        text.text = "Artık insanlar benden beter.";

        yield return new WaitForSeconds(4);

        text.text = "Hiç kimse benden yani Astaroth'dan kötü olamaz. Hele ki insanlar...";

        yield return new WaitForSeconds(4);

        text.text = "Dünya'nın sonu gelmeli. Hem de benim elimden.";

        yield return new WaitForSeconds(4);

        text.text = "Ama bunu şu anki gücümle yapamam.";

        yield return new WaitForSeconds(4);

        text.text = "Bilinen 4 elementin gücüne ihtiyacım var.";

        yield return new WaitForSeconds(4);

        text.text = "Başlayalım o halde.";

        yield return new WaitForSeconds(2);

        // git fires 2 s after the last line, and the scene loads 2 s later.
        anim.SetTrigger("git");

        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("level1");
    }
}
