/*
 * Moves the object 2.5 units up or down once the hero comes within startRotatePos units of its x,
 * and puts it back at its first height each time it is enabled.
 */
using UnityEngine;

public class CaygaiMiddleScript : MonoBehaviour {

	bool startRotate;
	public float delay;
	
	
	public float time = 1f;
	
	public float startRotatePos = 25f;
	
	bool rotated = false;
	
	float originalY;
	
	public bool followHero = true;
	
	// Use this for initialization
	void Awake () {
		// The y at first activation is kept so every reuse starts from the same height.
		originalY = transform.position.y;
	
	}
	
	void OnEnable()
	{
		startRotate = false;
		rotated = false;
		
		transform.position = new Vector3(transform.position.x,originalY, transform.position.z);
		
	}
	
	void OnDisable()
	{
		
	}
	
	void FixedUpdate () {
		
		if(!rotated && !startRotate)
		{
			
			if(Utils.getXHero() > transform.position.x - startRotatePos)
			{
				startRotate = true;
			}
		}
		
		if(startRotate && !rotated)
		{
			
			rotated = true;
		
			int value =0;
			
			// Direction depends on hero1: up while it is visible, down otherwise; when followHero
			// is false, the direction is reversed, so a visible hero1 moves the object down.
			if(ScoreScript.getInstance().hero1.GetComponent<HeroScript>().isVisible)
			{
				value = 1;
			}else
			{
				value = -1;
			}
			
			if(!followHero)
			{
				value*=-1;
			}
			
			iTween.MoveBy(gameObject, iTween.Hash("y",2.5f * value, "easeType", "easeInOutQuad", "time",time));
		
		}
		
		if(ScoreScript.getInstance().isGameOver)
		{
			startRotate = false;
		}
		
	}
}
