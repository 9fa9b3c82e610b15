/*
 * Gate opened by two Destroy cubes. When count reaches 2, open stays true, the gate deactivates
 * itself, grants the Player's earth ability and writes the R unlock text that TextSkill later
 * clears. Entering or leaving the trigger shows or hides the prompt.
 */
using TMPro;
using UnityEngine;

public class OpenGate : MonoBehaviour
{
    public GameObject text;
    public TextMeshProUGUI skilltext;

    public int count;
    public bool open;


    private void Update()
    {
        if (count == 2)
        {
            open = true;
        }
        if (open)
        {
            // Deactivating stops further Update calls, so the two lines after it run only in this
            // one frame.
            gameObject.SetActive(false);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Abilities>().earth = true;
            skilltext.text = "(R yeteneği açıldı)";
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        text.SetActive(true);
    }

    private void OnTriggerExit(Collider other)
    {
        text.SetActive(false);
    }

}
