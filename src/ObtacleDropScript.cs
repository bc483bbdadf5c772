/*
 * A block that starts 15 units above its placed height and falls when the foremost hero gets near.
 * At 30 units ahead it starts ScoreScript's warning, and at 16 it plays a sound and drops under a
 * rigidbody added at that moment. OnEnable and OnDisable restore the raised, bodiless state so the
 * object can be reused.
 */
using UnityEngine;

public class ObtacleDropScript : MonoBehaviour {

	private bool startDrop;

	private bool dropped;

	private bool startWarning;

	public AudioClip dropSound;
	private AudioSource sound;

	private Animator anim;

	private float originalY;

	// Use this for initialization
	void Awake () {
	
		anim = gameObject.GetComponent<Animator> ();
		// Awake runs once, so the 15-unit lift is applied once and originalY keeps the raised
		// height for each OnEnable.
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x ,transform.position.y + 15, gameObject.transform.position.z);
		originalY = transform.position.y;
		sound = GetComponent<AudioSource> ();
	}

	void OnEnable(){
		gameObject.transform.position = new Vector3 (gameObject.transform.position.x , originalY, gameObject.transform.position.z);
		startDrop = false;
		dropped = false;
		startWarning = false;
		GetComponent<BoxCollider2D>().isTrigger = false;
	}

	void OnDisable(){
		// Removing the added body keeps a reused block hanging until its next drop.
		Rigidbody2D r = gameObject.GetComponent<Rigidbody2D>();
		if (r != null) {
			Destroy(r);
		}
	}

	void FixedUpdate () {
		if (!startWarning) {
			// Distances are measured from the larger x of the two heroes.
			if(gameObject.transform.position.x < Mathf.Max(ScoreScript.getInstance().hero1.transform.position.x, ScoreScript.getInstance().hero2.transform.position.x) +30){
				startWarning = true;
				ScoreScript.getInstance().startWarning();
			}
		}
		if (!startDrop) {
			
			if(gameObject.transform.position.x < Mathf.Max(ScoreScript.getInstance().hero1.transform.position.x, ScoreScript.getInstance().hero2.transform.position.x) +16){
				startDrop = true;
				sound.PlayOneShot(dropSound, Utils.volumeLevel);
				Rigidbody2D r = gameObject.AddComponent<Rigidbody2D>();
				// The body is heavy and falls fast: mass 3000, gravity scale 4, plus a downward
				// push of 10000.
				r.mass=3000;
				r.gravityScale = 4;
				
				r.AddForce(new Vector2(0,-10000));
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision){

		// Layer 8 is compared as a raw index. After the first such hit, the block becomes a
		// trigger so it no longer blocks, until OnEnable makes it solid again for reuse.
		if (!dropped && collision.gameObject.layer == 8) {
			ScoreScript.getInstance().stopWarning();
			anim.SetBool("fall",true);
			dropped = true;
			GetComponent<BoxCollider2D>().isTrigger = true;
			iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("y",0.5f , "time", 0.05f));
		}
	}

	
}
