/*
 * Plays the parent's pass animation once when a collider enters the trigger, and resets it to idle
 * whenever this object is enabled again.
 */
using UnityEngine;

public class CarrotPassedScript : MonoBehaviour {

	Animator anim;
	bool passed = false;
	
	void OnEnable()
	{
		passed = false;
		
		// On the first enable this is still null, because Start fetches the Animator only
		// afterwards.
		if(anim != null)
		{
			anim.SetBool("pass", false);
			anim.SetBool("idle", true);
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(!passed)
		{
			passed = true;
			anim.SetBool("pass", true);
			anim.SetBool("idle", false);
		}
	}

	// Use this for initialization
	void Start () {
		
		anim = transform.parent.gameObject.GetComponent<Animator>();
	
	}
	

}
