/*
 * Controls one of two paired heroes in a side-scrolling runner. Only the hero with isVisible set
 * is drawn, tagged and layered as the player, and steered, while the hidden one copies the visible
 * one's x every frame so a switch swaps them in place. FixedUpdate checks ground contact and sets
 * the Animator booleans, and timed Invoke callbacks end the boost, glad, landing and switching
 * states. GameOver spawns a flash effect and, unless the hero is boosted, knocks the body back and
 * tells ScoreScript the game has ended; flashes are kept in a list and destroyed once the hero has
 * run far past them.
 */
using UnityEngine;
using System.Collections.Generic;
	
public class HeroScript : MonoBehaviour {
	
	public float maxSpeed = 10f;
	[SerializeField] private float jumpForce = 400f;
	[SerializeField] private LayerMask whatIsGround;
	[SerializeField] private Transform groundCheck;
	/// <summary>
	/// True for the hero being played; Start, Update, Move, SwitchWorld and GameOver all branch on
	/// it.
	/// </summary>
	public bool isVisible = true;

	public GameObject heroAnimation;
	public GameObject otherHero;

	public bool isHero1 = true;

	public float yAxis;

	private AudioSource source;

	public AudioClip switchSound;
	public AudioClip[] jumpSound;
	public AudioClip[] hitSound;

	public bool grounded;
	/// <summary>
	/// Set for 0.15 s after each SwitchWorld; while it is set, further switches and jumps are
	/// ignored.
	/// </summary>
	private bool switchingWorld;

	private Animator anim;

	public bool isImmortal;

	public GameObject powerFx;
	public AudioClip boostSound;
	public AudioClip unBoostSound;

	private Camera2DFollow cameraScript;

	public GameObject flashLight;

	private GameObject flashLight1;


	private bool isGladding;
	private bool isGroundeding;

	void Start() {
		source = GetComponent<AudioSource>();
		source.pitch = 1;
		source.volume = 1f;
		source.priority = 128;
		anim = gameObject.GetComponent<Animator>();
		heroAnimation.GetComponent<Renderer>().enabled = isVisible;
		cameraScript = Camera.main.GetComponent<Camera2DFollow>();
		yAxis = transform.position.y;
	}

	/// <summary>
	/// Boost adds 200 to maxSpeed, slowDown removes 150 after 5 s, and unImmortal clears the flag 3
	/// s after that; with the default 10, speed goes 10, then 210, then 60.
	/// </summary>
	public void immortal(){
		source.PlayOneShot(boostSound, Utils.volumeLevel);
		anim.SetBool("isBoost",true);
		anim.SetBool("isDie",false);
		anim.SetBool("isJump",false);
		anim.SetBool("isRunning",false);
		anim.SetBool("isIdle",false);
		isImmortal = true;
		maxSpeed += 200;
		Invoke("slowDown",5);
	}

	void slowDown(){
		maxSpeed -= 150;
		Invoke("unImmortal",3);
	}

	void unImmortal(){
		source.PlayOneShot(unBoostSound, Utils.volumeLevel);
		anim.SetBool("isBoost",false);
		anim.SetBool("isDie",false);
		anim.SetBool("isJump",false);
		anim.SetBool("isRunning",true);
		anim.SetBool("isIdle",false);
		isImmortal = false;
	}

	public void GameOver(){
		// The death x is stored before the game-over check, so every hit overwrites it, including
		// hits after the game has ended.
		ScoreScript.getInstance().xAxisThatHeroDie = gameObject.transform.position.x;

		if(ScoreScript.getInstance().isGameOver){ return; }

		Camera.main.gameObject.GetComponent<Camera2DFollow>().stopBgSound();

		// hitSound needs at least one clip, because Random.Range with ints returns an index below
		// Length.
		source.PlayOneShot(hitSound[Random.Range(0,hitSound.Length)], Utils.volumeLevel);
		// The flash goes half a unit ahead at z -1 and grows threefold in 0.1 s. It is listed so
		// that RemoveFlashlight or RemoveAllFlashLight can destroy it later.
		flashLight1 = Instantiate(flashLight,new Vector3(transform.position.x+ 0.5f,transform.position.y,-1),Quaternion.identity); 
		flashLight1Arr.Add(flashLight1);
	
		iTween.ScaleBy(flashLight1,iTween.Hash("x",3f,"y",3f,"time",0.1f));

	

		// A boosted hero still gets the sound and flash, but it neither dies nor ends the game.
		if(isImmortal){ return; }

		if(isVisible && !ScoreScript.getInstance().isGameOver ){
			anim.SetBool("isDie",true);
			anim.SetBool("isJump",false);
			anim.SetBool("isRunning",false);
			anim.SetBool("isIdle",false);
			anim.SetBool("isBoost",false);
			// Unfreezing rotation lets the body tumble. forward becomes (1000, 250), so both
			// heroes get the force (-1000, -250); hero1 starts moving up at speed 5 and the other
			// hero moves down at 5.
			GetComponent<Rigidbody2D>().fixedAngle = false;		
			Vector2 forward = new Vector2(20.0f,5.0f);
			forward *= 50;
			if (isHero1){
				GetComponent<Rigidbody2D>().velocity = new Vector2(0,5);
				GetComponent<Rigidbody2D>().AddForce (-forward); 
			} else {
				GetComponent<Rigidbody2D>().velocity = new Vector2(0,-5);
				GetComponent<Rigidbody2D>().AddForce (-forward); 
			}
			ScoreScript.getInstance().GameOver();
		}


	}

	List<GameObject> flashLight1Arr=new List<GameObject>();


	void OnCollisionEnter2D(Collision2D collision){


	}

	public void RemoveAllFlashLight(){
		// Walking the list backwards keeps RemoveAt from shifting elements that have not been
		// visited yet.
		for (int i = flashLight1Arr.Count - 1; i >= 0; i--) {
			Destroy (flashLight1Arr [i]);
			flashLight1Arr.RemoveAt(i);
		}
	}

	/// <summary>
	/// Runs every fixed step and removes at most the oldest flash, and only once it is more than
	/// 250 units behind this hero.
	/// </summary>
	void RemoveFlashlight(){
		if (flashLight1Arr.Count > 0) {
			if (flashLight1Arr [0].transform.position.x < gameObject.transform.position.x - 250) {
				Destroy (flashLight1Arr [0]);
				flashLight1Arr.RemoveAt(0);
			}
		}
	}

	void DetectOutScreen(){
		if (ScoreScript.getInstance ().isGameStarted) {
			if (ScoreScript.getInstance().isGameStarted && !ScoreScript.getInstance().isGameOver && isVisible ) {
				// A living visible hero dies once it is more than 100 units above or below y = 0.
				if (Mathf.Abs (gameObject.transform.position.y) > 100) {
					GameOver ();	
				}
			}	
		}
	}
	void FixedUpdate(){
		DetectOutScreen ();
		RemoveFlashlight ();
		if (ScoreScript.getInstance().isGameOver) {
			return;
		}
		if (!ScoreScript.getInstance().isGameStarted) {
			return;
		}
		// The hero counts as grounded when any collider in whatIsGround lies within 0.5 units of
		// groundCheck.
		grounded = Physics2D.OverlapCircle (groundCheck.position, 0.5f, whatIsGround);
		
		if (!grounded) {
			// In the air the jump animation is set, except while boosted so that the boost
			// animation stays.
			if(!anim.GetBool("isJump") && !isImmortal){
				anim.SetBool("isJump",true);
				anim.SetBool("isRunning",false);
				anim.SetBool("isIdle",false);
			}
		} else {
			// Landing from a non-running state shows isGrounded for 0.2 s before endGrounded
			// restores running; if the hero is already running, the reset happens at once.
			if(!anim.GetBool("isRunning")){
				anim.SetBool ("isGrounded" , true);
				Invoke("endGrounded",0.2f);
			} else {
				endGrounded();
			}
		}
	}

	void Update() {
		// The hidden hero keeps the visible one's x, so after a switch it appears at the same
		// point along the track.
		if (!isVisible) {
			transform.position = new Vector3(otherHero.transform.position.x,transform.position.y , transform.position.z);
		}
	}
	public void Move(float move){
		if (!isVisible) { return; }
		if (grounded) {
			// Only the horizontal speed is set, to move times maxSpeed; the vertical speed is
			// kept.
			GetComponent<Rigidbody2D>().velocity = new Vector2 (move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		} else {
			GetComponent<Rigidbody2D>().velocity = new Vector2 (move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	public void playSoundJump(){
		// The jump sound is skipped while this source is playing any clip, so sounds don't stack.
		if (!source.isPlaying) {
			source.PlayOneShot (jumpSound [Random.Range (0, jumpSound.Length)], Utils.volumeLevel);
		}
	}

	public void glad(){
		isGladding = true;
		anim.SetBool("isGlad",true);
		anim.SetBool("isRunning",false);
		anim.SetBool("isGrounded",false);
		anim.SetBool("isJump",false);
		// unGlad restores running after 1.5 s; until then endGrounded leaves the animator alone.
		Invoke("unGlad",1.5f);
	}

	void unGlad(){
		isGladding = false;
		anim.SetBool("isRunning",true);
		anim.SetBool("isGlad",false);
	}

	/// <summary>
	/// direction 1 pushes up and -1 pushes down; HeroUserScript passes 1 for hero1 and -1 for the
	/// other hero.
	/// </summary>
	public void Jump(int direction = 1){

		if (grounded  && !switchingWorld){

			if(!anim.GetBool("isJump")){



				if(!isImmortal){
					anim.SetBool("isJump",true);
				}
				anim.SetBool("isRunning",false);
				anim.SetBool("isIdle",false);
			}

			playSoundJump();


			// Zeroing vertical speed first makes every jump the same, whatever the current fall
			// speed. The force is then (15, jumpForce × direction), e.g. (15, -400) for -1.
			GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,0);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(15,jumpForce * direction));
		}
	}
	
	public void SwitchWorld(){


		// No switch happens while hero1 is above y 1.6 or hero2 is below y -1.6.
		if (ScoreScript.getInstance().hero1.transform.position.y > 1.6 || ScoreScript.getInstance().hero2.transform.position.y < -1.6) {
			return;
		}

		if (switchingWorld) { return; }

		switchingWorld = true;

		isVisible = !isVisible;
		heroAnimation.GetComponent<Renderer>().enabled = isVisible;
		if(isVisible){
			source.PlayOneShot(switchSound, Utils.volumeLevel);
			// The appearing hero takes the velocity of the camera's current target, which is the
			// hero being left. It then becomes the camera target and takes the Player tag and
			// layer. The hidden hero is untagged, moved to Default and put to sleep.
			GetComponent<Rigidbody2D>().velocity = cameraScript.target.GetComponent<Rigidbody2D>().velocity;
			// set camera follow to
			cameraScript.setTarget(transform);
			gameObject.tag ="Player";
			gameObject.layer = LayerMask.NameToLayer("Player");
			gameObject.GetComponent<Rigidbody2D>().WakeUp();
		} else {
			gameObject.tag ="Untagged";
			gameObject.layer = LayerMask.NameToLayer("Default");
			gameObject.GetComponent<Rigidbody2D>().Sleep();
		}
		Invoke("setSwitchingWorldFalse",0.15f);
	}

	public float distanceToGround(){
		// Adds the distances to the nearest whatIsGround hit straight down and straight up; a ray
		// that hits nothing adds 0.
		RaycastHit2D hitDown = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), -Vector2.up, Mathf.Infinity, whatIsGround); //Shoot ray down
		RaycastHit2D hitUp = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.up, Mathf.Infinity, whatIsGround); //Shoot ray up
		return Mathf.Abs(hitDown.distance) + Mathf.Abs(hitUp.distance);
	}

	void setSwitchingWorldFalse(){
		switchingWorld = false;
	}

	void endGrounded(){
		// Does nothing after game over or while glad; running is not set while boosted.
		if (ScoreScript.getInstance().isGameOver) {
			return;
		}
		if(isGladding){ return; }
		anim.SetBool ("isGrounded" , false);
		if (!isImmortal) {
			anim.SetBool("isRunning",true);
		}
		anim.SetBool("isJump",false);
	}
}
