using UnityEngine;

public class Destroy : MonoBehaviour
{
    public GameObject gate;
    public GameObject text;
    /// <summary>
    /// Fires every physics step while the player stands inside, so the prompt shows and X is polled
    /// each step; X is read as held, since a key-down lasts one frame and may fall between steps.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            text.SetActive(true);
            // Disabling the cube first stops further trigger callbacks, so each cube adds to the
            // count only once.
            if (gameObject.activeInHierarchy && Input.GetKey(KeyCode.X))
            {
                gameObject.SetActive(false);
                gate.GetComponent<OpenGate>().count += 1;
            }
        }
    }
}
