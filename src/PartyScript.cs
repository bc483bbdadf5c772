/*
 * Runs a one-shot party effect. StartAnim fades body and particles in, plays the shoot animation,
 * sound and particles, then resets the animation and fades the body out.
 */
using UnityEngine;

public class PartyScript : MonoBehaviour {

	public GameObject partyBody;
	public GameObject partyparticle;
	public AudioClip boomboom;

	AudioSource audioSrc;

	// Use this for initialization
	void Start () {
		audioSrc = gameObject.GetComponent<AudioSource>();

		partyBody.SetActive(true);		
		partyparticle.GetComponent<ParticleSystem>().Stop();
	}

	public void StartAnim () {

		iTween.FadeTo(partyBody, iTween.Hash("alpha",1f, "time", 0.05f));
		iTween.FadeTo(partyparticle, iTween.Hash("alpha",1f, "time", 0.05f));


		// The 0.25 second wait lets the 0.05 second fade-in finish before the shot.
		Invoke("play", 0.25f);
	}

	void play()
	{
		partyBody.GetComponent<Animator>().SetBool("idle",false);
		partyBody.GetComponent<Animator>().SetBool("shoot",true);
		// Volume comes from the shared Utils.volumeLevel setting.
		audioSrc.PlayOneShot(boomboom, Utils.volumeLevel);
		// Reset runs 1.25 seconds after StartAnim was called.
		Invoke("hidebody", 1f);
		partyparticle.GetComponent<ParticleSystem>().Play();
	}

	void hidebody()
	{
		 partyBody.GetComponent<Animator>().SetBool("idle",true);
		 partyBody.GetComponent<Animator>().SetBool("shoot",false);
		iTween.FadeTo(partyBody, iTween.Hash("alpha",0f, "time", 0.5f));
		iTween.FadeTo(partyBody, iTween.Hash("alpha",0f, "time", 0.5f, "delay", 0.5f));
	}

	public void stop()
	{
		// Deactivates the whole object, body and particles included.
		gameObject.SetActive(false);
	}
}
