/*
 * Runs a vertical title menu. Start highlights the first item and spawns a short-lived fade-in.
 * Update pulses the highlighted item's scale, moves the highlight with the vertical axis and
 * starts FadeOut on Jump. FadeOut waits half a second behind a fade-out object, then loads the
 * intro scene for item 0 and quits for any other index.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	public GameObject[] menuItems;
	public int menuItemIndex;
	public float currentButtonTime;
	public GameObject fadeIn;
	public GameObject fadeOut;
	public AudioClip selectPressClip;
	private AudioSource selectPressSource;
	
	private Vector3 goalScale;
	private float scaleRatio;
	
	private Color menuSelectedColour;
	
	void Start() {
		menuSelectedColour = new Color(0.522f, 0.145f, 0.145f);
			
		menuItemIndex = 0;
		currentButtonTime = 0f;
		menuItems[menuItemIndex].renderer.material.color = menuSelectedColour;
		
		// Time.timeScale carries over between scenes; resetting it keeps Time.deltaTime, and with
		// it the input repeat timer, running.
		Time.timeScale = 1;
		GameObject g = (GameObject)Instantiate(fadeIn);
		Destroy(g,0.5f);
		
		selectPressSource = AddAudio(selectPressClip, false, false, 1.0f);
		
		scaleRatio = 0.9f;
		
		Screen.showCursor = false;
	}
	
	void Update() {
		
		// The scale swings between 0.9^1 = 0.9 and 0.9^-1 ≈ 1.11 about every 1.26 s. Real time is
		// used, so the pulse runs whatever the time scale.
		float scale = Mathf.Pow(scaleRatio,Mathf.Sin(Time.realtimeSinceStartup*5));
		
		for(int i=0; i<3; i++) {
			goalScale[i] = scale;		
		}
		menuItems[menuItemIndex].transform.localScale	= goalScale;
		
		// currentButtonTime is a repeat delay: holding the stick moves the highlight once per 0.3
		// s rather than every frame. Resetting the old item to white and unit scale leaves only
		// one item highlighted.
		if(Input.GetAxis("Vertical") > 0.5f && currentButtonTime > 0.3f) {

			menuItems[menuItemIndex].renderer.material.color = Color.white;
			menuItems[menuItemIndex].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			menuItemIndex--;
			
			// Wraps upward past the first item, e.g. with 3 items index 0 becomes -1 + 3 = 2.
			if(menuItemIndex < 0) {
				menuItemIndex += menuItems.Length;	
			}
			
			menuItems[menuItemIndex].renderer.material.color = menuSelectedColour;
			
			currentButtonTime = 0f;
		} 
		
		if(Input.GetAxis("Vertical") < -0.5f && currentButtonTime > 0.3f) {
			
			menuItems[menuItemIndex].renderer.materials[0].color = Color.white;
			menuItems[menuItemIndex].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			menuItemIndex++;
			// Wraps downward, e.g. with 3 items index 2 becomes 3 % 3 = 0.
			menuItemIndex = menuItemIndex % menuItems.Length;
			
			menuItems[menuItemIndex].renderer.materials[0].color = menuSelectedColour;
			
			currentButtonTime = 0f;
		} 
		
		
		
		if(Input.GetButtonDown("Jump")) {
			selectPressSource.Play();
			StartCoroutine("FadeOut");
		}
		
		currentButtonTime += Time.deltaTime;
	}
	
	IEnumerator FadeOut() {
		// The item is taken when Jump is pressed, so a move during the fade does not change it.
		int chosenItemIndex = menuItemIndex;
		Instantiate(fadeOut);
		yield return new WaitForSeconds(0.5f);
		switch (chosenItemIndex) {
			case 0:
				Application.LoadLevel("Intro");
				break;
			case 1:
				Application.Quit();
				break;
			default:
				Application.Quit();
				break;
		}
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
