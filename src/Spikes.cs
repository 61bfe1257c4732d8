using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component does no work per frame.
/// </summary>
public class Spikes : MonoBehaviour {
    //Use this for initialization
    void Start() {

    }

    //Update is called once per frame
    void Update() {

    }
}
