using UnityEngine;

/// <summary>
/// This has no behaviour; attaching it changes nothing.
/// </summary>
public class SortingLayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
