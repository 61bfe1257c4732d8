using UnityEngine;

public class SkullHead : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(UserData.Instance().GetBestCollectedItems() < 50) {
			// This hides the parent, not just this object, until the best collected count reaches
			// 50.
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void AddPowerUp() {
		
	}
	
	void RemovePowerUp() {
		
	}
}
