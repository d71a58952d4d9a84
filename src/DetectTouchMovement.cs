using UnityEngine;
using UnityEngine.UI;

public class DetectTouchMovement : MonoBehaviour
{
	/// <summary>
	/// Scales the per-frame angle change; with a zero threshold every nonzero change is kept.
	/// </summary>
	const float pinchTurnRatio = Mathf.PI / 2;
	const float minTurnAngle = 0.0f;
	const float pinchRatio = 1.0f;
	const float minPinchDistance = 0.0f;
	const float panRatio = 1.0f;
	const float minPanDistance = 0.0f;
	public static float turnAngleDelta;
	public static float turnAngle ;
	public static float pinchDistanceDelta;
	public static float pinchDistance ;

	public static void Calculate ()
	{
		// Outputs reset each call, so they stay zero unless exactly two fingers move this frame.
		pinchDistance  = pinchDistanceDelta = 0;
		turnAngle  = turnAngleDelta = 0;

		// if two fingers are touching the screen at the same time ...
		if (Input.touchCount == 2) {

			// ... if at least one of them moved
			Touch touch1 = Input.touches [0];
			Touch touch2 = Input.touches [1];
			if (touch1.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved) {

				// ... check the delta distance between them
				pinchDistance = Vector2.Distance (touch1.position, touch2.position);
				// Subtracting deltaPosition gives the finger positions of the previous frame.
				float prevDistance = Vector2.Distance (touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				pinchDistanceDelta = pinchDistance - prevDistance;

				// if the distance is significant enough ...
				if (Mathf.Abs (pinchDistanceDelta) > minPinchDistance) {

					// ... store the value with a ratio
					pinchDistanceDelta *= pinchRatio;
				} else {

					// ... reset the distance and delta
					pinchDistance = pinchDistanceDelta = 0;
				}

				// ==================================

				// ... check the delta angle between them
				turnAngle = Angle (touch1.position, touch2.position);
				float prevTurn = Angle (touch1.position - touch1.deltaPosition, touch2.position - touch2.deltaPosition);
				// DeltaAngle wraps, so a turn across 0/360 gives a small signed change rather than
				// near 360.
				turnAngleDelta = Mathf.DeltaAngle (prevTurn, turnAngle);

				// if the turning angle is significant enough ...
				if (Mathf.Abs (turnAngleDelta) > minTurnAngle) {

					// ... store the value with a ratio
					turnAngleDelta *= pinchTurnRatio;
				} else {

					// ... reset the angle and delta
					turnAngle = turnAngleDelta = 0;
				}
			}
		}
	}

	/// <summary>
	/// Returns the angle of pos1→pos2 from the x axis, 0 to 360.
	/// </summary>
	private static float Angle (Vector2 pos1,Vector2 pos2)
	{
		Vector2 from = pos2 - pos1;
		Vector2 to = new Vector2 (1, 0);
		float result = Vector2.Angle (from, to);
		Vector3 cross = Vector3.Cross (from, to);
		// Vector2.Angle is unsigned, so the cross product sign picks the side.
		if (cross.z > 0) {
			result = 360f - result;
		}
		return result;
	}
}
