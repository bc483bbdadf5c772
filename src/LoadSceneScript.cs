/*
 * Logs the load screen and fades the text's CanvasGroup alpha from 0 to 1 over 0.5 s, with iTween
 * calling fadeInText on each update. One second after the fade completes, it loads MainScene.
 */
using UnityEngine;
using GooglePlayGames;
public class LoadSceneScript : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	public GameObject text;

	void Start(){

		googleAnalytics.LogScreen ("LoadScene");

		iTween.ValueTo(gameObject, iTween.Hash(
			"from",0f,
			"to",1f,
			"onupdate","fadeInText",
			"onupdatetarget",gameObject,
			"time",0.5f,
			"oncomplete","fadeInTextComplete"
		)
		);
	}


	void LoadMainScene(){
		
		Application.LoadLevel("MainScene");
	}

	void fadeInText(float alpha){
		text.GetComponent<CanvasGroup> ().alpha = alpha;
	}
	void fadeInTextComplete(){
		Invoke ("LoadMainScene", 1f);
	}
}
