/*
 * Lets the player draw straight segments with the mouse: a press sets the start, dragging moves
 * the end, and the release fixes the end and adds a thin box collider along the segment. Releasing
 * drops the line reference, so the next press builds a new line and earlier ones stay in the
 * scene.
 */
using UnityEngine;

public class DrawPhysicsLine : MonoBehaviour {

	LineRenderer line;
	Vector3 mousePos;
	Vector3 startPos;
	Vector3 endPos;
	
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
		
			if(line == null ) createLine();
			
			mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// z is zeroed so that points lie in the 2D plane, not at the camera's depth.
			mousePos.z = 0;
			line.SetPosition(0, mousePos);
			startPos = mousePos;
		
		}else if (Input.GetMouseButtonUp (0)) {
			if(line) {
				mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				mousePos.z = 0;
				line.SetPosition(1, mousePos);
				endPos = mousePos;
				
				addColliderToLine();
				line = null;
			}
			
		}else if (Input.GetMouseButton (0)) {
			if(line) {
				mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				mousePos.z = 0;
				line.SetPosition(1, mousePos);
			}
		}
	
	}
	
	void createLine() {
		// create line renderer object && add to this object
		line = new GameObject("Line").AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Diffuse"));
		line.SetVertexCount(2);
		line.SetWidth(0.1f, 0.1f);
		line.SetColors(Color.black, Color.black);
		line.useWorldSpace = true;
	
	}
	
	void addColliderToLine() {
		BoxCollider2D col = new GameObject("Collider").AddComponent<BoxCollider2D>(); // create collider
		col.transform.parent = line.transform; // add to line object

		float lineLength = Vector3.Distance(startPos,endPos); // length of line
		// The box is as long as the segment and 0.1 thick, matching the drawn width; it is centred
		// on the midpoint below.
		col.size = new Vector3(lineLength, 0.1f, 1f); // size of collider
		
		// collider position
		Vector3 midPoint = (startPos + endPos) / 2;
		col.transform.position = midPoint;
		
		// rotation
		float angle = findAngle(startPos, endPos);
		col.transform.Rotate(0, 0, angle);
	}
	
	// find angle for line rotation
	float findAngle(Vector2 startPos, Vector2 endPos) {
		// A click without a drag has no direction: the box lies flat.
		if(startPos.x == endPos.x && startPos.y == endPos.y) return 0;
		// Slope magnitude gets a minus sign when the segment falls from left to right, or rises
		// from right to left: (0,0)→(2,2) gives 1, which is 45 degrees, and (0,2)→(2,0) gives -45;
		// a vertical segment divides by zero, giving infinity and ±90 degrees.
		float angle = Mathf.Abs(startPos.y - endPos.y) / Mathf.Abs(startPos.x - endPos.x);
		if((startPos.x - endPos.x < 0 && startPos.y - endPos.y >= 0)
			|| (startPos.x - endPos.x >= 0 && startPos.y - endPos.y < 0))
			angle *= -1;
		angle = 180 / Mathf.PI * Mathf.Atan(angle);
		return angle;
	}

}
