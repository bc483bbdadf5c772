/*
 * When a Player-tagged body hits this object, GameOver is called on hero1 if it is visible,
 * otherwise on hero2 if it is visible, so at most one hero is hit.
 */
using UnityEngine;

public class ObtacleSimpleScript : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D collision){
		if (collision.gameObject.tag != "Player") {return;}
		
		if (ScoreScript.getInstance().hero1.GetComponent<HeroScript>().isVisible) {
			ScoreScript.getInstance().hero1.GetComponent<HeroScript>().GameOver();
		} else if (ScoreScript.getInstance().hero2.GetComponent<HeroScript>().isVisible) {
			ScoreScript.getInstance().hero2.GetComponent<HeroScript>().GameOver();
		}
		
	}
}
