/*
 * Resumes a saved practice session and shows one exam question at a time. Start reads the session
 * file named by Settings into the selected question numbers and the current position, loads the
 * exam text as lines, builds a numbered review entry for each question and shows the current one.
 * back, forward and backFromReview change or refresh the shown question, and EnlargeImage opens a
 * picture in the enlarged view.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {
    /// <summary>
    /// Set in Start, so it stays null until the practice scene's first frame.
    /// </summary>
    public static GameControl control;//control instance
    public Text QuestionText;

    public GameObject ReviewUI;
    public RectTransform ReviewPanel;
    public GameObject prefabReview;    //review item prefab

    public GameObject EnlargeUI;

    /// <summary>
    /// Counts from 1: position k shows selectQuestions[k - 1].
    /// </summary>
    public int currentQuestion;
    public bool HasClickOption;

    int[] selectQuestions;
    string[] ExamDatabyLine;

    // Use this for initialization
    void Start () {
        control=this;

        //resume the session that startExam.startE chose
        BinaryFormatter bf = new BinaryFormatter ();
        ExamData data;
        using (FileStream file = File.Open (Application.persistentDataPath + "/" + Settings.control.startFileName, FileMode.Open)) {
            data = (ExamData)bf.Deserialize (file);
        }
        selectQuestions = data.selectQuestions;
        currentQuestion = data.currentQuestion;

        TextAsset ExamTxt = Resources.Load (Settings.control.ExamName) as TextAsset;
        ExamDatabyLine = ExamTxt.text.Split ('\n');

        for (int i = 0; i < selectQuestions.Length; i++)
        {
            GameObject reviewItem = Instantiate (prefabReview);
            reviewItem.name = "ReviewItem" + i;
            reviewItem.GetComponentInChildren<Text> ().text = (i + 1).ToString ();
            reviewItem.transform.SetParent (ReviewPanel, false);
        }
        ShowQuestion ();
    }

    //the question's block: from its "Question No" line to the line before "Answer : "
    void ShowQuestion () {
        // Trim lets a line that ends in \r still match. With selectQuestions {1, 2, 3, 4} and
        // currentQuestion 3, this looks for "Question No : 3".
        int begin = Array.FindIndex (ExamDatabyLine, line => line.Trim () == "Question No : " + selectQuestions[currentQuestion - 1]);
        // Searching from begin finds this question's own Answer line, which the joined text then
        // leaves out.
        int end = Array.FindIndex (ExamDatabyLine, begin, line => line.Contains ("Answer : "));
        QuestionText.text = string.Join ("\n", ExamDatabyLine, begin, end - begin).Trim ();
        HasClickOption = false;
    }

    public void back () {
        // back and forward keep the position within 1 to selectQuestions.Length and do nothing at
        // either end.
        if (currentQuestion > 1)
        {
            currentQuestion--;
            ShowQuestion ();
        }
    }
    public void forward () {
        if (currentQuestion < selectQuestions.Length)
        {
            currentQuestion++;
            ShowQuestion ();
        }
    }
    public void backFromReview () {
        ReviewUI.SetActive (false);
        ShowQuestion ();
    }

    public void EnlargeImage (string spriteName, float width, float height) {
        // The panel is shown first because GameObject.Find only finds active objects.
        EnlargeUI.SetActive (true);
        GameObject image = GameObject.Find ("EnlargeImage");
        image.GetComponent<Image> ().sprite = Resources.Load<Sprite> (spriteName);
        image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width, height);
        // Scale goes back to 1 so that zoom left over from an earlier image does not carry over.
        image.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
    }
}
