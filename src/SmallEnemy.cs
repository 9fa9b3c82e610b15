/*
 * Enemy that chases the object named mainchar with a NavMeshAgent. Within distance it sets agent
 * speed to 0, faces the player and triggers an attack every 2 s, spawning BaseAttack at magicSpawn
 * when isUseMagic is set. Entering a Yakın trigger subtracts the player's atkDmg, with a 1 s hurt
 * cooldown. Death is checked first each frame.
 */
using UnityEngine;
using UnityEngine.AI;

public class SmallEnemy : MonoBehaviour
{
    public Animator anim;
    /// <summary>
    /// Starts at 1, so the first attack comes 1 s after entering range; it isn't reset on leaving,
    /// so leftover time carries over.
    /// </summary>
    float timer = 1;
    public float Health = 100;
    public float Power = 1;
    public GameObject BaseAttack;
    public Transform magicSpawn;
    public NavMeshAgent agent;
    GameObject player;
    float timer1;
    public float distance;
    /// <summary>
    /// Chase speed restored when out of range; SimpleAttack's tsunami lowers it to 1.
    /// </summary>
    public float speed = 3;
    public bool isUseMagic;
    public GameObject death_effect;
    bool isHurt;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("mainchar");
    }

    // Update is called once per frame
    void Update()
    {
        // Destroy is deferred to the end of the frame, so the rest of Update still runs in the
        // frame health reaches 0.
        Death();
        agent.SetDestination(player.transform.position);
        if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) <= distance)
        {
            // Speed, not a cleared path, holds it in place; outside the range it goes back to speed,
            // which the tsunami lowers.
            agent.speed = 0;

            // Within 1.5 units it stops turning and keeps its last facing.
            if (Mathf.Abs(Vector3.Distance(transform.position, player.transform.position)) > 1.5f)
            {
                transform.LookAt(new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z));
            }
            timer += Time.deltaTime;
            if (timer > 2)
            {
                agent.SetDestination(player.transform.position);
                anim.SetTrigger("attack");
                if(isUseMagic)
                {
                    Instantiate(BaseAttack, magicSpawn.position, transform.rotation);
                }
                timer = 0;
                
            }
        }
        else
        {
            agent.speed = speed;
        }
        // After a Yakın hit, further hits are ignored until more than 1 s has passed.
        if(isHurt)
        {
            timer1 += Time.deltaTime;
            if (timer1 > 1)
            {
                isHurt = false;
                timer1 = 0;
            }
        }
    }
    void Death()
    {
        if(Health <= 0)
        {
            Instantiate(death_effect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Yakın") && !isHurt)
        {
            // Damage is read from the Player's Abilities at hit time, so changes to atkDmg apply
            // immediately.
            Health -= GameObject.FindGameObjectWithTag("Player").GetComponent<Abilities>().atkDmg;
            isHurt = true;
        }
    }
}
