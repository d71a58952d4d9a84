/*
 * Fills the exam-start message once, on Start, with the exam name, question count, time limit and
 * pass mark, all read from the Settings singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class Msg_ExamStart : MonoBehaviour {

    public Text Exam;
    public Text Questions;
    public Text Length;
    public Text Pass;
    // Use this for initialization
    void Start () {
        Exam.text = Settings.control.ExamName;
        Questions.text = Settings.control.ExamQuestions.ToString ();
        // ExamTime is in seconds, so the default 240 * 60 = 14400 becomes "240 mins".
        Length.text = ((int)(Settings.control.ExamTime / 60)).ToString () + " mins";
        // Pass mark as a percent of TotalScores: 450 / 800 * 100 gives 56.25%.
        Pass.text = System.Math.Round(((float)Settings.control.PassScores / Settings.control.TotalScores) * 100, 2, System.MidpointRounding.AwayFromZero).ToString() + "%";
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
