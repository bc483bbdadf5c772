using UnityEngine;

/// <summary>
/// Rotating obstacle that scores once when a hero passes straight above or below it.
/// </summary>
public class ObtXoayScript : MonoBehaviour {
	
	public float speed = 1.0f;
	public int direction = 1;
	public float startDegree;


	[SerializeField] private LayerMask whatIsHero;
	
	public float startRotatePos = 25;
	
	private bool startRotate;
	
	private bool hasPassed;


	// Use this for initialization
	void Start () {
		transform.Rotate(0,0,startDegree);
	}

	/// <summary>
	/// Reset on reuse: rotation and the scored flag. The startDegree offset from Start is applied only the first time.
	/// </summary>
	void OnEnable(){
		transform.localRotation=Quaternion.identity;
		hasPassed = false;
	}
	
	void FixedUpdate(){
		if (hasPassed) { return; }
		RaycastHit2D hitUp = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), Vector2.up, Mathf.Infinity, whatIsHero);
		
		// A ray that hits nothing has distance 0, so a positive distance means a hero is in line.
		if (hitUp.distance > 0) {
			hasPassed = true;
			// Check su kien vuot qua
			ScoreScript.getInstance ().IncreaseScore();
		} else {
			RaycastHit2D hitDown = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y), -Vector2.up, Mathf.Infinity, whatIsHero);
			if(hitDown.distance > 0){
				hasPassed = true;
				// Check su kien vuot qua
				ScoreScript.getInstance ().IncreaseScore();
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if (! startRotate && !ScoreScript.getInstance ().isGameOver) {
			// Starts spinning once the hero is within startRotatePos units ahead, while the game is on.
			if(Utils.getXHero() > transform.position.x - startRotatePos){
				startRotate = true;
			}
		}
		if (startRotate) {
			transform.Rotate(0,0,150* Time.deltaTime * speed * direction);
		}

		if (ScoreScript.getInstance ().isGameOver) {
			
			startRotate = false;
		}
	}
	
}
