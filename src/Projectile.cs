/*
 * On collision, bursts into five randomly chosen gibs that vanish after 0.25 s, then destroys
 * itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	public GameObject[] gibs;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		for(int i=0; i<5; i++) {
			GameObject tempGib = (GameObject)Instantiate(gibs[Random.Range(0,gibs.Length)],transform.position, Quaternion.identity);
			// Each gib flies up to 10 sideways and 0 to 20 upward, with random spin.
			tempGib.rigidbody2D.velocity = new Vector2(Random.Range(-10.0f,10.0f),Random.Range(0.0f,20.0f));
			tempGib.rigidbody2D.angularVelocity = Random.Range(-500f,500f);
			Destroy(tempGib,0.25f);
		}
		Destroy(gameObject);
	}
}
