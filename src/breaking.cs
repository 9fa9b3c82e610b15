/*
 * Each trigger entry by a Player-tagged collider plays sound on the parent AudioSource and
 * subtracts damage from that collider's Abilities Health.
 */
using UnityEngine;

public class breaking : MonoBehaviour
{
    public float damage;
    public AudioClip sound;
    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")){
            GetComponentInParent<AudioSource>().PlayOneShot(sound);
            other.GetComponent<Abilities>().Health -= damage;
        }
    }
}
