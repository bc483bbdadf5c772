/*
 * After appear is called, waits 2 s and then plays the attached sound. It then sets the label to
 * TAP TO CONTINUE and blinks it by ping-ponging its CanvasGroup alpha. From that point FixedUpdate
 * calls ScoreScript.StartPlay whenever a touch, on iPhone or Android, or a held left mouse button
 * is seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {
	public float time = 0.5f;
	public int direction = 1;
	public float delay = 0.0f;
	private AudioSource soundSrc;
	public GameObject text;
	// Use this for initialization

	bool touchToContinue = false;
	bool aTouch;

	public void appear () {
	
		// The source is fetched here rather than in Start because changetext, which plays it, runs
		// only after appear.
		soundSrc = GetComponent<AudioSource>();
		Invoke ("changetext", 2.0f);
	}

	void changetext()
	{
		touchToContinue = true;
		soundSrc.Play();
		text.GetComponent<Text>().text = "TAP TO CONTINUE";
		// The tween runs on text but sends each value to changeAlpha on this object, which applies
		// it to text's CanvasGroup.
		iTween.ValueTo(text, iTween.Hash("from", 1.0f, "to", 0.0f,
		                                 "onupdate", "changeAlpha", "onupdatetarget", gameObject,
		                                 "time", 0.5f, "loopType", "pingPong"
		                                 ));
	}

	void changeAlpha(float a)
	{
		text.GetComponent<CanvasGroup>().alpha = a;
	}

	void FixedUpdate () {
		if (touchToContinue)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
				// Any touch counts, including one still held, so input is checked on every physics
				// step rather than on press.
				aTouch = (Input.touchCount > 0);
			} else {
				aTouch = Input.GetMouseButton(0);
			}
			// Input counts only after changetext has set the label to this exact string.
			if (aTouch && text.GetComponent<Text>().text == "TAP TO CONTINUE")
			{
				ScoreScript.getInstance().StartPlay();
			}
		}
	}
}
