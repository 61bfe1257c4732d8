using UnityEngine;

public class WingHead : MonoBehaviour {
    private bool attached;	    //Signifies if the wing head is already attached to the player or not.
    private Animator anim;

    //Use this for initialization
    void Start() {
        attached = false;
        anim = GetComponent<Animator>();

        // The wings are only available once the saved best item count reaches 25.
        if (UserData.Instance().GetBestCollectedItems() < 25) {
            gameObject.SetActive(false);
        }
        AddPowerUp();
    }

    //Update is called once per frame
    void Update() {
        //When Power up object is attached to the player object.
        if (attached) {
            //Check if the player is falling and not wall sliding
            if ((transform.parent.parent.rigidbody2D.velocity.y < 0 && transform.parent.parent.gameObject.GetComponent<PlayerController>().wallSlide == false) && Input.GetButton("Jump")) {	//if the player is falling, is not wall sliding and holds the jump button, slow the fall					
                // Holding jump while falling and not wall sliding pins the vertical speed to -4,
                // giving a slow glide.
                transform.parent.parent.rigidbody2D.velocity = new Vector2(transform.parent.parent.rigidbody2D.velocity.x, -4f);
                anim.SetBool("falling", true);
            } else {
                anim.SetBool("falling", false);
            }
        }
    }

    void AddPowerUp() {
        // Attachment only changes when the grandparent is named "Player".
        if (transform.parent.parent.name == "Player") {
            attached = true;
        }
    }

    void RemovePowerUp() {
        if (transform.parent.parent.name == "Player") {
            attached = false;
        }
    }
}
