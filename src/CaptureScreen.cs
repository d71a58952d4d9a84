using UnityEngine;


public class CaptureScreen :MonoBehaviour{


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.C)) {
			// Overwrites the same file on each press of C; earlier captures are lost.
			ScreenCapture.CaptureScreenshot (Application.persistentDataPath+"/FeatureImage.png");
		}
	}
}
