/*
 * Shows one frame of a story sequence. When the saved play count is 0, the frame fades its
 * CanvasGroup in from transparent and plays its first sound clip. The first frame plays that clip
 * from a 3 s timer, and every other frame plays it when the fade starts. When the fade ends, a
 * frame flagged isMeetToilet loads LoadScene 2 s later. If the play count is above 0, only the
 * first frame acts, loading LoadScene after 2 s.
 */
using UnityEngine;

public class StoryScript : MonoBehaviour {
	public float time = 0.5f;
	public float delay = 0.0f;
	public AudioClip[] sound;
	private AudioSource soundSrc;
	public bool isMeetToilet = false;
	public bool isFirstFrame = false;
	public bool isSecondFrame = false;
	private int playCount;
	const string PLAY_COUNT = "playcount";
	// Use this for initialization

	void Start () {
		// GetInt returns 0 when the key has never been saved, so a first run takes the else
		// branch.
		playCount = PlayerPrefs.GetInt(PLAY_COUNT);
		if (playCount > 0)
		{
			if (isFirstFrame)
			{
				Invoke("nextScene", 2.0f);
			}
		}
		else
		{
			// Both sound paths, the 3 s timer and startAnim, are reached only from this branch,
			// which is why the source is fetched here.
			soundSrc = GetComponent<AudioSource>();
			if (isFirstFrame)
			{
				Invoke("playStorySound", 3f);
			}
			if (isFirstFrame || isSecondFrame)
			{
				GetComponent<CanvasGroup>().alpha = 0.0f;
				iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, 
				                                       "time", time, "delay", delay, "onstart", "startAnim", "onstarttarget", gameObject,
				                                       "oncomplete", "complete",
				                                       "onupdate", "changealpha"
				                                       ));
			}
			else
			{
				GetComponent<CanvasGroup>().alpha = 0.0f;
				iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, 
				                                       "time", time, "delay", delay, "onstart", "startAnim", "onstarttarget", gameObject,
				                                       "oncomplete", "complete",
				                                       "onupdate", "changealpha"
				                                       ));
			}
		}
	}

	/// <summary>
	/// Invoke and the iTween onstart, onupdate and oncomplete hooks find these methods by their
	/// names, so the names must match the strings above.
	/// </summary>
	void changealpha(float a)
	{
		GetComponent<CanvasGroup>().alpha = a;
	}

	void playStorySound(){
		// Always plays the first clip, at the shared Utils.volumeLevel.
		soundSrc.PlayOneShot(sound[0],Utils.volumeLevel);
	}

	void startAnim(){
		// The first frame's clip is already scheduled in Start, so skipping it here stops it from
		// playing twice.
		if(sound.Length > 0 && !isFirstFrame){
			playStorySound ();
		}
	}

	void complete()
	{
		if (isMeetToilet)
		{
			Invoke("nextScene", 2.0f);
		}
	}

	void nextScene()
	{
		Application.LoadLevel("LoadScene");
	}
}
