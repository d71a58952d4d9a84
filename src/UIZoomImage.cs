/*
 * After each frame's Update, scales the object named "EnlargeImage" by the pinch delta that
 * DetectTouchMovement.Calculate produces. Scaling is allowed while x is between 0.5 and 3, and
 * past either limit only a pinch back toward that range is applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIZoomImage : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void LateUpdate()
    {
        float pinchAmount = 0;
        DetectTouchMovement.Calculate();
        // Pinch to zoom
        if (DetectTouchMovement.pinchDistanceDelta != 0)
        {
            pinchAmount = DetectTouchMovement.pinchDistanceDelta;
        }
            if ((GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale.x < 3f && GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale.x > 0.5f) ||
                (GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale.x >= 3f && pinchAmount < 0f) ||
                GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale.x <= 0.5f && pinchAmount > 0f) {
                // Each unit of pinch adds 0.005 to x and y: a delta of 20 adds 0.1, and a negative
                // delta shrinks the image.
                GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale = GameObject.Find ("EnlargeImage").GetComponent<RectTransform> ().localScale + new Vector3 (0.005f, 0.005f, 0) * pinchAmount;
            }
    }
}
