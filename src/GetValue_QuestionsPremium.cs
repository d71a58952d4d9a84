using UnityEngine;
using UnityEngine.UI;

public class GetValue_QuestionsPremium : MonoBehaviour {
    // Use this for initialization
    void Start () {

        // Reads the Settings singleton, which its Awake sets before any Start in the scene runs.
        GetComponent<Text>().text = Settings.control.TotalQuestionsPro.ToString();
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
