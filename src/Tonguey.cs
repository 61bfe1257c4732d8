using UnityEngine;

/// <summary>
/// Cycles between closed for interval seconds and open for a fixed 2 seconds. A positive offset
/// lengthens the first closed phase, because the timer starts at minus offset.
/// </summary>
public class Tonguey : MonoBehaviour {
    public float interval = 3f;
    public float offset;
    private GameObject tongueChild;
    private bool mouthOpen;
    private float timeElapsed;
    private Animator anim;

    //Use this for initialization
    void Start() {
        tongueChild = transform.FindChild("tongue").gameObject;
        tongueChild.SetActive(false);

        //Original state of the hit box.
        mouthOpen = false;

        //Find the animator in the character animations
        anim = GetComponent<Animator>();
        anim.SetBool("MouthOpen", mouthOpen);

        //Option for delaying the beginning of the sequence of tongue activity
        timeElapsed = 0f - offset;
    }

    //Update is called once per frame
    void Update() {
        //Code for activating the tongue hitbox
        if (mouthOpen) {
            tongueChild.SetActive(true);

            //scale up until it reaches full size
            if (tongueChild.transform.localScale.x < 1) {
                // Grows by 10 units per second, taking about 0.1 s to extend. Any overshoot past 1
                // is clamped back to 1 on the next frame.
                tongueChild.transform.localScale = new Vector2(tongueChild.transform.localScale.x + Time.deltaTime * 10f, 1);
            } else if (tongueChild.transform.localScale.x > 1) {
                tongueChild.transform.localScale = new Vector2(1, 1);
            }

            anim.SetBool("MouthOpen", mouthOpen);


        } else {
            if (tongueChild.transform.localScale.x > 0) {
                // Shrinks at the same rate. Overshoot below zero is clamped to exactly 0 so the
                // equality check can succeed.
                tongueChild.transform.localScale = new Vector2(tongueChild.transform.localScale.x - (Time.deltaTime * 10f), 1);
            } else if (tongueChild.transform.localScale.x < 0) {
                tongueChild.transform.localScale = new Vector2(0, 1);
            }

            //Once fully retracted
            if (tongueChild.transform.localScale.x == 0) {
                // The hitbox and the closed animation only switch off once the tongue is fully
                // retracted, not when the timer flips.
                tongueChild.SetActive(false);

                anim.SetBool("MouthOpen", mouthOpen);
            }
        }

        //When it should activate again
        if (timeElapsed > interval && mouthOpen == false) {
            // The timer resets on every state change, so each phase is measured from its own
            // start.
            timeElapsed = 0;
            mouthOpen = !mouthOpen;
        }
        else if (timeElapsed > 2f && mouthOpen) {
            timeElapsed = 0;
            mouthOpen = !mouthOpen;
        }


        //Increments the time elapsed for the current tongue state
        timeElapsed += Time.deltaTime;
    }
}
