/*
 * Each LateUpdate, after the parent's PlayerController has moved, places the object at the
 * parent's position plus its own local offset.
 */
using UnityEngine;

public class SmoothChildMovement : MonoBehaviour {
	
	private PlayerController theParent;
	
	// Use this for initialization
	void Start () {
		theParent = transform.parent.GetComponent<PlayerController>();
	}
	
	void LateUpdate () {
		transform.position = theParent.transform.position+transform.localPosition;
	}
}
