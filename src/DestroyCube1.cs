/*
 * Same prompt-and-X flow as the other cubes, but each disabled cube adds one to a Destroywall
 * count; inactive objects get no further OnTriggerStay, so no cube counts twice.
 */
using UnityEngine;

public class DestroyCube1 : MonoBehaviour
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
