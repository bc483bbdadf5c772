/*
 * An obstacle that scores once when the hero passes its x. When the player hits it, it plays a hit
 * animation on its parent's Animator and calls GameOver on the visible hero. Unless fixedWhenHit
 * is set, the hit also adds a rigidbody and shoves the obstacle away. OnDisable and OnEnable undo
 * the rotation, colliders, position and body so the object can be reused.
 */
using UnityEngine;

public class ObtacleScript : MonoBehaviour {

	[SerializeField]private float zAxis;

	[SerializeField] private LayerMask whatIsHero;
	
	private Animator anim;
	
	private bool hasPassed;

	public bool fixedWhenHit;

	private Vector3 originalPos;
	// Use this for initialization
	void Start () {
		originalPos = transform.localPosition;
		// A zero zAxis leaves z unchanged.
		if (zAxis < 0 || zAxis > 0) {
			transform.position = new Vector3(transform.position.x,transform.position.y,zAxis);
		}
		// The parent must have an Animator.
		anim = gameObject.transform.parent.GetComponent<Animator>();
	}

	void OnDisable(){
		transform.localRotation=Quaternion.identity;
		if (gameObject.GetComponent<BoxCollider2D>() != null) {
			gameObject.GetComponent<BoxCollider2D>().enabled = true;	
		}
		if (gameObject.GetComponent<PolygonCollider2D>() != null) {
			gameObject.GetComponent<PolygonCollider2D>().enabled = true;	
		}
		transform.localPosition = originalPos;
	}

	void OnEnable(){
		hasPassed = false;
		Rigidbody2D r = gameObject.GetComponent<Rigidbody2D>();
		if (r != null) {
			Destroy(r);
		}
	}
	
	void touchHeroHandler(int hero){
		if (hero == 1) {
			// GameOver hero 1
			ScoreScript.getInstance().hero1.GetComponent<HeroScript>().GameOver();
		} else {
			// GameOver hero 2
			ScoreScript.getInstance().hero2.GetComponent<HeroScript>().GameOver();
		}
	}

	void FixedUpdate(){
		if (ScoreScript.getInstance ().isGameOver) {
			return;
		}
		if (!hasPassed) {
			// Passing is judged by x alone, using Utils.getXHero.
			if(Utils.getXHero() > transform.position.x){
				hasPassed = true;
				// Check su kien vuot qua
				ScoreScript.getInstance ().IncreaseScore();
				
			}
		}
	}
	
	
	
	
	
	
	void OnCollisionEnter2D(Collision2D collision){
		if (ScoreScript.getInstance().isGameOver) { return; } 
		if (collision.gameObject.tag != "Player") {return;}
		anim.SetBool("idle",false);
		anim.SetBool("jumpedOn",false);
		anim.SetBool("touched",true);
		Invoke("setIdle",0.5f);
		Vector2 forward = new Vector2(0,0);
		Rigidbody2D r = gameObject.GetComponent<Rigidbody2D>();
		
		// A loose obstacle gets a freely rotating body with mass 50 and gravity scale 10.
		if (!fixedWhenHit) {
			if (r == null) {
				r = gameObject.AddComponent<Rigidbody2D> ();
			}
			r.fixedAngle = false;
			r.mass=50;
			r.gravityScale = 10;
		}
		
		
		
		// Both checks can run; if both heroes are visible, both get GameOver and hero2's velocity
		// sets the push.
		if (ScoreScript.getInstance().hero1.GetComponent<HeroScript>().isVisible) {
			touchHeroHandler(1);
			if(!fixedWhenHit){
				forward = ScoreScript.getInstance().hero1.GetComponent<HeroScript>().GetComponent<Rigidbody2D>().velocity*15000;
				iTween.RotateBy(gameObject,iTween.Hash("z",-0.1f, "time",2f));
			}
			
		} 
		if (ScoreScript.getInstance().hero2.GetComponent<HeroScript>().isVisible) {
			touchHeroHandler(2);
			if(!fixedWhenHit){
				forward = ScoreScript.getInstance().hero2.GetComponent<HeroScript>().GetComponent<Rigidbody2D>().velocity*15000;
				// For hero2 the vertical push is flipped and the spin goes the other way.
				forward.y *= -1;
				iTween.RotateBy(gameObject,iTween.Hash("z",0.1f, "time",2f));
			}
			
		} 
		
		
		// Colliders turn off when the obstacle is knocked loose or either hero is boosted, so a
		// boosted hero, whom GameOver leaves alive, passes through.
		if(!fixedWhenHit || ScoreScript.getInstance().hero1.GetComponent<HeroScript>().isImmortal 
		   || ScoreScript.getInstance().hero2.GetComponent<HeroScript>().isImmortal)
		{
			if (gameObject.GetComponent<BoxCollider2D>() != null) {
				gameObject.GetComponent<BoxCollider2D>().enabled = false;	
			}
			if (gameObject.GetComponent<PolygonCollider2D>() != null) {
				gameObject.GetComponent<PolygonCollider2D>().enabled = false;	
			}
		}
		
		// x is always 25000 regardless of hero speed, and only y keeps the hero-based value; a
		// hero1 velocity of (1, 2) gives (25000, 30000).
		forward.x = 25000;
		if (!fixedWhenHit) {
			r.AddForce (forward);
		}
		
	}
	
	
	
	void setIdle(){
		anim.SetBool("idle",true);
		anim.SetBool("touched",false);
		anim.SetBool("jumpedOn",false);
	}
}
