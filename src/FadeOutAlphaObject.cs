using UnityEngine;

public class FadeOutAlphaObject : MonoBehaviour {

	public float duration = 1.0f;
	private float startAlpha;
	private float timeElapsed;

	void Start () {
		startAlpha = renderer.material.color.a;
	}

	void Update () {
		// The alpha falls evenly from its starting value and reaches 0 after duration seconds.
		timeElapsed += Time.deltaTime;
		Color colour = renderer.material.color;
		colour.a = Mathf.Lerp(startAlpha, 0.0f, timeElapsed / duration);
		renderer.material.color = colour;
	}
}
