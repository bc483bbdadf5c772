/*
 * Sets the parent's animator flag "touched" when an object tagged "Player" collides with this one.
 */
using UnityEngine;

public class ShitScript : MonoBehaviour {

	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = gameObject.transform.parent.gameObject.GetComponent<Animator> ();
	}

	void OnCollisionEnter2D (Collision2D collision)
	{		
		if (collision.gameObject.tag == "Player") {
			anim.SetBool("touched", true);
		}
	}
}
