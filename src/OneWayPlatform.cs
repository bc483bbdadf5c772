using UnityEngine;

public class OneWayPlatform : MonoBehaviour {

	//Platform starts as a trigger, in case the player is inside it at start
	void Start () {
		// Acts on the parent's collider; this object only holds the trigger that drives the
		// switch.
		transform.parent.gameObject.layer = LayerMask.NameToLayer ("Default");
		transform.parent.GetComponent<BoxCollider2D> ().isTrigger = true;
	}
	
	//When something enters the platform, make it a collider on the ground layer
	void OnTriggerEnter2D (Collider2D player){
		// Solid only while something is inside the trigger zone, so a character can pass up
		// through it.
		transform.parent.gameObject.layer = LayerMask.NameToLayer ("Ground");
		transform.parent.GetComponent<BoxCollider2D> ().isTrigger = false;
	}


	/// <summary>
	/// Reverts to a pass-through trigger once nothing is inside.
	/// </summary>
	void OnTriggerExit2D (Collider2D player){
		transform.parent.gameObject.layer = LayerMask.NameToLayer ("Default");
		transform.parent.GetComponent<BoxCollider2D> ().isTrigger = true;
	}
}
