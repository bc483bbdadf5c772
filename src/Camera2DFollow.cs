/*
 * Keeps the main camera on a target transform and owns the scene's background music and mute
 * buttons. Start records the target's position and z offset, detaches the camera and fades the
 * music in. Each frame, Update calls updatePos only while ScoreScript reports a started,
 * unfinished game; setTarget runs one updatePos step toward the new transform before switching to
 * it.
 */
using UnityEngine;

public class Camera2DFollow : MonoBehaviour {

	public Transform target;
	public Transform backgroundCam;
	public float damping = 1;
	public float lookAheadFactor = 3;
	public float lookAheadReturnSpeed = 0.5f;
	public float lookAheadMoveThreshold = 0.1f;
	
	private float offsetZ;
	private Vector3 lastTargetPosition;
	private Vector3 currentVelocity;
	private Vector3 lookAheadPos;
	
	public AudioSource audioSrc;
	public GoogleAnalyticsV3 googleAnalytics;
	public AudioClip btnSound;
	public GameObject btnOffVolume;
	public GameObject btnOnVolume;
	private bool isSettingTarget = false;


	void Start () {
	
		googleAnalytics.LogScreen("PlayScene");
		audioSrc = GetComponent<AudioSource>();
		
		// iTween passes values from 0 to 1 over one second to changeVolumn, so the music fades in
		// instead of starting at full volume.
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","changeVolumn","onupdatetarget",gameObject,"time",1f, "oncompletetarget",gameObject));
		
		lastTargetPosition = target.position;
		offsetZ = (transform.position - target.position).z;
		transform.parent = null;
		
		backgroundCam.position = new Vector3(backgroundCam.position.x,transform.position.y,backgroundCam.position.z);
		playBgSound();
	}

	public void offVolume(){
	
		audioSrc.PlayOneShot(btnSound, Utils.volumeLevel);
		
		// AudioListener.volume is global, so this silences every source in the scene, not only
		// audioSrc.
		AudioListener.volume = 0;
		
		btnOffVolume.SetActive(false);
		btnOnVolume.SetActive(true);
	
	}
	public void onVolume(){
	
		audioSrc.PlayOneShot(btnSound, Utils.volumeLevel);
		
		AudioListener.volume = 1;
		
		btnOffVolume.SetActive(true);
		btnOnVolume.SetActive(false);
	}
	
	private void changeVolumn(float v){
	
		audioSrc.volume = v;
	
	}
	
	public void stopBgSound(){
		audioSrc.Stop();
	}
	
	public void playBgSound(){
		audioSrc.Play();
		backgroundCam.position = new Vector3(backgroundCam.position.x,gameObject.transform.position.y,backgroundCam.position.z);
	}
	
	public void setTarget(Transform newTarget)
	{	
		updatePos(newTarget);
	
		isSettingTarget = true;
		target = newTarget;
		isSettingTarget = false;
		lastTargetPosition = target.position;
	
	}
	
	private void updatePos(Transform newTarget){
		// Only x movement sets the look-ahead: with threshold 0.1 and factor 3, a move of +0.4
		// sets lookAheadPos to (3,0,0), while smaller moves shrink it toward zero at
		// lookAheadReturnSpeed units per second.
		float xMoveDelta = (newTarget.position - lastTargetPosition).x;
		bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;
		
		if (updateLookAheadTarget) {
			lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		} else {
			lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);		
		}
		
		Vector3 aheadTargetPos = newTarget.position + lookAheadPos + Vector3.forward * offsetZ;
		Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref currentVelocity, damping);
		
		newPos.z = -10;
		
		lastTargetPosition = target.position;		
		
		
		// The camera's x is locked 5 units right of the target and its z at -20, so only y follows
		// the smoothed position; the background camera copies that y.
		transform.position = new Vector3(newTarget.position.x+5,newPos.y,-20f);
		backgroundCam.position = new Vector3(backgroundCam.position.x,newPos.y,backgroundCam.position.z);
	}
	
	void Update () {
		
		if(!ScoreScript.getInstance().isGameStarted) return;
		if(ScoreScript.getInstance().isGameOver) return;
		
		if(isSettingTarget) return;
		
		updatePos(target);
		
	}
}
