using UnityEngine;
using UnityEngine.UI;

public class HasOptionChanged : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
    public void optionChanged()
    {
        // Only ever sets the flag to true; nothing here clears it.
        GameControl.control.HasClickOption = true;
    }
}
