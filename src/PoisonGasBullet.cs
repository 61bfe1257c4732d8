/*
 * On any collision or trigger contact, fades the object out over one second and destroys it at the
 * end.
 */
using UnityEngine;

public class PoisonGasBullet : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col){
		gameObject.AddComponent<FadeOutAlphaObject>().duration = 1.0f;
		Destroy(gameObject, 1.0f);
	}

	void OnTriggerEnter2D(Collider2D col){
		gameObject.AddComponent<FadeOutAlphaObject>().duration = 1.0f;
		Destroy(gameObject, 1.0f);
	}
}
