/*
 * Pans, rotates and zooms an orthographic camera from touch input. One finger drags the view. Two
 * fingers pan with their midpoint, twist to rotate and pinch to zoom. Positions from the previous
 * frame are kept, and on the first frame of a new finger count only these positions are recorded.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {
	Vector2 oldTouchVector;
	float oldTouchDistance;
	
	/// <summary>
	/// A non-null slot 1 means the last frame used two fingers, so dropping to one finger starts a
	/// fresh drag instead of jumping.
	/// </summary>
	Vector2?[] oldTouchPositions = {
		null,
		null
	};
	void Update () {
		
		if(Input.touchCount == 0)
		{
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}
		else if(Input.touchCount == 1)
		{
			if(oldTouchPositions[0] == null || oldTouchPositions[1] != null)
			{
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			}
			else
			{
				Vector2 newTouchPosition = Input.GetTouch(0).position;
				
				// The view is 2 × orthographicSize tall, so pixels convert to world units as size
				// / pixelHeight × 2. For example, size 5 and height 1000: a 100 px drag moves the
				// camera 1 unit, against the finger so the scene follows it.
				transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight) * 2);
				
				oldTouchPositions[0] = newTouchPosition;
			}
		}
		else
		{
			if(oldTouchPositions[1] == null)
			{
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = Input.GetTouch(1).position;
				oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
				oldTouchDistance = oldTouchVector.magnitude;
			}
			else
			{
				Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);
				
				Vector2[] newTouchPositions = {
					Input.GetTouch(0).position,
					Input.GetTouch(1).position
				};
				Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
				float newTouchDistance = newTouchVector.magnitude;
				
				// This line and the one at 195 keep the world point under the finger midpoint
				// fixed. Here the camera shifts by the old midpoint's offset from screen centre at
				// the old size. The cross product over both lengths gives the sine of the twist
				// angle, clamped before Asin. The size then scales by old / new distance, so a
				// spread from 200 to 400 px halves it.
				transform.position += transform.TransformDirection(((Vector2)oldTouchPositions[0] + (Vector2)oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);
				//for rotation
				transform.localRotation *= Quaternion.Euler (new Vector3(0, 0, Mathf.Asin (Mathf.Clamp ((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
				//orthographicSize is the vertical size of the camera view.
				GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;
				
				// Subtracts the new midpoint's offset at the new size, after rotation and zoom.
				transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y);
				oldTouchPositions[0] = newTouchPositions[0];
				oldTouchPositions[1] = newTouchPositions[1];
				oldTouchVector = newTouchVector;
				oldTouchDistance = newTouchDistance;
			}
		}		
	}
}
