using UnityEngine;

public class LightRotateScript : MonoBehaviour {


	public int direction = 1;
	public float speed = 0.25f;

	// Update is called once per frame
	void Update () {
	
		// Turns only after game over.
		if (!ScoreScript.getInstance().isGameOver) { return; }
		transform.Rotate(0,0,150* Time.deltaTime * speed * direction);
	
	}

}
