/*
 * Moves an obstacle up or down by its own rendered height, once, when the hero comes within
 * startRotatePos units. A hit from the player stops the tween, and disabling the obstacle puts it
 * back at its starting y.
 */
using UnityEngine;

public class ObtacleMovingScript : MonoBehaviour {

	public float time = 1.0f;

	public float delay;


	private bool startRotate;

	private bool rotated;

	public float startRotatePos = 25;

	public bool moveUpDirection = true;



	private float originalY;

	// Use this for initialization
	void Start () {
		originalY = transform.position.y;
	}

	void OnEnable(){
		startRotate = false;
		rotated = false;
		originalY = transform.position.y;
	}

	void OnDisable(){
		transform.position = new Vector3 (transform.position.x, originalY, transform.position.z);
	}

	void moveUp(){

		if (moveUpDirection) {
			// The tween is named MoveBy so that StopByName can stop it; it uses an elastic ease
			// over 2 s after a 0.04 s delay.
			iTween.MoveBy (gameObject, iTween.Hash ("name", "MoveBy", "y", GetComponent<Renderer> ().bounds.size.y, "easeType", "easeInOutElastic", "delay", .04, "time", 2f));
		} else {
			iTween.MoveBy (gameObject, iTween.Hash ("name", "MoveBy", "y",-GetComponent<Renderer> ().bounds.size.y, "easeType", "easeInOutElastic", "delay", .04, "time", 2f));
		}
	}

	void OnCollisionEnter2D(Collision2D collision){

		if (collision.gameObject.tag == "Player") {
			iTween.StopByName (gameObject, "MoveBy");
		}
	
	}

	void FixedUpdate(){
		if (!rotated && !startRotate) {
			// With the default of 25, the move starts once the hero's x exceeds the obstacle's x
			// minus 25.
			if(Utils.getXHero() > transform.position.x - startRotatePos){
				startRotate = true;
			}
		}
		
		if (startRotate && !rotated) {
			rotated = true;
			moveUp();
		}
		if(ScoreScript.getInstance().isGameOver){
			
			startRotate = false;
		}
	}
}
