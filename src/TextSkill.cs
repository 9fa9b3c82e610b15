/*
 * Shows ability unlock messages. At Start, for each of air, fire and water that is set, shows its
 * key message for 3 s, in that order; for example, air and water give E for 0–3 s and Q for 3–6 s.
 * Update separately clears the R message OpenGate writes, once it has been shown more than 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TextSkill : MonoBehaviour
{
    public TextMeshProUGUI text;

    public bool air;
    public bool fire;
    public bool water;
    public bool rock;
    float timer;

    private void Start()
    {
        // The flags are passed by value, so changing them after Start doesn't affect the running
        // coroutine.
        StartCoroutine(delay(air, fire, water));
    }

    IEnumerator delay(bool air, bool fire, bool water)
    {
        if (air)
        {
            text.text = "(E yeteneği açıldı)";
            yield return new WaitForSeconds(3);
            text.text = "";
        }
        if (fire)
        {
            text.text = "(W yeteneği açıldı)";
            yield return new WaitForSeconds(3);
            text.text = "";
        }
        if (water)
        {
            text.text = "(Q yeteneği açıldı)";
            yield return new WaitForSeconds(3);
            text.text = "";
        }
        
    }

    private void Update()
    {
        // Exact text match: while any other text is shown, timer neither advances nor resets.
        if(text.text == "(R yeteneği açıldı)")
        {
            timer += Time.deltaTime;
            if(timer > 3)
            {
                text.text = "";
                timer = 0;
            }
        }
    }
}
