/*
 * Adds an AudioSource in Start, then plays a random clip from zombieSounds every three seconds.
 * Each pass starts a fresh copy of the coroutine.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Zombie Audio Manager")]

public class ZombieAudioManager : MonoBehaviour {

[HideInInspector]
public AudioClip[] zombieSounds;

private int zombieSoundsRandom;
private float zombiePlayTimer = 3;

// Use this for initialization
void Start () {
	gameObject.AddComponent<AudioSource>();
	StartCoroutine("ZombieSoundPlayer");
}

IEnumerator ZombieSoundPlayer()
{
	// The integer Range excludes its upper bound, so every index into zombieSounds is valid when
	// the array is not empty.
	zombieSoundsRandom = Random.Range(0, zombieSounds.Length);
	GetComponent<AudioSource>().clip = zombieSounds[zombieSoundsRandom];
	GetComponent<AudioSource>().Play();
	yield return new WaitForSeconds(zombiePlayTimer);
	StartCoroutine("ZombieSoundPlayer");
}

// Update is called once per frame
void Update () {

}
}
