/*
 * Switches to boss music once. While isPlay is set, each frame checks the Spawner on this object,
 * and when isSpawned is true it stops the music and plays the boss clip.
 */
using UnityEngine;

public class BossFightMusic : MonoBehaviour
{
    public GameObject music;
    public AudioClip bossfightMusic;

    public bool isPlay;
    private void Update() {
        if (isPlay){
            playBoss();
        }
    }

    private void playBoss(){
        if (gameObject.GetComponent<Spawner>().isSpawned){
            music.GetComponent<AudioSource>().Stop();
            music.GetComponent<AudioSource>().PlayOneShot(bossfightMusic);
            isPlay = false;
        }
    }
}
