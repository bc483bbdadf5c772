using UnityEngine;
using System.Collections;

using Reign;
using UnityEngine.UI;

public class SocialScript : MonoBehaviour {
	
	int highscore;

	public GoogleAnalyticsV3 googleAnalytics;

	private static SocialScript instance;

	public static SocialScript getInstance(){
		return SocialScript.instance;
	}


	void Start () {

		instance = this;
	}

	public void share(int score){
		
		googleAnalytics.LogEvent ("Social", "share", "share", score);

		highscore = score;
		ScoreScript.getInstance().debugText.GetComponent<Text>().text = "StartCoroutine";
		StartCoroutine(PostScreenshot());

	}
	
	IEnumerator PostScreenshot()
	{
		Debug.Log("PostScreenshot");
		ScoreScript.getInstance().debugText.GetComponent<Text>().text = "PostScreenshot";
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		ScoreScript.getInstance().debugText.GetComponent<Text>().text = "PostScreenshot 2";
		
		SocialManager.Share(tex.EncodeToPNG(), "Pongoss", "http://games.example/pongoss", "I got "+highscore+" score. Beat me now!", "http://games.example/pongoss", SocialShareDataTypes.Image_PNG);
		
		UnityEngine.Object.Destroy(tex);
	}

	public void RateApp(){
		
		googleAnalytics.LogEvent ("Social", "RateApp", "RateApp", 0);
		#if UNITY_ANDROID
		Application.OpenURL ("market://details?id=com.example.app.pongoss");
		#endif
		
	}

	public void OurApps(){
		
		googleAnalytics.LogEvent ("Social", "OurApps", "OurApps", 0);

		Application.OpenURL ("http://games.example/ourstores");
		
	}
	
}
