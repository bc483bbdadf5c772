/*
 * Sets up Google Play Games as the Social platform and signs the local user in shortly after
 * start. Scores are reported and the leaderboard is shown through it, with status written to
 * ScoreScript's debug text when that exists. getInstance returns the component that Awake
 * registered.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
public class LeaderBoard : MonoBehaviour
  {
 
	private static LeaderBoard instance;
	
	public static LeaderBoard getInstance(){
		if (instance == null) {
			instance = new LeaderBoard();
		}
		return instance;
	}

	// Use this for initialization
	void Start ()
	{

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build(); 
		PlayGamesPlatform.InitializeInstance(config); 
		// Activate the Play Games platform. This will make it the default 
		// implementation of Social.Active 
		PlayGamesPlatform.Activate(); 

		// Both calls run 0.5 s after Start; the first one shows Social.Active's text in the debug
		// field.
		Invoke("getPlatform",0.5f);
		Invoke("authenticate",0.5f);
	}
	void Awake(){
		instance = this;
	}


	void getPlatform(){
		if (ScoreScript.getInstance().debugText != null) {
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = Social.Active +"";
		}
	}

	void authenticate(){

		
		// The handler receives the sign-in result; only a success changes the debug text.
		Social.localUser.Authenticate(gameCenterAuthenticatedHandler);



	}
	
	void gameCenterAuthenticatedHandler(bool success)
	{
		Debug.Log("gameCenterAuthenticatedHandler " + success);
		if (success && ScoreScript.getInstance().debugText != null) {
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "Auth Success"; 
		}
	}

		
	public void reportScore(long score) {
		

		// Sends the score to the leaderboard with this id string; submitScoreHandler receives the
		// result.
		Social.ReportScore (score, "YOUR_SUBMIT_LEADERBOARD_ID", submitScoreHandler);


	}

	/// <summary>
	/// Shows success text only when the report succeeded.
	/// </summary>
	void submitScoreHandler(bool success){
		if (success && ScoreScript.getInstance().debugText != null) {
			ScoreScript.getInstance().debugText.GetComponent<UnityEngine.UI.Text>().text = "SubmitScore Success"; 
		}
	}
	
	public void showLeaderBoard() {
	
		// Opens the Play Games UI for this leaderboard id.
		PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_SHOW_LEADERBOARD_ID"); 
	
	}
}
