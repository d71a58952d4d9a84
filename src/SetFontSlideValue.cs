/*
 * Each time the object is enabled, moves its child slider to Settings.control.fontSize so the
 * slider shows the stored size.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetFontSlideValue : MonoBehaviour {
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable()
	{
        if (this.gameObject.GetComponentInChildren<Slider>().value != Settings.control.fontSize)
        {
            this.gameObject.GetComponentInChildren<Slider>().value = Settings.control.fontSize;
        }
	}
}
