/*
 * Player standing in the trigger sees the prompt, and holding X disables this cube and adds one to
 * Destroywall.count, which hides the wall at 3; disabling ends further calls.
 */
using UnityEngine;

public class DestroyCubeWall : MonoBehaviour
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
                platform.GetComponent<Destroywall>().count += 1;
            }
        }
    }
}
