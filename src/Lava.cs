/*
 * Any Player-tagged collider entering the lava sets its Abilities health to 0.
 */
using UnityEngine;

public class Lava : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Abilities>().Health = 0;
        }
    }
}
