using UnityEngine;

public class SpikeHead : MonoBehaviour {

    public GameObject[] gibs;            //array holding references to the gib prefabs to be instantiated when the spike head collides with an enemy gameObject.

    //Use this for initialization
    void Start() {
        // The spike head is only available once the saved best item count reaches 20; below that
        // it is switched off before its first frame.
        if (UserData.Instance().GetBestCollectedItems() < 20) {
            gameObject.SetActive(false);
        }
    }

    //Update is called once per frame
    void Update() {

    }

    void AddPowerUp() {
    }

    void RemovePowerUp() {
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.CompareTag("Enemy") || collider.gameObject.layer == 10) { //If the collider is an Enemy or is on the enemy layer
            // Expects the spike head to sit two levels below the player. Enemies hit while it is
            // not on the player still break apart but give no hit point.
            if (transform.parent.parent.name == "Player") { //if the spike head is attached to the player, give the player a hit point
                transform.parent.parent.gameObject.SendMessage("AddHitPoint");
            }


            // Each kill spawns five random gibs thrown upward with random spin, and each is
            // removed after 30 seconds.
            for (int i = 0; i < 5; i++) {
                GameObject gib = Instantiate(gibs[Random.Range(0, gibs.Length)], collider.gameObject.transform.position, Quaternion.identity) as GameObject;
                gib.rigidbody2D.velocity = new Vector2(Random.Range(-10.0f, 10.0f), Random.Range(0f, 20.0f));
                gib.rigidbody2D.angularVelocity = Random.Range(-500f, 500f);
                Destroy(gib, 30f);
            }

            Destroy(collider.gameObject); //Destroy the enemy		

        }
    }
}
