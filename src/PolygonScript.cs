using UnityEngine;

public class PolygonScript : MonoBehaviour {

	public float positionX;
}
