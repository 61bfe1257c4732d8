using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the MainCamera and restarts the level when the player's death sends GameOver.
/// </summary>
public class GameOverRestart : MonoBehaviour {

	public GameObject fadeOut;

	void GameOver() {
		StartCoroutine("FadeOut");
	}

	IEnumerator FadeOut() {
		Instantiate(fadeOut);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevelName);
	}
}
