/*
 * Runs the game-over screen and the restart into a fresh run. doGameOver marks the game over,
 * shows the saved last score and best, fades the panel in and counts the score up, after which
 * tweenScoreComplete stores and reports a new best. RestartGame fades the background in, then
 * RestartGameComplete waits 0.2 s, and newMainScene hides the lights and calls ResetGameObjects,
 * which puts heroes, camera, toilet and spawner back at their start and begins play a second
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour {

	private const string HIGH_SCORE = "highscore";
	
	static Text scoreText;
	
	
	public Text scoreTextWhenGameOver;
	public Text bestScoreText;
	
	public int score;
	
	public GameObject gameOverImage;
	public GameObject btnTryAgain;
	public GameObject bottomBtns;
	public GameObject leftBtns;
	public CanvasGroup canvasGroup;
	public GameObject scorePanel;
	public GameObject scoreTextParent;
	
	AudioSource[] audioSrc;
	AudioSource audioSrc2;
	
	public AudioClip gameOverSound;
	public AudioClip highscoreSound;
	public AudioClip btnSound;
	public int previousScore;
	
	public GameObject highScoreEffect1;
	public GameObject highScoreEffect2;
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	public GameObject light1;
	public GameObject light2;
	
	public CanvasGroup backgroundFade;
	
	public GameObject backgroundCamera;
	
	public void doGameOver()
	{
			googleAnalytics.LogScreen("GameOver");
			
			AdmobLorsaVik.getInstance().showAd();
			
			// backgroundFade stays hidden on the game-over screen; RestartGame turns it back on
			// for its fade.
			backgroundFade.gameObject.SetActive(false);
			
			ScoreScript.getInstance().isGameOver = true;
		
			// The score comes from PlayerPrefs under ScoreScript.PREVIOUS_SCORE, not from a field;
			// if nothing was saved under that key, GetInt returns 0 and 0 is shown.
			score = PlayerPrefs.GetInt(ScoreScript.PREVIOUS_SCORE);

			scoreText = gameObject.GetComponent<Text>();
		
			// audioSrc2 is set only here, so share, RestartGame and tweenScoreComplete rely on
			// doGameOver having run first.
			audioSrc2 = gameObject.GetComponent<AudioSource>();
			
			
			int bestScore = PlayerPrefs.GetInt(HIGH_SCORE);
			
			bestScoreText.text = bestScore + "";
			audioSrc2.PlayOneShot(gameOverSound, Utils.volumeLevel);
			
			previousScore = score;
			
			scoreTextWhenGameOver.text = score + "";
			
			
			iTween.ValueTo(canvasGroup.gameObject,iTween.Hash("from",0f,"to",1f,"easeType","easeInOutQuad", "onupdate","changeAlphaCanvas", "onupdatetarget",gameObject,"time",0.3f));
		
			// Counts the shown score from 0 up to score over 0.5 s through tweenScore, then calls
			// tweenScoreComplete.
			iTween.ValueTo(scoreTextWhenGameOver.gameObject,iTween.Hash("from",0,"to",score,"onupdate","tweenScore", "onupdatetarget",gameObject, "oncomplete","tweenScoreComplete","oncompletetarget",gameObject, "time",0.5f));
		
			Invoke("animateGameOver",0.5f);
		
	
	}
	
	void animateGameOver()
	{
	}
	
	public void tweenScoreComplete()
	{
	
		// The stored best is read again after the count, and a tie is not a new best: with best
		// 12, a score of 12 changes nothing, while 13 is saved, reported and shown.
		int bestScore = PlayerPrefs.GetInt(HIGH_SCORE);
		
		if(score > bestScore)
		{
			light1.SetActive(true);
			light2.SetActive(true);
			
			googleAnalytics.LogEvent("game","newhighscore","newhighscore", score);
			LeaderBoard.getInstance().reportScore(score);
			audioSrc2.PlayOneShot(highscoreSound, Utils.volumeLevel);
			
			highScoreEffect1.SetActive(true);
			highScoreEffect1.GetComponent<PartyScript>().StartAnim();
			highScoreEffect2.SetActive(true);
			highScoreEffect2.GetComponent<PartyScript>().StartAnim();
			
			PlayerPrefs.SetInt(HIGH_SCORE, score);	
			bestScoreText.text = score + "";
		}
	}
	
	public void tweenScore(int score)
	{
		scoreTextWhenGameOver.text = score + "";
	}
	
	public void tweenBest (int score)
	{
	}
	
	public void share()
	{
		googleAnalytics.LogEvent("social","share","share", score);
		audioSrc2.PlayOneShot(btnSound, Utils.volumeLevel);
		SocialScript.getInstance().share(score);
	}
	public void gameOverMoveComplete()
	{
	
	}


    /// <summary>
    /// Restores the start state directly instead of reloading the scene; clearing isGameStarted
    /// stops the camera's Update from following, and isGameOver is cleared only after the heroes,
    /// camera and toilet are placed.
    /// </summary>
    private void ResetGameObjects()
    {
        gameObject.SetActive(false);
        Camera.main.GetComponent<Camera2DFollow>().audioSrc.volume = 1;

        ScoreScript.getInstance().isGameStarted = false;
              
        /////hero1
        ScoreScript.getInstance().hero1.transform.localRotation = Quaternion.identity;
        
        ScoreScript.getInstance().hero1.transform.Rotate(0,0,16.22f);
        
        ScoreScript.getInstance().hero1.transform.position = new Vector3(30.93f,9.06f,-1);
        ScoreScript.getInstance().hero1.GetComponent<Animator>().SetBool("isIdle",false);
        ScoreScript.getInstance().hero1.GetComponent<Animator>().SetBool("isDie",false);
        ScoreScript.getInstance().hero1.GetComponent<Animator>().SetBool("isRunning",true);
        ScoreScript.getInstance().hero1.GetComponent<Animator>().SetBool("isJump",false);
        
        // hero1 starts visible, tagged Player on the Player layer and kinematic; hero2 below is
        // hidden and untagged on Default, so only hero1 triggers the Player-tag checks in the
        // pickups and the cactus.
        ScoreScript.getInstance().hero1.GetComponent<HeroScript>().heroAnimation.GetComponent<Renderer>().enabled = true;
        
        ScoreScript.getInstance().hero1.GetComponent<HeroScript>().isVisible = true;
        
        ScoreScript.getInstance().hero1.tag = "Player";
        ScoreScript.getInstance().hero1.layer = LayerMask.NameToLayer("Player");
        
        ScoreScript.getInstance().hero1.GetComponent<HeroScript>().RemoveAllFlashLight();
        
        ScoreScript.getInstance().hero1.GetComponent<Rigidbody2D>().fixedAngle = true;
        ScoreScript.getInstance().hero1.GetComponent<Rigidbody2D>().isKinematic = true;
        /////hero2
        
        ScoreScript.getInstance().hero2.transform.localRotation = Quaternion.identity;
        ScoreScript.getInstance().hero2.transform.position = new Vector3(32.14f,-1.5f,-1);
        ScoreScript.getInstance().hero2.GetComponent<Animator>().SetBool("isIdle",false);
        ScoreScript.getInstance().hero2.GetComponent<Animator>().SetBool("isDie",false);
        ScoreScript.getInstance().hero2.GetComponent<Animator>().SetBool("isRunning",true);
        ScoreScript.getInstance().hero2.GetComponent<Animator>().SetBool("isJump",false);
        
        ScoreScript.getInstance().hero2.GetComponent<HeroScript>().heroAnimation.GetComponent<Renderer>().enabled = false;
        ScoreScript.getInstance().hero2.GetComponent<HeroScript>().isVisible = false;
        
        ScoreScript.getInstance().hero2.tag = "Untagged";
        ScoreScript.getInstance().hero2.layer = LayerMask.NameToLayer("Default");
        
        ScoreScript.getInstance().hero2.GetComponent<Rigidbody2D>().fixedAngle = true;
        
        Camera.main.transform.position = new Vector3(36.44f,5.25f,Camera.main.transform.position.z);
        
        ScoreScript.getInstance().toilet.transform.position = new Vector3(57.09f, 0.16f);
        ScoreScript.getInstance().toilet.GetComponent<Animator>().SetBool("idle",true);
        ScoreScript.getInstance().toilet.GetComponent<Animator>().SetBool("run",false);
        
        ScoreScript.getInstance().isGameOver = false;
        
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        
        ScoreScript.getInstance().spawnGround.GetComponent<SpawnScript>().initGame();
        
        ScoreScript.getInstance().initLogoAndButton();
        
        ScoreScript.getInstance().showPopupGameOver = false;
        
        ScoreScript.getInstance().spawnGround.GetComponent<SpawnScript>().posXSnow = 20;
        ScoreScript.getInstance().spawnGround.GetComponent<SpawnScript>().addSnow();    
        
        backgroundCamera.transform.position = new Vector2(36.42f, 5.25f);
        
        ScoreScript.getInstance().hero1.SetActive(true);
        
        ScoreScript.getInstance().btnOffVolume.SetActive(false);
        ScoreScript.getInstance().btnOnVolume.SetActive(false);
        
        
        // After one second, startRunning restarts the music and calls ScoreScript.StartGame; both
        // volume buttons stay hidden until then.
        Invoke("startRunning",1f);
}

	void startRunning()
	{
	
		Camera.main.GetComponent<Camera2DFollow>().playBgSound();
		
		ScoreScript.getInstance().StartGame();
	
	}
	
	public void RestartGame()
	{
		ScoreScript.continueGameCount=0;
		googleAnalytics.LogEvent("game","restart","restart", 0);

		audioSrc2.PlayOneShot(btnSound, Utils.volumeLevel);
		
		backgroundFade.gameObject.SetActive(true);
		
		// The tween runs on canvasGroup's object, but its updates go to changeAlpha here, which
		// fades backgroundFade from 0 to 1 over 0.5 s before RestartGameComplete is called.
		iTween.ValueTo(canvasGroup.gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","changeAlpha","onupdatetarget",gameObject,"time",0.5f, "oncomplete","RestartGameComplete","oncompletetarget",gameObject));
	}
	
	public void changeAlphaCanvas(float alpha)
	{
		canvasGroup.alpha = alpha;
	}
	public void changeAlpha(float alpha)
	{
		backgroundFade.alpha = alpha;
	}
	public void RestartGameComplete()
	{

		Invoke("newMainScene",0.2f);

	} 
	public void newMainScene()
	{
		light1.SetActive(false);
		light2.SetActive(false);
		
		ResetGameObjects();
	}
}
