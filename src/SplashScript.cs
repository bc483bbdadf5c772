/*
 * After a 2 s delay, an iTween value tween fades this object's CanvasGroup from opaque to
 * transparent over 0.25 s.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
    	iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "easeType", "easeInOutQuad", 
		              "onupdate", "changeAlphaCanvas", "onupdatetarget", gameObject, "time", 0.25f,
					  "delay", 2.0f
					  ));
}

/// <summary>
/// iTween finds this method by name through onupdate, so renaming it stops the fade.
/// </summary>
void changeAlphaCanvas(float alpha)
{
	GetComponent<CanvasGroup>().alpha = alpha;
}

}
