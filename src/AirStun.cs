/*
 * Stuns the player when this object's particles hit a Player-tagged object. It disables that
 * object's Control and spawns a stun effect once, then after 3 seconds re-enables Control on the
 * object named mainchar found at Start. While a stun runs, further particle hits are ignored.
 */
using UnityEngine;

public class AirStun : MonoBehaviour
{
    public GameObject stunEffect;
    private bool stun = false;
    private GameObject player;
    private float timer = 0f;

    private void Start() {
        player = GameObject.Find("mainchar");
    }
    private void Update() {
        if (stun){
            timer += Time.deltaTime;
            if (timer > 3f){
                player.GetComponent<Control>().enabled = true;
                stun = false;
                timer = 0f;
            }
        }
    }
    private void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Player")){
            if (!stun){
                other.GetComponent<Control>().enabled = false;
                Instantiate(stunEffect, other.transform.position, Quaternion.identity);
                stun = true;
            }
        }
    }


}
