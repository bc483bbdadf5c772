/*
 * Flips a cactus to face the hero once the hero's x passes it, with a sound and an elastic
 * stretch, and plays a kiss animation and sound 0.25 s after the player collides with it.
 */
using UnityEngine;

public class CatusScript : MonoBehaviour {

	AudioSource source;
	public AudioClip sound;
	
	public AudioClip soundkiss;
	
	Animator anim;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource>();
		anim = gameObject.transform.parent.gameObject.GetComponent<Animator>();
	
	}
	
	
	bool turned = false;
	
	void OnEnable()
	{
		turned = false;
		// Scale returns to 1.1 with positive x, so each re-enable starts unturned.
		transform.localScale = new Vector3(1.1f, 1.1f, transform.localScale.z);
	}
	
	void OnCollisionEnter2D (Collision2D collision) {
        if (collision.gameObject.tag == "Player")
        {
			Invoke("kiss",0.25f);
        }
    }
	
	
	void kiss(){
		anim.SetBool("kiss",true );
		source.PlayOneShot(soundkiss, Utils.volumeLevel);
	}
	
	void FixedUpdate() {
		
		
		if(!turned)
		{
			if(Utils.getXHero()> transform.position.x)
			{
				source.PlayOneShot(sound, Utils.volumeLevel);
				turned = true;
				iTween.ScaleBy(gameObject, iTween.Hash("y",1.1f, "ease", "EaseInOutElastic", "time", 0.25f));
				// Negating x mirrors the sprite to face the other way.
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y,transform.localScale.z);
				
			}
			
		}
		
		
	}
}
