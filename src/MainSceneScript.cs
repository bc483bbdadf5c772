/*
 * Sets up the home scene: uses the platform's default frame rate and logs the home screen; fadeIn
 * sets the skip button's alpha.
 */
using UnityEngine;


public class MainSceneScript : MonoBehaviour {

	public GameObject[] obtacles;

	public GoogleAnalyticsV3 googleAnalytics;

	public GameObject btnSkip;
	void Start(){
		Application.targetFrameRate = -1;

		googleAnalytics.LogScreen ("HomeScreen");
	}


	void fadeIn(float alpha){
		btnSkip.GetComponent<CanvasGroup> ().alpha = alpha;
	}
}
