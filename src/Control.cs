/*
 * Click-to-move player controller. A left click on ground that isn't under an enemy turns the
 * player toward the point, drops a ControlCheck marker and runs forward each frame. A right click
 * does the same as a faster dash. Two left clicks on an enemy within a second start a lunge toward
 * an AttackCheck marker. The flags isRun, isAttack, dash and dash1 keep these modes from
 * overlapping. OnTriggerEnter ends each mode when its marker, a Wall or a Gate is reached,
 * restoring speed from speedTutucu.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    /// <summary>
    /// hit1 receives the ground hit under the cursor and hit2 the enemy hit; both are overwritten
    /// by each raycast in Update.
    /// </summary>
    RaycastHit hit1, hit2;
    public LayerMask ground;
    public LayerMask enemy;
    public float speed;
    public GameObject controlCheck;
    public GameObject attackCheck;
    public GameObject mouseEffect;
    public Animator animator;
    [HideInInspector]public bool isRun, isAttack, isMagic;
    public AudioClip atkSound, dashSound;
    float timer, timer1,timer2,timer3;
    Rigidbody rb;
    /// <summary>
    /// Copy of the Inspector speed taken in Start; dash and attack set speed to 15, and every stop
    /// path in OnTriggerEnter copies this back.
    /// </summary>
    float speedTutucu;
    public float CamHeight;
    /// <summary>
    /// firstclick arms a double click on an enemy for 1 s; secondclick then blocks another attack
    /// for 1.5 s.
    /// </summary>
    bool firstclick, secondclick;
    Quaternion quaternion;
    /// <summary>
    /// dash is the 1-second right-click cooldown; dash1 stays set until the dash ends at its marker
    /// or a wall, and blocks plain moves and attacks meanwhile.
    /// </summary>
    bool dash, dash1;

    void Start()
    {
        speedTutucu = speed;
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        Ray cursorRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The enemy raycast must miss, so clicking an enemy goes to the attack path instead of
        // moving; moves are refused mid-dash or mid-attack.
        if (Physics.Raycast(cursorRay, out hit1, float.MaxValue, ground) && Input.GetMouseButtonDown(0) && !Physics.Raycast(cursorRay, out hit2, float.MaxValue, enemy) && !dash1 && !isAttack)
        { 
            Destroy(Instantiate(mouseEffect, hit1.point, Quaternion.identity), 4f);
            transform.LookAt(new Vector3(hit1.point.x, hit1.point.y + 1, hit1.point.z));
            // Arriving at this marker (tag ControlCheck) in OnTriggerEnter is what stops the run, so
            // it stays until then.
            Instantiate(controlCheck, hit1.point, Quaternion.identity);
            animator.SetBool("run", true);
            isRun = true;
        }
        if (Physics.Raycast(cursorRay, out hit1, float.MaxValue, ground) && Input.GetMouseButtonDown(1) && !Physics.Raycast(cursorRay, out hit2, float.MaxValue, enemy) && !dash && !isAttack)
        {
            // Hides Cube.003, shows DashEffect, makes the body kinematic and the collider a
            // trigger for the dash; OnTriggerEnter undoes all four when it stops.
            GetComponent<AudioSource>().PlayOneShot(dashSound);
            transform.Find("Cube.003").gameObject.SetActive(false);
            transform.Find("DashEffect").gameObject.SetActive(true);
            rb.isKinematic = true;
            transform.GetComponent<Collider>().isTrigger = true;
            
            Destroy(Instantiate(mouseEffect, hit1.point, Quaternion.identity), 4f);
            transform.LookAt(new Vector3(hit1.point.x, hit1.point.y + 1, hit1.point.z));
            Instantiate(controlCheck, hit1.point, Quaternion.identity);
            speed = 15;
            dash = true;
            dash1 = true;
            isRun = true;
        }
        // Right click needs only !dash, so after this 1 s a new dash can begin even while dash1
        // still shows the last one travelling.
        if(dash)
        {
            timer2 += Time.deltaTime;
            if(timer2 > 1)
            {
                dash = false;
                timer2 = 0;
            }
        }
        // Translate uses local forward, which LookAt pointed at the clicked spot, so the player
        // moves straight to the marker.
        if (isRun)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);

        // Camera sits 1 + CamHeight above and 4 units behind on world z, only its position is
        // changed.
        Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y + 1+CamHeight, transform.position.z - 4f);

        // The first enemy click only arms firstclick; because of else-if, the attacking click must
        // come on a later frame. Example: a click at 0 s and another at 0.8 s attack, while a
        // second click at 1.2 s finds the flag cleared and just arms it again.
        if (Physics.Raycast(cursorRay, out hit2, float.MaxValue, enemy) && Input.GetMouseButtonDown(0) && !firstclick)
        {
            firstclick = true;
        }
        else if (firstclick && Physics.Raycast(cursorRay, out hit2, float.MaxValue, enemy) && Input.GetMouseButtonDown(0) && !secondclick && !dash1)
        {
            transform.LookAt(new Vector3(hit2.point.x, transform.position.y, hit2.point.z));
            // Marker sits at the enemy point but at the player's height, matching the flat LookAt
            // above; it is destroyed after 7 s if never reached.
            Destroy(Instantiate(attackCheck, new Vector3(hit2.point.x, transform.position.y, hit2.point.z), Quaternion.identity), 7f);
            speed = 15;
            animator.SetBool("run", false);
            animator.SetTrigger("attack");
            isAttack = true;
            isRun = false;

            secondclick = true;
            firstclick = false;
        }
        if (firstclick)
        {
            timer += Time.deltaTime;
            if (timer > 1)
            {
                firstclick = false;
                timer = 0f;
            }
        }
        if (secondclick)
        {
            timer1 += Time.deltaTime;
            if (timer1 > 1.5f)
            {
                secondclick = false;
                timer1 = 0f;
            }
        }
        // isRun is cleared when an attack starts and both move paths require !isAttack, so only
        // this Translate drives the lunge.
        if(isAttack)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);


        // When a new click adds a second marker, one of those found (the first returned) is
        // destroyed, so a single marker is left.
        GameObject[] check = GameObject.FindGameObjectsWithTag("ControlCheck");
        if (check.Length >=2)
        {
            Destroy(check[0]);
        }

        GameObject[] mouse = GameObject.FindGameObjectsWithTag("MouseEffect");
        if (mouse.Length >=2)
        {
            Destroy(mouse[0]);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Reaching the move or dash marker ends both: restores the mesh, physics, flags, speed and
        // clears the attack triggers.
        if (other.CompareTag("ControlCheck"))
        {
                transform.Find("Cube.003").gameObject.SetActive(true);
                transform.Find("DashEffect").gameObject.SetActive(false);
                rb.isKinematic = false;
                transform.GetComponent<Collider>().isTrigger = false;
                dash1 = false;
                isRun = false;
                isAttack = false;
                speed = speedTutucu;
                animator.SetBool("run", false);
                animator.ResetTrigger("attack");
                animator.ResetTrigger("attackbitiriş");
            Destroy(other.gameObject);
        }
        // Reaching the attack marker plays the hit sound and fires the finishing trigger; dash1
        // and the run bool are left as they were.
        if (other.CompareTag("AttackCheck"))
        {
            GetComponent<AudioSource>().PlayOneShot(atkSound);
            animator.SetTrigger("attackbitiriş");
            rb.isKinematic = false;
            transform.GetComponent<Collider>().isTrigger = false;
            isRun = false;
            isAttack = false;
            speed = speedTutucu;
            Destroy(other.gameObject);
        }
        // && binds tighter than ||, so a Wall contact always ends movement while a Gate contact
        // does so only while dash is set.
        if(other.CompareTag("Wall") || other.CompareTag("Gate") && dash)
        {
            dash = false;
            dash1 = false;
            transform.Find("Cube.003").gameObject.SetActive(true);
            transform.Find("DashEffect").gameObject.SetActive(false);
            rb.isKinematic = false;
            transform.GetComponent<Collider>().isTrigger = false;
            isRun = false;
            isAttack = false;
            speed = speedTutucu;
            animator.SetBool("run", false);
        }
    }
}
