/*
 * While the Player stays in this trigger, shows the prompt; holding X disables this cube and adds
 * one to CreatePlatform.count. Once inactive it gets no more stays, so each cube counts once.
 */
using UnityEngine;

public class DestroyCube : MonoBehaviour
{
    public GameObject platform;
    public GameObject text;
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            text.SetActive(true);
            if (gameObject.activeInHierarchy && Input.GetKey(KeyCode.X))
            {
                gameObject.SetActive(false);
                platform.GetComponent<CreatePlatform>().count += 1;
            }
        }
    }
}
