/*
 * Gives a star a random size, then pulses it forever with a ping-pong iTween ScaleBy whose amount,
 * duration and delay are each random.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {

// Use this for initialization
	void Start () {
	
		float scale = UnityEngine.Random.Range(25.0f, 35.0f);
		float amount = UnityEngine.Random.Range(0.6f, 0.8f);
		float speed = UnityEngine.Random.Range (0.1f, 0.3f);
		float delay = UnityEngine.Random.Range (0.05f, 0.1f);
		// X and y share one random value between 25 and 35, and z is set to 0.
		transform.localScale = new Vector3(scale, 
			                               scale, 0);
			iTween.ScaleBy(gameObject, iTween.Hash("y", amount, "x", amount, 
			                                       "easeType", "easeInOutExpo", "loopType", "pingPong",
			                                       "time", speed, "delay", delay));
	}
}
