/*
 * Triggers a toilet object once the game has started and the leading hero is within distance of
 * it. Walkup plays a walk-up sound and animation and, 0.25 s later, Run starts moving the object
 * along +x. Idle restores the idle state after time seconds. The isWalkingUp and isRunning flags
 * are set in turn and cleared together in Idle, so the sequence cannot restart partway through.
 */
using UnityEngine;

public class ToiletScript : MonoBehaviour {

	private Animator anim;

	private bool isRunning = false;
	private bool isWalkingUp = false;
	public float speed = 0.5f;
	public AudioClip[] runSound,walkupSound;

	private AudioSource audioSrc;
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		audioSrc = GetComponent<AudioSource>();
	}

	public float time = 5.0f;
	public float distance = 15.0f;
	void FixedUpdate () {
		if (ScoreScript.getInstance().isGameStarted)
		{
			// Fires when the leading hero's x passes the toilet's x minus distance. For example, a
			// toilet at x 40 with distance 15 triggers once a hero passes x 25.
			if (Utils.getXHero() > transform.position.x - distance
			    && !isRunning && !isWalkingUp)
			{
				Walkup ();
			}
		}

		if (isRunning)
		{
			// The object moves by speed on each physics step, not scaled by frame time, so speed
			// is measured in units per FixedUpdate.
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + speed, gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}

	void Walkup()
	{
		if (isWalkingUp)
			return;

		// Both heroes react when the walk-up begins.
		ScoreScript.getInstance().hero1.GetComponent<HeroScript>().glad();
		ScoreScript.getInstance().hero2.GetComponent<HeroScript>().glad();

		isWalkingUp = true;
		// Picks a random clip, since the int Range excludes its upper bound of Length.
		audioSrc.PlayOneShot(walkupSound[UnityEngine.Random.Range(0,walkupSound.Length)],1);
		anim.SetBool ("walkup", true);
		anim.SetBool("run", false);
		anim.SetBool ("idle", false);

		Invoke ("Run", 0.25f);
	}

	void Run()
	{
		if (isRunning)
			return;

		isRunning = true;
		audioSrc.PlayOneShot(runSound[UnityEngine.Random.Range(0,runSound.Length)]);
		anim.SetBool ("run", true);
		anim.SetBool("walkup", false);
		anim.SetBool ("idle", false);

		Invoke("Idle", time);
	}

	void Idle()
	{
		// With both flags cleared, FixedUpdate can start a new walk-up if a hero is still within
		// range.
		isRunning = false;
		isWalkingUp = false;

		anim.SetBool ("run", false);
		anim.SetBool("walkup", false);
		anim.SetBool ("idle", true);
	}
}
