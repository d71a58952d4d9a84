/*
 * When an image is clicked, logs the size of its RectTransform rect and its sprite name, then
 * passes those same three values to GameControl.control.EnlargeImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void EnlargeImage(){
		Debug.Log (gameObject.GetComponent<RectTransform> ().rect.width);
		Debug.Log (gameObject.GetComponent<RectTransform> ().rect.height);
		Debug.Log (gameObject.GetComponent <Image> ().sprite.name);

		GameControl.control.EnlargeImage (gameObject.GetComponent<Image> ().sprite.name,
			gameObject.GetComponent<RectTransform> ().rect.width,
			gameObject.GetComponent<RectTransform> ().rect.height ) ;


	}
}
