using UnityEngine;

public class GoToQuestion : MonoBehaviour {
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

    
	}
    public void GotoQ()
    {
        // GetComponentInParent checks this object first. The name must hold an integer from index
        // 10 on, or Parse throws; a ten-character prefix then "4" gives question 5.
        GameControl.control.currentQuestion = int.Parse (this.gameObject.GetComponentInParent<RectTransform> ().name.Substring (10))+1;
        GameControl.control.backFromReview ();
    }

}
