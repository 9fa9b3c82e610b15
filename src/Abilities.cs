/*
 * Runs the player's four elemental skills, their cooldowns, health and death. Start turns the
 * element flags into health, regen, damage and a cooldown-reduction percentage. Update refreshes
 * the health slider, polls each skill key, checks death and runs titan form, then ticks cooldowns,
 * input locks and regeneration. A skill fires only when its element flag and its ready flag are
 * both true. Casting clears the ready flag, and Update counts the cooldown down before setting the
 * flag again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Abilities : MonoBehaviour
{
    /// <summary>
    /// Base cooldowns in seconds for the Q (w), W (f), E (a) and R (e) skills, before the CDR
    /// percentage is taken off.
    /// </summary>
    public float w = 15f;
    public float f = 4f;
    public float a = 5f;
    public float e = 60f;

    public float titantimer = 15f;
    public float titanHealth = 750f;
    public float titanDmg = 70f;
    public bool water;
    public bool fire;
    public bool air;
    public bool earth;
    //skill's
    public GameObject waterskill_obj;
    public GameObject fireskill_obj;
    public GameObject airskill_obj;
    public GameObject earthskill_obj;
    public Transform SkillShot;

    private RaycastHit hit;
    public LayerMask ground;
    //skill's end

    //death's
    public GameObject death_effect;
    public AudioClip deathSound;
    //death's end

    private float wc;
    private float fc;
    private float ac;
    private float ec;
    //Char Attribute's
    private float startHealth;
    private float startDmg;
    public float Health = 100f;
    public float HealthRegen = 0.5f;
    public float atkDmg = 40f;
    public float CDR = 0f;

    //Titan Aspect
    public GameObject player;
    public Vector3 titanScale;
    public bool titanform = false;
    //Titan Aspect End

    //Skills Ready
    public bool isWSReady = true;
    public bool isFSReady = true;
    public bool isASReady = true;
    public bool isESReady = true;

    public GameObject RestartMenu;
    public Animator anim; 
    private bool waterAnim = false;
    private bool fireAnim = false;
    private bool airAnim = false;
    private float timer = 0f;
    private float fireTimer = 0f;
    private float airTimer = 0f;

    public GameObject charBar;
    /// <summary>
    /// Start sets the base stats, then adds one bonus set chosen by the element flags. The first
    /// matching branch wins, so water with fire but no air, or earth alone, keeps the base stats.
    /// </summary>
    public void Start()
    {
        // startHealth is both the slider maximum and the cap that the regen block clamps Health
        // to.
        startHealth = 100f;
        Health = 100f;
        HealthRegen = 0.5f;
        atkDmg = 40f;
        CDR = 1f;
        if (water && fire && air && earth){
            startHealth += 200f;
            Health += 200f;
            HealthRegen += 2.5f;
            atkDmg += 20f;
            CDR += 44f;
        } else if (water && fire && air){
            startHealth += 150f;
            Health += 150f;
            HealthRegen += 1.5f;
            atkDmg += 15f;
            CDR += 29f;
        } else if (air && fire){
            startHealth += 75f;
            Health += 75f;
            HealthRegen += 1f;
            atkDmg += 10f;
            CDR += 14f;
        } else if (air){
            startHealth += 50f;
            Health += 50f;
            HealthRegen += 0.5f;
            atkDmg += 5f;
            CDR += 9f;
        }
        startDmg = atkDmg;
        // Each cooldown is its base minus CDR percent of it. With all four elements CDR is 45, so
        // w gives 15 - 6.75 = 8.25 seconds; with no bonus CDR is 1, so w gives 14.85.
        wc = w - ( w * CDR / 100) ; //15
        fc = f - ( f * CDR / 100) ; //4
        ac = a - ( a * CDR / 100); //5
        ec = e - ( e * CDR / 100 ); //60 
    }
    public void Update()
    {
        charBar.GetComponent<Slider>().maxValue = startHealth;
        charBar.GetComponent<Slider>().value = Health;

        // Skills are polled before the cooldown blocks, so a cast in this frame clears its ready
        // flag before the countdown runs. Death sees Health before titan form resets it.
        waterSkill();
        fireSkill();
        airSkill();
        earthSkill();
        Death();
        // In titan form Health and atkDmg are reset to the titan values every frame, and the clamp
        // below caps Health at startHealth in the same frame. On expiry atkDmg returns to the value
        // that Start gave it, and titantimer to 15 for the next form.
        if (titanform){
            titantimer -= Time.deltaTime;
            Health = titanHealth;
            atkDmg = titanDmg;
            if (titantimer <= 0f){
                player.gameObject.transform.localScale -= titanScale;
                Health = 300f;
                atkDmg = startDmg;
                titanform = false;
                titantimer = 15f;
            }
        }
        // A ready flag returns one frame after its countdown reaches zero or less. The countdown
        // is refilled to the full reduced value, so the next cast waits the whole cooldown again.
        if (!isWSReady){
            if (wc>0f){
                wc -= Time.deltaTime;
            } else {
                isWSReady = true;
                wc = w - (w * CDR / 100);
            }
        }
        if (!isFSReady){
            if (fc>0f){
                fc -= Time.deltaTime;
            } else {
                isFSReady = true;
                fc = f - (f * CDR / 100);
            }
        }
        if (!isASReady){
            if (ac>0f){
                ac -= Time.deltaTime;
            } else {
                isASReady = true;
                ac = a - (a * CDR / 100);
            }
        }
        if (!isESReady){
            if (ec>0f){
                ec -= Time.deltaTime;
            } else {
                isESReady = true;
                ec = e - (e * CDR / 100);
            }
        } 
        //water Skill
        if (waterAnim){
            GetComponent<Control>().enabled = false;
            timer += Time.deltaTime;
            if (timer > 4f){
                GetComponent<Control>().enabled = true;
                waterAnim = false;
                timer = 0f;
            }
        }
             if (fireAnim){
            GetComponent<Control>().enabled = false;
            fireTimer += Time.deltaTime;
            if (fireTimer > 1f){
                GetComponent<Control>().enabled = true;
                fireAnim = false;
                fireTimer = 0f;
            }
        }


         if (airAnim){
            GetComponent<Control>().enabled = false;
            airTimer += Time.deltaTime;
            if (airTimer > 1f){
                GetComponent<Control>().enabled = true;
                airAnim = false;
                airTimer = 0f;
            }
        }
        // Regeneration adds HealthRegen per second only while Health is between 0 and startHealth;
        // for example the base 0.5 takes 20 seconds to restore 10 points. Values at or above the
        // cap are set to it, and values at or below 0 are set to 0.
        if (Health < startHealth && Health > 0f){
            Health += Time.deltaTime * HealthRegen;
        } else if (Health >= startHealth){
            Health = startHealth;
        } else if (Health <= 0f){
            Health = 0f;
        }
    }
    public void waterSkill(){
        // The key is read only when the cursor ray hits the ground layer, so pressing Q with the
        // cursor off the ground casts nothing. hit is shared with the other skill methods and
        // overwritten by each raycast.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,float.MaxValue ,ground)){
            if (Input.GetKeyDown(KeyCode.Q)){
                if (isWSReady && water){
                    isWSReady = false;
                    anim.SetBool("run", false);
                    GetComponent<Control>().isRun = false;
                    // Facing uses the hit point at the player's own height, so the turn is only
                    // around the vertical axis. The projectile then spawns at SkillShot with the
                    // new rotation.
                    transform.LookAt(new Vector3(hit.point.x, transform.position.y, hit.point.z));
                    anim.SetTrigger("water");
                    Instantiate(waterskill_obj ,SkillShot.position,transform.rotation);
                    waterAnim = true;
                }
            }
        }
    }
    public void fireSkill(){
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,float.MaxValue ,ground)){
            if (Input.GetKeyDown(KeyCode.W)){
                // Fire and air can't start while the water lock runs, but water is not blocked by
                // the others. Fire spawns at the ground point under the cursor with no rotation.
                if (isFSReady && !waterAnim && fire){
                    isFSReady = false;
                    anim.SetBool("run", false);
                    GetComponent<Control>().isRun = false;
                    transform.LookAt(new Vector3(hit.point.x, transform.position.y, hit.point.z));
                    anim.SetTrigger("fire");
                    Instantiate(fireskill_obj ,hit.point,Quaternion.identity);
                    fireAnim = true;
                }
            }
        }
    }
    public void airSkill(){
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit,float.MaxValue ,ground)){
            if (Input.GetKeyDown(KeyCode.E)){
                if (isASReady && !waterAnim && air){
                    isASReady = false;
                    anim.SetBool("run", false);
                    GetComponent<Control>().isRun = false;
                    transform.LookAt(new Vector3(hit.point.x, transform.position.y, hit.point.z));
                    anim.SetTrigger("air");
                    Instantiate(airskill_obj ,SkillShot.position,transform.rotation);
                    airAnim = true;
                }
            }
        }
    }
    public void earthSkill(){
        // Earth needs no ground hit. It grows the player by titanScale, which titan expiry
        // subtracts again, and spawns its effect at the player rotated -90 degrees about x.
        if (Input.GetKeyDown(KeyCode.R)){
            if (isESReady && !waterAnim && earth){
                isESReady = false;
                player.gameObject.transform.localScale += titanScale;
                Instantiate(earthskill_obj, player.transform.position, Quaternion.Euler(new Vector3(-90f, 0, 0)));
                titanform = true;
            }
        }
    }
    
    //Player's Death
    private void Death(){
        // At zero or less Health this spawns the effect and sound, disables Abilities and Control,
        // and shows the restart menu with its dead flag set.
        if (Health <=0){
            Instantiate(death_effect,SkillShot.position,Quaternion.identity);
            player.GetComponent<AudioSource>().PlayOneShot(deathSound);
            GetComponent<Abilities>().enabled = false;
            GetComponent<Control>().enabled = false;
            this.RestartMenu.SetActive(true);
            this.RestartMenu.GetComponentInChildren<Animator>().SetBool("dead", true);
        }
    }
}
