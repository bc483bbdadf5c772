/*
 * Sets a random x/y scale on start: 1 or 2, or 3 or 4 when marked a star.
 */
using UnityEngine;

public class BgObjectScript : MonoBehaviour {
	
	public bool isStar = false;

	void Start () {

		// Cubic Scale
		int z = Random.Range (1, 3);

		// Star Scale
		if (isStar) {
			z = Random.Range(3,5);			
		}

		gameObject.transform.localScale = new Vector3(z,z,1.0f);
	}
	

}
