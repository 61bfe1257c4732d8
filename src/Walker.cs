/*
 * Moves the object sideways at a constant speed each physics step. Whenever the area between the
 * two wall-check points overlaps a wall layer, it reverses direction and mirrors the sprite.
 */
using UnityEngine;

public class Walker : MonoBehaviour {

    public float speed = 2f;
    public Transform wallCheckTop;
    public Transform wallCheckBottom;
    bool hitWall;
    public LayerMask whatIsWall;
    float originalScale; //capture the original scale of the item
    int direction = 1;

    // Use this for initialization
    void Start() {
        direction = 1;
        originalScale = transform.localScale.x;
        Physics2D.IgnoreLayerCollision(10, 10); //Ignore collision of Enemies with Enemies
    }

    void FixedUpdate() {
        hitWall = Physics2D.OverlapArea(wallCheckTop.position, wallCheckBottom.position, whatIsWall);

        if (hitWall)
            Flip();

        // In FixedUpdate, Time.deltaTime is the fixed step, so a speed of 2 moves 2 units per
        // second.
        transform.position = new Vector3(transform.position.x + Time.deltaTime * speed * direction, transform.position.y, transform.position.z);

    }

    void Flip() {
        direction = -direction;

        if (transform.localScale.x > 0){
			// Only the sign of X flips, while Y and Z take the starting X scale.
			transform.localScale = new Vector3(-originalScale, originalScale, originalScale);
		}
        else{
			transform.localScale = new Vector3(originalScale, originalScale, originalScale);
		}                
    }
}
