/*
 * Turns touch or mouse input into moves, jumps and world switches on the HeroScript on the same
 * object. Each fixed step while the game runs, the visible hero is moved forward and the pressed
 * screen half picks the action, mirrored between hero1 and the other hero. Update clears the
 * on-screen buttons' touch animation when the press ends.
 */
using UnityEngine;

public class HeroUserScript : MonoBehaviour {

	private HeroScript heroScript;
	// Use this for initialization
	void Start () {
		heroScript = GetComponent<HeroScript>();
	}

	void FixedUpdate(){
	

		if (!ScoreScript.getInstance().isGameStarted) { return; }
		if (ScoreScript.getInstance ().isGameOver) {
			return;
		}
		if (heroScript.isVisible) {
			// Move(0.1) with the default maxSpeed of 10 gives 1 unit per second.
			heroScript.Move (0.1f);
		}



		bool isTouch = false;
		bool isLeft = true;
		float xPos=0.0f;

		// The mouse is read on every platform except iPhone and Android, where the first touch is
		// read instead.
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
			isTouch = Input.GetMouseButton(0);
			xPos = Input.mousePosition.x;
		} else {
			isTouch = Input.touchCount > 0 ;
			if(Input.touches.Length > 0){
				xPos = Input.touches[0].position.x;
			}
		}

		if (xPos < Screen.width / 2){
			isLeft = true;
		} else {
			isLeft = false;
		}
			
		// Holding a press repeats this every fixed step; Jump needs ground contact and SwitchWorld
		// locks itself for 0.15 s, which limits the repeats.
		if (isTouch) {
			if(xPos < Screen.width / 2){
				ScoreScript.getInstance().btnLeft.GetComponent<Animator>().SetBool("touch",true);
			} else {
				ScoreScript.getInstance().btnRight.GetComponent<Animator>().SetBool("touch",true);
			}
			// Hero1 jumps up on the left half and switches away on the right. The other hero
			// mirrors this and jumps down on the right half. Pressing a hero's own half while it
			// is hidden switches to it.
			if (heroScript.isHero1) {
				if (isLeft){

					if (heroScript.isVisible) {
						heroScript.Jump (1);
					} else {
						heroScript.SwitchWorld();
					}


				}
				if (!isLeft && heroScript.isVisible) {
					heroScript.SwitchWorld(); 
				} 
			} else if (!heroScript.isHero1) {
				if (!isLeft) {

					if (heroScript.isVisible) {
						heroScript.Jump (-1);
					} else {
						heroScript.SwitchWorld();
					}

				}
				if (isLeft && heroScript.isVisible) {
					heroScript.SwitchWorld(); 
				} 
			}
		
		}
	}

	void setBoolTouchFalse(){
		ScoreScript.getInstance().btnLeft.GetComponent<Animator>().SetBool("touch",false);
		ScoreScript.getInstance().btnRight.GetComponent<Animator>().SetBool("touch",false);
	
	}

	void Update () {




		// While any touch is active, mouse release is not checked.
		if (Input.touchCount > 0) {
			if(Input.touches[0].phase == TouchPhase.Ended){
				setBoolTouchFalse();
			}
			return;
		}
		if (Input.GetMouseButtonUp (0)) {
			setBoolTouchFalse();
		}

	
}
}
