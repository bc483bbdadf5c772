/*
 * Plays the sound clip at the obstacle once whichever hero is further right comes within range
 * horizontally, then waits ten seconds before it can play again.
 */
using UnityEngine;

public class ObtacleSoundScript : MonoBehaviour {

	public AudioClip sound;
	public int range=50;
	private bool played;
	private float delay=10f;
	private float timing;
	// Use this for initialization
	void Start () {
		played = false;
		timing = Time.time;		
	}			
	
	void FixedUpdate(){
		// Example: heroes at x 100 and 130 and obstacle at 170 give 40, under 50, so it fires if
		// the cooldown has passed.
		if (Mathf.Abs (Mathf.Max(ScoreScript.getInstance().hero1.transform.position.x,ScoreScript.getInstance().hero2.transform.position.x)  - gameObject.transform.position.x) <range && timing < Time.time) {		
					played = true;
					timing = Time.time + delay;
					}

		if (played) {
			AudioSource.PlayClipAtPoint (sound, transform.position);
			played = false;
		}
	}

}
