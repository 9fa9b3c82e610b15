/*
 * While any collider stays in its trigger, turns toward the Player and fires a projectile after 1
 * s of contact, then every 3.5 s; time outside contact doesn't count.
 */
using UnityEngine;

public class EyeOfShooting : MonoBehaviour
{
    public GameObject projectile;
    public float timer =1;
    

    private void OnTriggerStay(Collider other)
    {
        timer -= Time.deltaTime;
        transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
        if (timer <=0)
        {
            Instantiate(projectile, transform.position, transform.rotation);
            timer = 3.5f;
        }
    }
}
