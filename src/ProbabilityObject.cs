/*
 * Keeps the object with chance probability: it is destroyed when a uniform roll exceeds it, e.g.
 * 0.5 against 0.7.
 */
using UnityEngine;

public class ProbabilityObject : MonoBehaviour {

	public float probability = 0.5f;
	
	// Use this for initialization
	void Start () {
		float check = Random.Range(0.0f,1.0f);
		if(probability < check) {
			Destroy(gameObject);
		}
	}
}
