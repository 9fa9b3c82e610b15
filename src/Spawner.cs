/*
 * On the first trigger entry by any collider, spawns creature at this object's position and
 * rotation. A boss spawner also shows both boss bars and sets isPlay on its BossFightMusic.
 * isSpawned makes it one-shot; with both small and boss set, only the small branch runs, because
 * it sets isSpawned first.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject creature;
    public bool isSpawned;
    public bool boss, small;
    public GameObject bossBar;
    public GameObject bossBar1;

    private void OnTriggerEnter(Collider other)
    {
        if (small && !isSpawned)
        {
            Instantiate(creature, transform.position, transform.rotation);
            isSpawned = true;
        }
        if (boss && !isSpawned)
        {
            bossBar.SetActive(true);
            bossBar1.SetActive(true);
            Instantiate(creature, transform.position, transform.rotation);
            isSpawned = true;
            GetComponent<BossFightMusic>().isPlay = true;
        }
        
    }
}
