/*
 * Plays a randomly chosen clip from sounds at random intervals. RandomSound picks the next clip
 * and a wait, and Update counts that wait down, plays the clip and picks again.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public AudioClip[] sounds;
	private AudioSource audioSource;
	private float randomInterval;
	private int soundIndex;

	void Start () {
		audioSource = (AudioSource)gameObject.AddComponent("AudioSource");
		audioSource.loop = false;
		audioSource.playOnAwake = false;
		audioSource.volume = 1.0f;
		RandomSound();
	}
	
	void Update () {
		randomInterval -= Time.deltaTime;
		if(randomInterval <= 0) {
			audioSource.Play();
			RandomSound();	
		}
	}
	
	void RandomSound() {
		// The integer overload of Random.Range excludes its upper bound, so the wait is 30 to 299
		// seconds and the index covers every element of sounds.
		randomInterval = Random.Range(30,300);
		audioSource.clip = sounds[Random.Range(0,sounds.Length)];
	}
	
	AudioSource AddAudio (AudioClip clip, bool loop = false, bool playAwake = false, float vol = 1.0f) {
		AudioSource newAudio = (AudioSource)gameObject.AddComponent("AudioSource");
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.playOnAwake = playAwake;
		newAudio.volume = vol;
		return newAudio;
	}
}
