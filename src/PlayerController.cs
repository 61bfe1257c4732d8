/*
 * Controls a 2D platformer character. FixedUpdate samples ground and wall overlap areas, sets
 * animator parameters, applies horizontal acceleration, wall sticking and wall-slide friction,
 * then flips the sprite toward the movement. Update handles ground and wall jumps, cuts a jump
 * short on release, applies queued hit point changes and gibs the character at zero. Enemy
 * contacts go through HitSomething, which grants invulnerability until the next physics step.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public float maxSpeed = 12.0f;
	public int hitPoints = 1;
	public float jumpForce = 18.0f;

	public bool facingRight;

	private Vector2 lastPosition;
	private Animator anim;
	private bool invulnerable = false;

	private float move;
	private float movement;
	private bool grounded;

	public bool wallSlide;
	public bool jumping;
	public Transform groundCheckTop;
	public Transform groundCheckBottom;
	public Transform wallCheckTop;
	public Transform wallCheckBottom;
	public LayerMask whatIsGround;
	public float wallSlideFrictionFactor = 0.94f;
	private int onWallTime;
	public LayerMask whatIsEnemy;
	private bool removeHitPoint;
	private bool addHitPoint;

	private bool letGoOfJump = true;
	private bool canPlayHit = true;

	public GameObject[] gibs;
	public GameObject[] randomGibs;
	public GameObject fartGib;

	private AudioSource hitSomethingSource;
	public AudioClip hitSomethingClip;
	
	private AudioSource fartSource;
	public AudioClip fartClip;
	
	public GameObject dieSoundObject;

	void Awake() {

	}

	// Use this for initialization
	void Start () {
		// A scene object named SpawnPoint must exist; the player starts at its position.
		transform.position = GameObject.Find("SpawnPoint").transform.position;	
		gameObject.rigidbody2D.inertia = 0.1f;
		// Stops layer 1 from colliding with itself and with layers 9 and 10 in the physics engine.
		Physics2D.IgnoreLayerCollision(1,1);
		Physics2D.IgnoreLayerCollision(1,9);
		Physics2D.IgnoreLayerCollision(1,10);
		anim = GetComponent<Animator>();
		movement = 0f;
		// Overrides any inspector value, so the player starts with one hit point.
		hitPoints = 1;
		invulnerable = false;
		hitSomethingSource = (AudioSource)gameObject.AddComponent("AudioSource");
		hitSomethingSource.clip = hitSomethingClip;
		hitSomethingSource.loop = false;
		hitSomethingSource.priority = 200;
		hitSomethingSource.volume = 1.0f;
		hitSomethingSource.pitch = 1.0f;
		
		fartSource = (AudioSource)gameObject.AddComponent("AudioSource");
		fartSource.clip = fartClip;
		fartSource.loop = false;
		fartSource.priority = 200;
		fartSource.volume = 1.0f;
		fartSource.pitch = 1.0f;
	}
	
	void FixedUpdate () {
		
		grounded = Physics2D.OverlapArea(groundCheckTop.position,groundCheckBottom.position,whatIsGround);
		wallSlide = Physics2D.OverlapArea(wallCheckTop.position,wallCheckBottom.position,whatIsGround);
		
		// Invulnerability

		if(invulnerable) {
			// Invulnerability set by HitSomething lasts only until the next physics step, so
			// further contacts in the same step as a hit remove no more points.
			invulnerable = false;
		}

		// Horizontal controls

		move = Input.GetAxis("Horizontal") * 2;

		anim.SetBool("Grounded",grounded);
		anim.SetBool("WallSlide",wallSlide);
		anim.SetFloat("vSpeed",rigidbody2D.velocity.y);
		anim.SetFloat("Speed",Mathf.Abs(rigidbody2D.velocity.x));


		// Wall sticking: while airborne on a wall and not mid wall-jump, pushing away from the
		// wall counts physics steps. Horizontal input is ignored until 10 such steps pass, and a
		// released stick resets the count.
		if(!grounded && wallSlide && !jumping) {
			if(move > 0) {
				// A positive difference means the wall check lies to the left, so moving right
				// pushes away from that wall.
				if(transform.position.x - wallCheckTop.position.x > 0) {
					onWallTime += 1;
				}
			} else if (move < 0) {
				if(transform.position.x - wallCheckTop.position.x < 0) {
					onWallTime += 1;
				}
			} 
			
			if(Mathf.Abs(move) < 0.1f) {
				onWallTime = 0;
			}
			
			if(onWallTime < 10) {
				move = 0;
			}
		} else if (!wallSlide) {
			onWallTime = 0;
		}
		
		// Without input, velocity decays 3% per step in the air and by half on the ground.
		// Otherwise Mathf.Lerp clamps t to 1, so both branches give velocity.x + move, e.g. 5 + 2
		// = 7, then clamped to ±maxSpeed.
		if(Mathf.Abs(move) < 0.2f) {
			if(!grounded) {
				movement = Mathf.Lerp(rigidbody2D.velocity.x, 0.0f, 0.03f);
			} else {
				movement = Mathf.Lerp(rigidbody2D.velocity.x, 0.0f, 0.5f);
			}
		} else if (!grounded) {
			movement = Mathf.Lerp(rigidbody2D.velocity.x, rigidbody2D.velocity.x + move, 1.5f);			
		} else {
			movement = Mathf.Lerp(rigidbody2D.velocity.x, rigidbody2D.velocity.x + move, 1.00f);			
		}
		
		if(grounded || wallSlide)  {
			jumping = false;
		}
		
		movement = Mathf.Clamp(movement,-1f*maxSpeed, maxSpeed);
		
		// Vertical Controls
		
		float vel = rigidbody2D.velocity.y;
	
		// Falling along a wall multiplies downward speed by wallSlideFrictionFactor each step (−10
		// becomes −9.4 at 0.94) and caps the fall at 15.
		if(wallSlide) {
			if(vel < 0) {
				vel *= wallSlideFrictionFactor;	
			}
			vel = Mathf.Clamp(vel,-15f,100f);
		}
			
		
		rigidbody2D.velocity = new Vector2(movement, vel);


		// Flips only when the movement sign disagrees with facingRight, so zero movement keeps the
		// current facing.
		if(movement > 0 && !facingRight) {
			Flip ();		
		} else if (movement < 0 && facingRight) {
			Flip ();
		} 
	}

	void Update () {
		
		// Check for wall slide jump
		
		if(!grounded && wallSlide && Input.GetButtonDown("Jump")) {
			onWallTime = 0;
			jumping = true;
			anim.SetBool("WallSlide",false);
			if (facingRight) {
				rigidbody2D.velocity = new Vector2(-jumpForce*1.75f,jumpForce);
			} else {
				rigidbody2D.velocity = new Vector2(jumpForce*1.75f,jumpForce);			
			}
			letGoOfJump = false;
		} else if (grounded && Input.GetButtonDown("Jump") && Time.timeScale == 1) {
			onWallTime = 0;
			jumping = true;
			anim.SetBool("Grounded",false);
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x,jumpForce);
			letGoOfJump = false;
		}
		
		// Releasing Jump while still rising divides upward speed by 3, once per jump, so shorter
		// presses give lower hops.
		if(!grounded && !letGoOfJump) {
			if(rigidbody2D.velocity.y > 0 && Input.GetButtonUp("Jump")) {
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, rigidbody2D.velocity.y/3f);	
				letGoOfJump = true;
			}
		}

		// Death is checked before queued hit point changes apply, so a hit at one point ends the
		// player on the following Update. The object named MainCamera gets GameOver, then the
		// player is destroyed.
		if(hitPoints == 0) {
			
			GameObject dieSound = (GameObject)Instantiate(dieSoundObject,transform.position,Quaternion.identity);
			dieSound.audio.Play();
			Destroy(dieSound,2f);
			
			// Gibbing!
			for(int i=0; i<20; i++) {
				GameObject tempGib = (GameObject)Instantiate(gibs[Random.Range(0,gibs.Length)],transform.position,Quaternion.identity);
				tempGib.rigidbody2D.velocity = new Vector2(Random.Range(-10.0f,10.0f),Random.Range(0.0f,20.0f));
				tempGib.rigidbody2D.angularVelocity = Random.Range(-500f,500f);
				tempGib.rigidbody2D.inertia = 0.1f;
				
			}
			
			// Random.Range(0,10) yields 0 to 9, so an extra random gib appears one time in ten.
			if( Random.Range(0,10) == 0) {
				GameObject tempRandomGib = (GameObject)Instantiate(randomGibs[Random.Range(0,randomGibs.Length)],transform.position, Quaternion.identity);
				tempRandomGib.rigidbody2D.velocity = new Vector2(Random.Range(-10.0f,10.0f),Random.Range(0.0f,20.0f));
				tempRandomGib.rigidbody2D.angularVelocity = Random.Range(-500f,500f);
				tempRandomGib.rigidbody2D.inertia = 0.1f;
			}
			
			GameObject.Find("MainCamera").SendMessage("GameOver");
			Destroy(gameObject);
		}
		
		// RemoveHitPoint and AddHitPoint only queue changes. They are applied here, at most one of
		// each per frame.
		if(removeHitPoint) {
			hitPoints--;
			removeHitPoint = false;
		}
		
		if(addHitPoint) {
			hitPoints++;
			addHitPoint = false;
		}
	}
	
	void Flip() {
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	
	void RemoveHitPoint() {
		if(!invulnerable) {
			removeHitPoint = true;
		}
	}
	void AddHitPoint() {
		addHitPoint = true;	
	}
	
	/// <summary>
	/// Sets hit points straight to zero, bypassing invulnerability, so the next Update runs the
	/// death branch.
	/// </summary>
	void Kill() {
		hitPoints = 0;
	}
	
	void OnCollisionExit2D(Collision2D collision) {
		canPlayHit = true;
	}
	
	void OnCollisionEnter2D(Collision2D collision) {

		// The hit sound plays once per contact; any collision exit re-arms canPlayHit.
		if(!hitSomethingSource.isPlaying && canPlayHit) {
			hitSomethingSource.Play();
			canPlayHit = false;
		}
		HitSomething(collision.gameObject);
		
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		HitSomething(collider.gameObject);
	}
	
	void HitSomething(GameObject other) {
		// Only layer 10 or objects tagged Enemy count. A HeadSkull child spares the hit point. A
		// HeadButt child is spent: it and the other object are destroyed, and a fart gib and sound
		// are spawned.
		if(other.layer == 10 || other.CompareTag("Enemy") ) {
			if(!invulnerable) {
				
				
				//Check for the head
				Transform theHead = transform.Find("HeadSocket/HeadSkull");
				if(theHead == null) {
					RemoveHitPoint();
				}
				
				theHead = transform.Find("HeadSocket/HeadButt");
				if(theHead != null) {		
					Instantiate(fartGib, theHead.transform.position,Quaternion.identity);
					fartSource.Play();
					Destroy(theHead.gameObject);
					Destroy(other);
				}
				
				
				invulnerable = true;
			}

		}
	}
}
