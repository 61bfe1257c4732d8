using UnityEngine;

public class OneOfTheseObjects : MonoBehaviour {

	public GameObject[] ObjectList;
	
	// Use this for initialization
	void Start () {
		
		// The int Range excludes Length, so exactly one entry survives.
		int keepIndex = Random.Range(0,ObjectList.Length);
		
		for(int i=0; i<ObjectList.Length; i++) {
			if(i != keepIndex) {
				Destroy(ObjectList[i]);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
