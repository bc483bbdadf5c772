/*
 * Switches the parent's Animator from idle to grow, with a random sound, once the parent's x falls
 * below the rightmost hero's x plus 14. It then sets idle and beginFalse on its first layer-8
 * collision. OnEnable clears both flags so a re-enabled object runs the sequence again.
 */
using UnityEngine;

public class MushroomScript : MonoBehaviour {

	private bool startDrop;
	private bool dropped;

	public AudioClip[] soundGrow2;
	private AudioSource sound;

	// Use this for initialization
	void Start () {
		sound = GetComponent<AudioSource> ();	
	}

	void OnEnable(){
		startDrop = false;
		dropped = false;

		gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("grow",false);
	}
	
	void FixedUpdate () {
		
		if (!startDrop) {
			// For example, heroes at x 10 and 20 give a threshold of 34.
			if(gameObject.transform.parent.transform.position.x < Mathf.Max(ScoreScript.getInstance().hero1.transform.position.x,ScoreScript.getInstance().hero2.transform.position.x) + 14
				) {
				startDrop = true;
				gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("idle",false);
				gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("grow",true);
				sound.PlayOneShot(soundGrow2[Random.Range(0,soundGrow2.Length)],Utils.volumeLevel);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		if(!dropped && collision.gameObject.layer == 8){
			dropped = true;
			gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("idle",true);
			gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("beginFalse",true);
		}
	}
}
