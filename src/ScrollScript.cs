using UnityEngine;

public class ScrollScript : MonoBehaviour {

	public float yOffset;
	public float speed = 0.5f;

	public static float gap = 0.03f;

	/// <summary>
	/// Starts one step in, so the first frame is already offset.
	/// </summary>
	float offset = gap;

	private int scrollBackgroundDirectionPrivate = 1;

	// Use this for initialization

	void Start () {
		GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (0, 0);

		ScoreScript.getInstance().scrollBackgroundDirection = 1;

	}

	void FixedUpdate () {
		// Only forward scrolling advances or resets the offset; in reverse offset stays fixed and the
		// sign flip moves the texture back.
		if (ScoreScript.getInstance().scrollBackgroundDirection == 1) {
			if (!gameObject.activeSelf) {
				return;
			}
			if (ScoreScript.getInstance ().isGameOver) {
				// Resets the offset to zero when the game is over, so the next run starts from the
				// texture's start.
				offset = 0;
				return;
			}
			offset += gap;
		}
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset * speed  * ScoreScript.getInstance().scrollBackgroundDirection, this.yOffset);
	}

}
