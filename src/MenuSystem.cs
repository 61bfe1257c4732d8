/*
 * Drives a difficulty menu with the same highlight, pulse and repeat-delay logic as the title
 * menu, but first has UserData load the current game data. On Jump, FadeOut spawns the fade-out
 * object and maps the highlighted item's MenuAction string to a difficulty level stored through
 * UserData. It then waits half a second and loads Level00. Strings other than the four known
 * actions call Application.Quit instead of setting a level.
 */
using UnityEngine;
using System.Collections;

public class MenuSystem : MonoBehaviour {
	
	public GameObject[] menuItems;
	/// <summary>
	/// Action names parallel to menuItems and looked up by the same index. "Hardcore", "Hard",
	/// "Normal" and "Easy" set levels 0, 3, 6 and 10.
	/// </summary>
	public string[] MenuAction;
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
		UserData.Instance().LoadCurrentGameData();
	
		menuSelectedColour = new Color(0.522f, 0.145f, 0.145f);
	
		menuItemIndex = 0;
		currentButtonTime = 0f;
		menuItems[menuItemIndex].renderer.material.color = menuSelectedColour;
		
		Time.timeScale = 1;
		GameObject g = (GameObject)Instantiate(fadeIn);
		Destroy(g,0.5f);
		
		selectPressSource = AddAudio(selectPressClip, false, false, 1.0f);
		
		scaleRatio = 0.9f;
		
		Screen.showCursor = false;
	}
	
	void Update() {
		
		// 0.9 raised to a sine gives a scale between 0.9 and about 1.11, in real time.
		float scale = Mathf.Pow(scaleRatio,Mathf.Sin(Time.realtimeSinceStartup*5));
		
		for(int i=0; i<3; i++) {
			goalScale[i] = scale;		
		}
		menuItems[menuItemIndex].transform.localScale	= goalScale;
		
		// Up moves the highlight with a 0.3 s repeat delay, wrapping from the first item to the
		// last: index 0 of 3 becomes 2.
		if(Input.GetAxis("Vertical") > 0.5f && currentButtonTime > 0.3f) {

			menuItems[menuItemIndex].renderer.material.color = Color.white;
			menuItems[menuItemIndex].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			
			menuItemIndex--;
			
			if(menuItemIndex < 0) {
				menuItemIndex += menuItems.Length;	
			}
			
			menuItems[menuItemIndex].renderer.material.color = menuSelectedColour;
			
			currentButtonTime = 0f;
		} 
		
		// Down wraps from the last item to the first, e.g. index 2 of 3 becomes 3 % 3 = 0.
		if(Input.GetAxis("Vertical") < -0.5f && currentButtonTime > 0.3f) {
			
			menuItems[menuItemIndex].renderer.materials[0].color = Color.white;
			menuItems[menuItemIndex].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			menuItemIndex++;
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
		Instantiate(fadeOut);
		
		
		// menuItemIndex is read before the first yield, while StartCoroutine is still running
		// synchronously, so the choice is fixed as of the Jump press.
		switch (MenuAction[menuItemIndex]) {
			case "Hardcore":
				UserData.Instance().SetDifficultyLevel(0);
				break;
			case "Hard":
				UserData.Instance().SetDifficultyLevel(3);
				break;
			case "Normal":
				UserData.Instance().SetDifficultyLevel(6);
				break;
			case "Easy":
				UserData.Instance().SetDifficultyLevel(10);
				break;
			default:
				Application.Quit();
				break;
		}
		
		// Difficulty is saved before the wait, so Level00's UserData loads it.
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("Level00");
		
		
		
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
