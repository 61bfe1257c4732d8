/*
 * Fires a bullet prefab from the Muzzle child on a repeating timer: Start schedules the first shot
 * after bulletInterval plus bulletOffset, and each ShootBullet plays the shoot animation, launches
 * a spinning bullet and schedules the next shot.
 */
using UnityEngine;

public class Spitter : MonoBehaviour {

    public GameObject bullet;
    public float bulletInterval = 2f;
    public Vector2 bulletSpeed;
    public float bulletOffset;
    private Transform muzzle;
    private Animator anim;

    //Use this for initialization
    void Start() {
        Invoke("ShootBullet", bulletInterval + bulletOffset);
        muzzle = gameObject.transform.Find("Muzzle");
        anim = gameObject.GetComponent<Animator>();
    }

    //Update is called once per frame
    void Update() {

    }

    void ShootBullet() {
        anim.SetTrigger("ShootTrigger");

        GameObject bulletObj = Instantiate(bullet, muzzle.position, Quaternion.identity) as GameObject;
        bulletObj.rigidbody2D.velocity = bulletSpeed;
        bulletObj.rigidbody2D.angularVelocity = Random.Range(-500f, 500f);
        // Each bullet lives five intervals, for example 10 seconds at the default 2 second
        // interval.
        Destroy(bulletObj, (bulletInterval * 5));
        Invoke("ShootBullet", bulletInterval);
    }
}
