/*
 * Applies damage when this object's particles hit something. Player-owned particles hurt Enemy and
 * Boss objects, and the others hurt only the Player. The attack flag acts as a cooldown: after a
 * hit, Update clears it once more than 1.5 s has passed. For the first-skill emitters, Delay turns
 * particle collision off for the first second of play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleAttack : MonoBehaviour
{
    public bool isPlayer;
    public float damageToPlayer;
    public float baseDamagetoEnemy;
    /// <summary>
    /// One flag shared by the Enemy, Boss and Player branches, so any hit blocks all further damage
    /// from this emitter until cleared.
    /// </summary>
    bool attack;
    float timer;
    ParticleSystem prt;
    public bool airFireWaterFirstSkill, tsunami;

    private void Start()
    {
        if(airFireWaterFirstSkill)
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        // Modules are struct views onto the particle system, so setting enabled on the local copy
        // still changes the system; particles emitted in the first second pass through without
        // collision.
        prt = GetComponent<ParticleSystem>();
        prt.Stop();
        ParticleSystem.CollisionModule particleCollision = prt.collision;
        particleCollision.enabled = false;
        prt.Play();
        yield return new WaitForSeconds(1);
        particleCollision.enabled = true;
    }

    void Update()
    {
        if(attack)
        {
            timer += Time.deltaTime;
            if(timer > 1.5f)
            {
                attack = false;
                timer = 0;
            }
        }
    }
    private void OnParticleCollision(GameObject other)
    {

        if (isPlayer)
        {
            // Example: with baseDamagetoEnemy 20, an enemy at 100 health in steady contact is hit
            // at about 0, 1.5, 3, 4.5 and 6 s and reaches 0 on the fifth hit.
            if (other.CompareTag("Enemy") && !attack)
            {
                print("asd");
                other.GetComponent<SmallEnemy>().Health -= baseDamagetoEnemy;
                attack = true;
            }
            if (other.CompareTag("Boss") && !attack)
            {
                other.GetComponent<Boss>().Health -= baseDamagetoEnemy;
                attack = true;
            }
            // Tsunami slowing ignores the cooldown and applies on every collision; it lowers the
            // chase speed that SmallEnemy.Update gives its agent.
            if (other.CompareTag("Enemy") && tsunami)
            {
                other.GetComponent<SmallEnemy>().speed = 1;
            }
        }
        else if(!isPlayer && other.CompareTag("Player") && !attack)
        {
            other.GetComponent<Abilities>().Health -= damageToPlayer;
            attack = true;
        }


    }
}
