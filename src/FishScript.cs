/*
 * Moves the object 0.05 units left on every physics step.
 */
using UnityEngine;

public class FishScript : MonoBehaviour {

	void FixedUpdate()
	{
		transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
	}
}
