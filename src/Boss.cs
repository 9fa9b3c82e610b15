/*
 * Runs a boss enemy whose behaviour comes from the water, fire, rock and air flags. Each enabled
 * mode runs every frame, and the modes share timer, timer1 and isAnim. In a mode the NavMeshAgent
 * chases the player, stops within distance to face them, and after a fixed wait picks a random
 * attack. The attack spawns a prefab at once or through Delay. isAnim marks a locked attack that
 * stops chasing and new attacks until timer1 clears it. Melee triggers remove Health at most once
 * per second, and at zero Health the boss destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Boss : MonoBehaviour
{
    public Animator anim;
    public Transform skillSpawner;
    public Transform rockSpawner;
    public GameObject attack1;
    public GameObject attack2;
    public GameObject attack3;
    public NavMeshAgent agent;
    private GameObject player;
    /// <summary>
    /// Starts at 1, so the first water attack comes after 2 seconds in range instead of 3; timer
    /// counts only while the boss is in range and unlocked.
    /// </summary>
    private float timer = 1f;
    private float timer1 = 0f;
    private float timer2 = 0f;
    private float timer3 = 0f;
    /// <summary>
    /// Range, in world units, at which a mode stops chasing and starts attacking.
    /// </summary>
    public float distance;
    public float Health = 100f;
    private bool isAnim = false;
    public bool water;
    public bool fire;
    public bool rock;
    public bool air;
    public float Power = 1f;
    /// <summary>
    /// Which of the fire boss's three waves already spawned during one lock.
    /// </summary>
    private bool firstWaveSpawned;
    private bool secondWaveSpawned;
    private bool thirdWaveSpawned;

    public Transform[] airSpawn;
    public GameObject death_effect;

    /// <summary>
    /// Set by a melee hit and cleared after 1 second by timer3, so overlapping triggers deal damage
    /// only once.
    /// </summary>
    private bool isHurt = false;

    private GameObject bossBar;
    private void Start() {
        player = GameObject.Find("mainchar");
        bossBar = GameObject.Find("BossBar");
    }
    // Update is called once per frame
    void Update()
    {
        bossBar.GetComponent<Slider>().value = Health;
        Death();
        if (water){
            if (!isAnim){
                agent.SetDestination(player.transform.position);
            }
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= distance){
                if (!isAnim){
                    // Setting speed to 0 halts the agent while its destination keeps updating;
                    // leaving range sets speed back to 3 unless the boss is locked.
                    agent.speed = 0f;
                    if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 1){
                        transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                    }
                    timer += Time.deltaTime;
                    if (timer > 3f){
                        // Random.Range with ints excludes the upper bound, so this picks 1, 2 or 3
                        // with equal chance, and exactly one attack runs.
                        int rng = Random.Range(1,4);
                        print(rng);
                        if (rng == 1){
                            Instantiate(attack1,skillSpawner.position,transform.rotation);
                            anim.SetTrigger("attack1");
                            timer = 0f;
                        }
                        if (rng == 2){
                            // Attack 2 locks the water boss for 5 seconds: timer1 below clears
                            // isAnim after that, and meanwhile the boss neither chases nor
                            // attacks.
                            isAnim = true;
                            Instantiate(attack2,skillSpawner.position,transform.rotation);
                            anim.SetTrigger("attack2");
                            timer = 0f;
                        }
                        if (rng == 3){
                            anim.SetTrigger("attack3");
                            // Attack 3 spawns its prefab 0.7 seconds after the trigger, through
                            // Delay's water flag.
                            StartCoroutine(Delay(0.7f ,true, false, false, false, false));
                            timer = 0f;
                        }
                    }
                }
            } else {
                if (!isAnim){
                    agent.speed = 3f;
                }
            }
            if (isAnim){
                timer1 += Time.deltaTime;
                if (timer1 > 5f){
                    isAnim = false;
                    timer1 = 0f;
                }
            }
        }
        if (fire){
            if (!isAnim){
                agent.SetDestination(player.transform.position);
            }
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= distance){
                if (!isAnim){
                    agent.speed = 0f;
                    if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 1){
                        transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                    }
                    timer += Time.deltaTime;
                    if (timer > 2f){
                        int rng = Random.Range(1,4);
                        print(rng);
                        if (rng == 1){
                            Instantiate(attack1,skillSpawner.position,transform.rotation);
                            anim.SetTrigger("attack1");
                            timer = 0f;
                        }
                        // Fire attack 2 only starts the lock; the waves below spawn its prefabs.
                        if (rng == 2){
                            isAnim = true;
                            anim.SetTrigger("attack3");
                            timer = 0f;
                        }
                        if (rng == 3){
                            anim.SetTrigger("attack2");
                            StartCoroutine(Delay(1.1f, false, true, false, false, false));
                            timer = 0f;
                        }
                    }
                }
            } else {
                if (!isAnim){
                    agent.speed = 3f;
                }
            }
            if (isAnim){
                timer1 += Time.deltaTime;
                // During the 6 second lock, waves of 10 attack3 objects spawn at 1.5, 3 and 4.5
                // seconds. timer1 stays past each mark for many frames, so the wave flags are what
                // keep each wave to a single spawn.
                if (timer1 > 1.5f && firstWaveSpawned == false){
                    for (int i = 0; i < 10; i++){
                         // Offsets use the int Random.Range, so x and z each shift by a whole
                         // number from -10 to 9 around the boss, at its height.
                         Instantiate(attack3, new Vector3(transform.position.x + Random.Range(-10,10), transform.position.y, transform.position.z + Random.Range(-10,10)),Quaternion.identity );
                    }
                    firstWaveSpawned = true;
                }
                if (timer1 > 3f && secondWaveSpawned == false){
                    for (int i = 0; i < 10; i++){
                         Instantiate(attack3, new Vector3(transform.position.x + Random.Range(-10,10), transform.position.y, transform.position.z + Random.Range(-10,10)),Quaternion.identity );
                    }
                    secondWaveSpawned = true;
                }
                if (timer1 > 4.5 && thirdWaveSpawned == false){
                    for (int i = 0; i < 10; i++){
                         Instantiate(attack3, new Vector3(transform.position.x + Random.Range(-10,10), transform.position.y, transform.position.z + Random.Range(-10,10)),Quaternion.identity );
                    }
                    timer2 = 0f;
                    thirdWaveSpawned = true;
                }
                // Clearing the three wave flags together with the lock lets the next lock spawn
                // all three waves again.
                if (timer1 > 6f){
                    isAnim = false;
                    firstWaveSpawned=false;secondWaveSpawned=false;thirdWaveSpawned=false;
                    timer1 = 0f;
                }
            }
        }
        if (rock){
            if (!isAnim){
                anim.SetBool("run", true);
                agent.SetDestination(player.transform.position);
            }
            // Ranged attacks happen only between 3 units and distance; closer than 3 units, the
            // melee block below takes over.
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= distance && Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 3){
                if (!isAnim){
                    agent.speed = 0f;
                    // Each ranged frame sets timer2 to 2, so on stepping into melee range the
                    // first melee attack comes after 1 second rather than 3.
                    timer2 = 2f;
                    anim.SetBool("run", false);
                    if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 1){
                        transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                    }
                    timer += Time.deltaTime;
                    if (timer > 2f){
                        // Range(1,3) yields 1 or 2. Attack 2 spawns at rockSpawner after 1 second.
                        // Attack 1 spawns at skillSpawner after 0.7 seconds and locks the boss for
                        // 3.
                        int rng = Random.Range(1,3);
                        print(rng);
                        if (rng == 1){
                            anim.SetTrigger("attack2");
                            StartCoroutine(Delay(1f,false, false, false, true, false));
                            timer = 0f;
                        }
                        if (rng == 2){
                            isAnim = true;
                            anim.SetTrigger("attack1");
                             StartCoroutine(Delay(0.7f,false, false, true, false, false));
                            timer = 0f;
                        }
                    }
                }
            } 
            else {
                // Inside 3 units this branch also runs and sets speed to 3, but the melee block
                // right after sets it back to 0 in the same frame when the boss is unlocked.
                if (!isAnim){
                    agent.speed = 3f;
                }
            }
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= 3){
                if (!isAnim){
                    agent.speed = 0f;
                    transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                    anim.SetBool("run", false);
                    timer2 += Time.deltaTime;
                    // Melee only fires an animation trigger every 3 seconds; it spawns no prefab
                    // here.
                    if (timer2 > 3f){
                        anim.SetTrigger("attack3");
                        timer2 = 0f;
                    }
                }
            }
            if (isAnim){
                timer1 += Time.deltaTime;
                if (timer1 > 3f){
                    isAnim = false;
                    timer1 = 0f;
                }
            }
        }
        if (air){
            if (!isAnim){
                agent.SetDestination(player.transform.position);
            }
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= distance){
                if (!isAnim){
                    agent.speed = 0f;
                    if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 1){
                        transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
                    }
                    timer += Time.deltaTime;
                    if (timer > 2.5){
                        int rng = Random.Range(1,4);
                        print(rng);
                        if (rng == 1){
                            Instantiate(attack1,skillSpawner.position,transform.rotation);
                            anim.SetTrigger("attack1");
                            timer = 0f;
                        }
                        if (rng == 2){
                             // One attack2 object spawns at each airSpawn point with that point's
                             // rotation. An empty array spawns none, but the animation still
                             // plays.
                             for (int i = 0; i < airSpawn.Length; i++){
                                Instantiate(attack2,airSpawn[i].position,airSpawn[i].rotation);
                            }
                            anim.SetTrigger("attack2");
                            timer = 0f;
                        }
                        if (rng == 3){
                            anim.SetTrigger("attack3");
                            StartCoroutine(Delay(0.7f, false, false, false, false, true));
                            timer = 0f;
                        }
                    }
                }
            } else {
                if (!isAnim){
                    agent.speed = 3f;
                }
            }
            if (isAnim){
                timer1 += Time.deltaTime;
                if (timer1 > 5f){
                    isAnim = false;
                    timer1 = 0f;
                }
            }
        }
        if (isHurt){
                timer3 += Time.deltaTime;
                if (timer3 > 1f){
                    isHurt = false;
                    timer3 = 0f;
                }
        }
    }
    /// <summary>
    /// Waits the given seconds, then spawns each flagged attack. If the boss is destroyed first
    /// the coroutine stops and nothing spawns.
    /// </summary>
    IEnumerator Delay(float seconds ,bool water, bool fire, bool rock1, bool rock2, bool air){
        yield return new WaitForSeconds(seconds);
        // The parameters water, fire and air hide the fields of the same name, so only the
        // arguments choose what spawns; several true flags spawn several prefabs.
        if (water){
            Instantiate(attack3, skillSpawner.position, transform.rotation);
        }
        if (fire){
            Instantiate(attack2,new Vector3(transform.position.x,transform.position.y + 0.5f,transform.position.z),Quaternion.identity);
        }
        if (rock1){
            Instantiate(attack1,skillSpawner.position,transform.rotation);
        }
        if (rock2){
            Instantiate(attack2,rockSpawner.position,transform.rotation);
        }
        if (air){
            Instantiate(attack3,new Vector3(transform.position.x,transform.position.y + 0.5f,transform.position.z),Quaternion.identity);
        }
    }


    //Death Function
    private void Death(){
        if (Health <= 0){
            Instantiate(death_effect,transform.position,Quaternion.identity);
            // Looks up the object named SahneGeciş and sets boosDeath on its SahneGeciş component
            // before the boss is destroyed.
            GameObject.Find("SahneGeciş").GetComponent<SahneGeciş>().boosDeath = true;
            Destroy(this.gameObject);
        }
    }
    
    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Yakın")){
            if (!isHurt){
                // Damage is the atkDmg of the Player-tagged object's Abilities at hit time. With
                // the base 40, a 100-Health boss falls on the third hit; in titan form at 70, it
                // falls on the second.
                Health -= GameObject.FindGameObjectWithTag("Player").GetComponent<Abilities>().atkDmg;
                isHurt = true;
            }
        }
    }
}
