/*
 * Moves each snowflake downward along a sine sway, with a random size, fall speed, frequency and
 * amplitude chosen on enable. Flakes more than 50 units behind the further hero are recycled. One
 * that falls below y 0.4 spawns a copy at height 14 to 18 and is recycled. Every flake is
 * destroyed once the game-over popup flag is set.
 */
using UnityEngine;

public class SnowScript : MonoBehaviour {
	private Vector3 axis;
	private Vector3 pos;
	public float MoveSpeed=5;
	public float frequency = 3.28f;
	public float magnitude = 0.6f;

	void OnEnable () {
		// Each flake creates a pool of itself when enabled.
		gameObject.CreatePool();
		float scale = Random.Range (0.4f, 0.8f);

		transform.localScale = new Vector3(scale, scale, 0f); 

		randomStat ();

		axis = transform.right;
		axis.z = 0f;
		pos = transform.position;

	}
	
	void randomStat(){
		MoveSpeed = Random.Range(0.5f, 3f);
		frequency = Random.Range (1.9f, 3.4f);
		magnitude = Random.Range (0.2f, 0.7f);
	}

	void regenerate(){

		gameObject.Spawn (new Vector3(gameObject.transform.position.x, Random.Range (14f, 18f), 0f), Quaternion.identity);
	}
	

	void FixedUpdate () {

		if (ScoreScript.getInstance ().showPopupGameOver) {
			GameObject.Destroy (gameObject);
			return;
		}

		if (gameObject.transform.position.x <  (Mathf.Max(ScoreScript.getInstance().hero1.transform.position.x,ScoreScript.getInstance().hero2.transform.position.x) - 50)) {
			gameObject.Recycle ();
			return;
		}

		// With identity rotation, -up lowers y by MoveSpeed per second and the next line adds back
		// half, so a flake falls at 0.5 × MoveSpeed.
		pos += -transform.up * Time.deltaTime * MoveSpeed;
		pos.y += 0.5f * Time.deltaTime * MoveSpeed;

		pos.z = 0;
		transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
		if (gameObject.transform.position.y < 0.4f) {
			regenerate ();
			gameObject.Recycle();
		}
	}
}
