/*
 * Keeps an obstacle pinned at its start point until the game has begun and the hero gets close,
 * then moves it back and forth along one axis.
 */
using UnityEngine;

public class PatrolScript : MonoBehaviour {
	
	public bool isHorizontal=true;
	public float distance=5;
	public float time=0.5f;
	public float delay;

	public float startRotatePos=25;

	private	bool startRotate=false;
	/// <summary>
	/// Taken in Start and again in OnEnable, so an object that is re-enabled waits at its new
	/// position.
	/// </summary>
	private float originalX, originalY;

	void Start(){
		originalX = gameObject.transform.position.x;
		originalY = gameObject.transform.position.y;
	}

	void OnEnable()
	{
		originalX = gameObject.transform.position.x;
		originalY = gameObject.transform.position.y;

		startRotate=false;
	}

	void OnDisable()
	{
	}


	void FixedUpdate() {

		if (ScoreScript.getInstance ().isGameStarted == true && startRotate==false) {
						// While waiting, the object is snapped back to its origin on every fixed
						// step.
						gameObject.transform.position = new Vector3 (originalX, originalY, gameObject.transform.position.z);
				}

		if (ScoreScript.getInstance ().isGameStarted == true && startRotate==false) {
						// Example: object at x 100 with startRotatePos 25 starts moving once the
						// hero passes x 75.
						if (Utils.getXHero() > transform.position.x - startRotatePos) {
								startRotate = true;
				
								iTween.Stop (gameObject);
						}
				}


		if (startRotate) {
				
		
			if (isHorizontal) {
				iTween.MoveBy (gameObject, iTween.Hash ("x", distance, "easeType", "easeInOutQuad", "loopType", "pingPong", "time", time));
			} else {
				iTween.MoveBy (gameObject, iTween.Hash ("y", distance, "easeType", "easeInOutQuad", "loopType", "pingPong", "time",time));
			}
			
		}

		// Clearing the flag on game over makes the object return to waiting at its origin once a
		// game has started again.
		if (ScoreScript.getInstance ().isGameOver == true) {
						startRotate = false;
				}
	}


}
