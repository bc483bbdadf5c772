/*
 * Runs each round from one shared instance that other scripts reach through getInstance and read
 * for isGameOver, showPopupGameOver, the heroes and scrollBackgroundDirection. StartGame shows the
 * tutorial on the first call of a session and otherwise calls StartPlay, which launches hero1 and
 * shows the score display; IncreaseScore raises the score and the heroes' speed. GameOver waits
 * one second and then ends the round with doGameOver or offers a continue. Accepting the continue
 * runs a timed chain through Invoke and tween callbacks: startReviveSoundFunc, then
 * cameraMoveComplete, then heroReadyToRestart. The last score and the play count are stored in
 * PlayerPrefs.
 */
using UnityEngine.UI;
using System;
using UnityEngine;

public class ScoreScript: MonoBehaviour
{
	private static ScoreScript instance;
	/// <summary>
	/// Text on this same object; IncreaseScore and StartGame write the score into it.
	/// </summary>
	private static Text scoreText;

	private const string HIGH_SCORE = "highscore";
	/// <summary>
	/// PlayerPrefs key written with the score on each doGameOver and read back by
	/// initLogoAndButton.
	/// </summary>
	public const string PREVIOUS_SCORE = "previousScore";

	/// <summary>
	/// PlayerPrefs key for playCount, saved by StartPlay.
	/// </summary>
	private const  string PLAY_COUNT = "playcount";



	public GameObject debugText;

	public int score;
	public GameObject hero1;
	public GameObject hero2;
	public bool isGameStarted;
	public bool isGameOver;

	public GameObject btnStart;

	/// <summary>
	/// A zero vector means no position has been recorded yet; StartPlay slides the button 1500
	/// units away, so a later initLogoAndButton puts it back here.
	/// </summary>
	private Vector3 btnStartPos = new Vector3(0,0,0);

	public GameObject flashLight;
	public GameObject logo;

	private static bool firstTime;

	private  AudioSource[] audioSrc;

	private AudioSource audioSrc2;

	public int previousScore;

	public GameObject gameOverCanvas;

	public GameObject toilet;

	public GameObject[] objectsDestroyWhenRestart;



	public GameObject spawnGround;

	public GameObject tutorialCanvas;

	public GameObject warning;

	public AudioClip warningSound;

	/// <summary>
	/// Field-of-view targets in degrees; FixedUpdate eases toward zoomOut1.
	/// </summary>
	private const int zoomOut1 = 93;
	private const int zoomOut2 = 98;
	private const int zoomOut3 = 103;
	private const int zoomOut4 = 105;

	/// <summary>
	/// ScrollScript multiplies its texture offset by this value: 1 scrolls forward and -1 runs the
	/// background backward while a revive rewinds.
	/// </summary>
	public int scrollBackgroundDirection = 1;

	/// <summary>
	/// Static, so it stays false after the first StartGame and the tutorial is shown once per run
	/// of the app.
	/// </summary>
	private static bool firstTimeOfSession = true;

	private const float speedZoom = 0.5f;

	public GameObject videoPopup;

	public GameObject canvasGameplay;

	public AudioClip startReviveSound;
	public AudioClip finishReviveSound;
	public AudioClip buttonSound;

	/// <summary>
	/// Hero x at the moment of death; the revive respawns hero1 25 units behind it.
	/// </summary>
	private float latestGameOverHeroXAxis;

	/// <summary>
	/// Static count of continue offers made; once it is above zero, GameOver ends the round without
	/// offering another.
	/// </summary>
	public static int continueGameCount;

	public float xAxisThatHeroDie;

	private float posXHero;

	private int watchVideoCount;

	public GoogleAnalyticsV3 googleAnalytics;

	public bool showPopupGameOver;

	public GameObject btnOffVolume;
	public GameObject btnOnVolume;

	public GameObject btnLeft;
	public GameObject btnRight;

	/// <summary>
	/// Loaded from PlayerPrefs and raised by one on every StartPlay call.
	/// </summary>
	public int playCount;



	// Use this for initialization
	void Start ()
	{

		initLogoAndButton();

	}

	/// <summary>
	/// Resets the title screen: it loads the saved counters, hides the parent of the score text,
	/// plays the logo and button intro tweens, zeroes the score and registers this object as the
	/// shared instance.
	/// </summary>
	public void initLogoAndButton(){
		playCount = PlayerPrefs.GetInt(PLAY_COUNT);
		previousScore = PlayerPrefs.GetInt(PREVIOUS_SCORE);
		gameObject.transform.parent.gameObject.SetActive(false);

		// MoveFrom starts the logo at y 10 and springs it back to its placed position.
		iTween.MoveFrom(logo, iTween.Hash("y", 10f, "easeType", "easeOutElastic"));
		if (btnStartPos == new Vector3(0, 0, 0)) {
			btnStartPos = btnStart.transform.position;
		} else {
			btnStart.transform.position = btnStartPos;
		}
	
		// The button starts at ten times its size and shrinks to normal over 0.8 s with an elastic
		// overshoot.
		iTween.ScaleFrom (btnStart, iTween.Hash ("x", 10, "y", 10, "easeType", "easeOutElastic", "time", 0.8));
		score = 0;
		ScoreScript.instance = this;
		ScoreScript.scoreText = gameObject.GetComponent<Text> ();
		audioSrc2 = gameObject.GetComponent<AudioSource> ();
		if (!firstTime) {
			firstTime = true;
		}


	}

	public void startWarning(){
		warning.SetActive (true);
		audioSrc2.PlayOneShot (warningSound, Utils.volumeLevel);
	}

	public void stopWarning(){
		warning.SetActive (false);
	}

	/// <summary>
	/// Returns the registered instance, or constructs one if none is registered.
	/// </summary>
	public static ScoreScript getInstance(){
		if (ScoreScript.instance == null) {
			ScoreScript.instance = new ScoreScript ();
		}
		return ScoreScript.instance;
	}

	/// <summary>
	/// Each point adds 1 and, while hero1's maxSpeed is below 130, adds 2 to both heroes; a
	/// maxSpeed of 128 becomes 130 and then stops. Only hero1 is checked, so hero2 keeps in step
	/// only while both hold the same value.
	/// </summary>
	public void IncreaseScore(){
		this.score += 1;
		ScoreScript.scoreText.text = this.score+"";
		if (hero1.GetComponent<HeroScript> ().maxSpeed < 130) {
			hero1.GetComponent<HeroScript> ().maxSpeed += 2;
			hero2.GetComponent<HeroScript> ().maxSpeed += 2;
		}
	}



	void FixedUpdate(){

		// Each fixed step closes deltaTime × 0.5 of the remaining gap; with a 0.02 s step, a field
		// of view of 60 moves 1% of the way to 93, to 60.33. Zooming happens only while the score
		// is 5 to 9.
		if (score >= 5 && score < 10 && Camera.main.fieldOfView < zoomOut1) {
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, zoomOut1, Time.deltaTime * speedZoom) ;
		}

	}

	/// <summary>
	/// Records where the hero died, stops the running animations and shakes the camera, then after
	/// one second either ends the round or shows the continue offer.
	/// </summary>
	public void GameOver(){

		latestGameOverHeroXAxis = Utils.getXHero();

		getInstance ().isGameOver = true;

		getInstance ().hero1.GetComponent<Animator> ().SetBool ("isRunning", false);
		getInstance ().hero2.GetComponent<Animator> ().SetBool ("isRunning", false);

		  
		iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("y", 0.5f, "time", 0.5f));

		// The round ends at once if neither ad source has anything to show or a continue was
		// already offered. Otherwise a score of at least CONTINUE_POINT earns the offer.
		if ((ChartboostLorsaVik.cacheFailed && !AdmobLorsaVik.getInstance().hasAd()) 
			|| ScoreScript.continueGameCount > 0
			) { 
			Invoke ("doGameOver", 1f);

		} else if (score >= Utils.CONTINUE_POINT) {
			// Counted before the popup appears, so the next death skips the offer.
			ScoreScript.continueGameCount++;
			Invoke ("continuePopup", 1f);
		} else {
			Invoke ("doGameOver", 1f);

		}

	}

	/// <summary>
	/// Tweens the popup's alpha from 1 to 0 over 0.5 s through fadeInVideoPopup, which only sets
	/// alpha; fadePopupVideoComplete then hides it.
	/// </summary>
	void fadeOutVideoPopup(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1f, "to", 0f, 
			"onupdate", "fadeInVideoPopup", "onupdatetarget", gameObject, 
			"time", 0.5f, 
			"oncomplete", "fadePopupVideoComplete",
			"ease",         "easeInOutQuad"));
	}

	/// <summary>
	/// Last revive step, run 0.5 s after cameraMoveComplete. hero1 becomes the visible Player again
	/// with physics on. hero2 is placed at the same x, hidden, untagged and moved to the Default
	/// layer. A new line of ground is then spawned.
	/// </summary>
	void heroReadyToRestart(){
		
		audioSrc2.PlayOneShot (finishReviveSound, Utils.volumeLevel);
		Camera.main.gameObject.GetComponent<Camera2DFollow> ().playBgSound ();
		// Turns off the child that cameraMoveComplete switched on.
		getInstance ().hero1.transform.GetChild(0).gameObject.SetActive (false);

		getInstance ().isGameOver = false;

		getInstance ().isGameStarted = true;
		getInstance ().hero1.GetComponent<Animator> ().SetBool ("isBoost", false);
		getInstance ().hero1.GetComponent<Animator> ().SetBool ("isIdle", false);
		getInstance ().hero1.GetComponent<Animator> ().SetBool ("isDie", false);
		getInstance ().hero1.GetComponent<Animator> ().SetBool ("isRunning", true);
		getInstance().hero1.GetComponent<Animator>().SetBool("isJump", false);

		getInstance ().hero1.GetComponent<HeroScript> ().heroAnimation.GetComponent<Renderer>().enabled = true;
		getInstance ().hero1.GetComponent<HeroScript> ().isVisible = true;
		// The tag and layer must be restored; ShitScript reacts only to objects tagged Player.
		getInstance().hero1.tag = "Player";
		getInstance().hero1.layer = LayerMask.NameToLayer("Player");


		getInstance ().hero1.GetComponent<HeroScript> ().RemoveAllFlashLight ();
		// cameraMoveComplete made the body kinematic so the hero hangs at y 5; this lets it fall.
		getInstance ().hero1.GetComponent<Rigidbody2D>().isKinematic = false;
		getInstance ().hero1.GetComponent<Rigidbody2D>().fixedAngle = true;

		getInstance ().hero2.SetActive (true);
		getInstance ().hero2.transform.localRotation = Quaternion.identity;
		// hero2 follows hero1's x; with a death at x 300 both stand at 275.
		getInstance ().hero2.transform.position = new Vector3(posXHero, -1.5f, -1f);
		getInstance ().hero2.GetComponent<Animator> ().SetBool ("isBoost", false);
		getInstance ().hero2.GetComponent<Animator> ().SetBool ("isIdle", false);
		getInstance ().hero2.GetComponent<Animator> ().SetBool ("isDie", false);
		getInstance ().hero2.GetComponent<Animator> ().SetBool ("isRunning", true);
		getInstance().hero2.GetComponent<Animator>().SetBool("isJump", false);

		getInstance ().hero2.GetComponent<HeroScript> ().heroAnimation.GetComponent<Renderer>().enabled = false;
		getInstance ().hero2.GetComponent<HeroScript> ().isVisible = false;
		getInstance().hero2.tag = "Untagged";
		getInstance().hero2.layer = LayerMask.NameToLayer("Default");

		getInstance ().hero2.GetComponent<Rigidbody2D>().fixedAngle = true;
		getInstance ().hero2.transform.localRotation = Quaternion.identity;

		getInstance ().spawnGround.GetComponent<SpawnScript> ().SpawnLine();

	}

	/// <summary>
	/// Counts and logs the choice, plays the click and fades the popup. It then shows a rewarded
	/// video, or under Utils.TESTING goes straight to doContinueGame.
	/// </summary>
	public void doWatchVideo(){
		
		watchVideoCount++;

		googleAnalytics.LogEvent ("game", "watchVideo", "watchVideo", watchVideoCount);

		audioSrc2.PlayOneShot (buttonSound, Utils.volumeLevel);

		fadeOutVideoPopup ();
		// Stops any pending doGameOverIfNotAction from ending the round while the video plays.
		this.CancelInvoke ("doGameOverIfNotAction");
		if (Utils.TESTING) {
			doContinueGame ();
			return;
		}
		ChartboostLorsaVik.getInstance().showVideoRewarded();
	}

	void playSoundStartReviveSoundFunc(){
		audioSrc2.PlayOneShot (startReviveSound, Utils.volumeLevel);
	}

	/// <summary>
	/// Rewinds to a point before the death. Obstacles the hero passed up to the death x are removed
	/// and both heroes are hidden. The background runs backward for one second, and the camera
	/// moves linearly for 2 s to posXHero + 5. For a death at x 300, posXHero is 275 and the camera
	/// stops at 280, after which cameraMoveComplete runs.
	/// </summary>
	void startReviveSoundFunc(){
		this.Invoke ("playSoundStartReviveSoundFunc", 0.5f);

		spawnGround.GetComponent<SpawnScript> ().removeObtacleHeroPassed (latestGameOverHeroXAxis);

		hero1.SetActive(false);
		hero2.SetActive(false);

		posXHero = latestGameOverHeroXAxis;
		posXHero -= 25f;

		scrollBackgroundDirection = -1;
		// stopScrollBackGroundBack also clears isGameOver. While isGameOver is true and the
		// direction is forward, ScrollScript holds the offset at zero.
		Invoke ("stopScrollBackGroundBack", 1f);

		iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("x", posXHero + 5f, "time", 2f
			, "oncomplete", "cameraMoveComplete",
			"oncompletetarget", gameObject,
			"ease", "linearTween")
		);

		videoPopup.SetActive (false);

	}

	/// <summary>
	/// Entry point for a revive; the sequence starts after a one-second delay.
	/// </summary>
	public void doContinueGame(){

		Invoke ("startReviveSoundFunc", 1f);

	}

	/// <summary>
	/// Re-enables hero1 at (posXHero, 5) as a kinematic body the camera follows, with its first
	/// child shown, then finishes the revive 0.5 s later.
	/// </summary>
	void cameraMoveComplete(){

		hero1.SetActive (true);
		hero1.GetComponent<HeroScript> ().isVisible = true;
		Camera.main.GetComponent<Camera2DFollow> ().setTarget (hero1.transform);
		hero1.transform.localRotation = Quaternion.identity;
		hero1.GetComponent<Animator> ().SetBool ("isDie", false);
		hero1.GetComponent<Rigidbody2D> ().isKinematic = true;
		hero1.transform.position = new Vector3(posXHero, 5f, -1f);
		hero1.transform.GetChild(0).gameObject.SetActive (true);
		Invoke ("heroReadyToRestart", 0.5f);
	}

	void stopScrollBackGroundBack(){
		isGameOver = false;
		scrollBackgroundDirection = 1;
	}

	/// <summary>
	/// Shows the continue offer. The popup is built from the videoPopup resource on the first call
	/// only, under the gameplay canvas. Children 1 to 3 are shrunk to zero and the alpha fades from
	/// 0 to 1 over 0.25 s, after which fadeInPopupVideoComplete pops the children in.
	/// </summary>
	public void continuePopup(){
		ChartboostLorsaVik.allowedToShowAd = true;
		// Building only when the popup is null means the button listeners are added once; adding
		// them on every call would stack duplicate handlers.
		if (videoPopup == null ) {
			videoPopup = (GameObject)GameObject.Instantiate(Resources.Load("videoPopup"), new Vector2(0, 0), Quaternion.identity);
			videoPopup.transform.parent = canvasGameplay.transform;
			videoPopup.GetComponent<RectTransform> ().localPosition = new Vector2 (0, 0);
			videoPopup.GetComponent<RectTransform> ().localScale = new Vector2 (1, 1);


			// The child order must match the prefab: child 2 declines and ends the round, and
			// child 3 asks for the video.
			Button btnNo = videoPopup.transform.GetChild(2).GetComponent<Button>();
			btnNo.onClick.AddListener(() => 
			{
				doGameOver();
			});

			Button btnWatch = videoPopup.transform.GetChild(3).GetComponent<Button>();
			btnWatch.onClick.AddListener(() => 
			{
				doWatchVideo();
			});

		}
		videoPopup.SetActive (true);

		// The scale starts at zero so the elastic pop grows the children from nothing.
		videoPopup.transform.GetChild(1).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);
		videoPopup.transform.GetChild(2).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);
		videoPopup.transform.GetChild(3).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);

		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 1f, 
			"onupdate", "fadeInVideoPopup", "onupdatetarget", gameObject, 
			"time", 0.25f, 
			"oncomplete", "fadeInPopupVideoComplete"));
	}

	/// <summary>
	/// The onupdate target of both the fade-in and the fade-out tweens.
	/// </summary>
	void fadeInVideoPopup(float a){
		videoPopup.GetComponent<CanvasGroup> ().alpha = a;
	}

	void fadeInVideoPopup2(float a){
		videoPopup.GetComponent<CanvasGroup> ().alpha = a;
	}

	/// <summary>
	/// Scales the children from 0 to 0.5 over 1 s; easeOutElastic overshoots before settling at
	/// 0.5.
	/// </summary>
	void fadeInPopupVideoComplete(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0f, "to", 0.5f, 
			"onupdate", "scaleBg", "onupdatetarget", gameObject, 
			"time", 1f,
			"easeType", "easeOutElastic"));

	}

	/// <summary>
	/// A separate name that can be scheduled and cancelled by Invoke without affecting direct calls
	/// to doGameOver.
	/// </summary>
	public void doGameOverIfNotAction(){
		doGameOver ();
	}

	void scaleBg(float scale){

		videoPopup.transform.GetChild(1).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (scale, scale);
		videoPopup.transform.GetChild(2).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (scale, scale);
		videoPopup.transform.GetChild(3).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (scale, scale);

	}

	/// <summary>
	/// Also called at the end of doGameOver; the popup exists only after continuePopup has run,
	/// hence the null check.
	/// </summary>
	void fadePopupVideoComplete(){
		if (videoPopup != null) {
			videoPopup.transform.GetChild(1).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);
			videoPopup.transform.GetChild(2).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);
			videoPopup.transform.GetChild(3).gameObject.GetComponent<RectTransform> ().localScale = new Vector2 (0, 0);
			videoPopup.SetActive (false);
		}
	}

	/// <summary>
	/// Ends the round for good. It shows the volume button that matches AudioListener.volume, hides
	/// the controls, warning and backgrounds, and saves the score. It then opens the game-over
	/// canvas, deactivates the heroes and toilet, removes spawned objects and hides the popup.
	/// </summary>
	public void doGameOver(){
		// Any volume above zero shows the button that turns sound off; at zero it shows the one
		// that turns it on.
		if (AudioListener.volume > 0) {
			btnOffVolume.SetActive (true);
			btnOnVolume.SetActive (false);
		} else {
			btnOffVolume.SetActive (false);
			btnOnVolume.SetActive (true);
		}
		audioSrc2.PlayOneShot (buttonSound, Utils.volumeLevel);
		// SnowScript destroys its flakes while this is true.
		showPopupGameOver = true;
		btnLeft.SetActive (false);
		btnRight.SetActive (false);
		this.CancelInvoke ("doGameOverIfNotAction");
		if (videoPopup != null) {
			videoPopup.transform.GetChild (1).gameObject.GetComponent<Animator> ().SetBool ("start", false);
			videoPopup.transform.GetChild (1).gameObject.GetComponent<Animator> ().SetBool ("idle", true);
		}
		getInstance().stopWarning ();
		previousScore = score;
		PlayerPrefs.SetInt (PREVIOUS_SCORE, previousScore);
		gameObject.transform.parent.gameObject.SetActive (false);
		System.GC.Collect ();
		for (int i = 0; i < spawnGround.GetComponent<SpawnScript> ().bgColors.Length; i++) {
			spawnGround.GetComponent<SpawnScript> ().bgColors [i].SetActive (false);
		}
		gameOverCanvas.SetActive (true);
		gameOverCanvas.GetComponent<GameOverScript> ().doGameOver ();
		hero1.SetActive(false);
		hero2.SetActive(false);
		toilet.SetActive(false);
		spawnGround.GetComponent<SpawnScript> ().removeAllObject();
		fadePopupVideoComplete ();
	}

	/// <summary>
	/// The first call of a session hides the logo, hero1 and start button, shows the tutorial and
	/// starts snow at x 30 instead of playing. Later calls go straight to StartPlay.
	/// </summary>
	public void StartGame(){
		scoreText.text = "0";
		if (firstTimeOfSession) {
			logo.SetActive (false);
			hero1.SetActive (false);
			btnStart.SetActive (false);
			firstTimeOfSession = false;
			tutorialCanvas.GetComponent<CanvasGroup>().alpha = 1f;
			tutorialCanvas.GetComponent<TutorialScript>().appear();
			spawnGround.GetComponent<SpawnScript>().posXSnow = 30;
			spawnGround.GetComponent<SpawnScript>().addSnow();
		
		} else {
			
			StartPlay ();
		}
		showPopupGameOver = false;
	}

	/// <summary>
	/// The tutorial is destroyed once alpha reaches 0.1 or below, so later StartPlay calls find it
	/// null and skip the fade.
	/// </summary>
	void changeAlpha(float a){
		tutorialCanvas.GetComponent<CanvasGroup> ().alpha = a;
		if (a <= 0.1f) {
			Destroy (tutorialCanvas);
		}
	}

	/// <summary>
	/// Fades out a visible tutorial, points the camera at hero1 and counts the play. If a round is
	/// already running it stops there. Otherwise it preloads ads, activates the play objects, saves
	/// the count, slides the start button away and launches hero1.
	/// </summary>
	public void StartPlay(){


		if (!firstTimeOfSession) {
			btnStart.SetActive (false);
		}

		if (tutorialCanvas != null && tutorialCanvas.activeSelf) {
			iTween.ValueTo (tutorialCanvas, iTween.Hash ("from", 1f, "to", 0f, 
				"onupdate", "changeAlpha", "onupdatetarget", gameObject, 
				"time", 0.5f));
		}

		Camera.main.GetComponent<Camera2DFollow> ().setTarget (hero1.transform);

		// Counted before the isGameStarted guard, so a repeat call still increments and logs, but
		// the count is saved only on the path below.
		playCount++;
		googleAnalytics.LogEvent ("game", "playCount", "playCount", playCount);

		if (isGameStarted) {
			return;
		}

		btnOffVolume.SetActive (false);
		btnOnVolume.SetActive (false);

		ChartboostLorsaVik.getInstance().cacheVideoRewarded();
		AdmobLorsaVik.getInstance().preloadAd();

		toilet.SetActive(true);
		logo.SetActive (true);
		hero1.SetActive(true);
		hero2.SetActive(true);
		PlayerPrefs.SetInt (PLAY_COUNT, playCount);

		hero1.transform.localRotation = Quaternion.identity;
		btnLeft.SetActive (true);
		btnRight.SetActive (true);
		gameObject.transform.parent.gameObject.SetActive (true);
		iTween.MoveBy (btnStart, iTween.Hash ("x", 1500f, "easeType", "easeInOutQuint"));


		isGameStarted = true;

		// Velocity is cleared before the body turns dynamic, so the launch force of (15, 1200)
		// always starts from rest.
		hero1.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
		hero1.GetComponent<Rigidbody2D> ().isKinematic = false;
		hero1.GetComponent<Rigidbody2D>().AddForce(new Vector2(15, 1200f));
		hero1.GetComponent<HeroScript>().playSoundJump();
	}

}
