/*
 * Moves a skill forward at speed: rock skills move every frame, and each frame also starts a
 * coroutine that moves it once 0.6 seconds later. Destruction after 3 seconds is requested each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseSkill : MonoBehaviour
{
    public float speed;
    public bool rock;
    private void Update() {
        StartCoroutine(Delay());
        Destroy(this.gameObject,3f);
        if (rock){
            transform.Translate(Vector3.forward*speed*Time.deltaTime);
        }
    }
    IEnumerator Delay(){
        yield return new WaitForSeconds(0.6f);
        transform.Translate(Vector3.forward*speed*Time.deltaTime);
    }
}
