/*
 * Runs the start screen. On Start it sets up ads, then scans the persistent data folder and builds
 * one history item per saved file: files with "Practice" in the path go to the practice panel and
 * those with "Exam" go to the exam panel. Each item shows a score or an unanswered count. Next it
 * fills the titles and opens the panel picked by the Settings flags. Load fills the shared fields
 * UserAnswers, selectAnswers, IsEvaluated and leftTime, and the loop reads them right after each
 * call. Deleting a file needs Settings.tmpdeleteFileName set first, and startGame loads the
 * practice scene asynchronously while Update sizes the progress bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;
using UnityEngine.Events;

public class StartControl : MonoBehaviour {
    /// <summary>
    /// Set in Start; startExam buttons reach this screen through it.
    /// </summary>
    public static StartControl control;//control instance
    public GameObject StartUI;
    public GameObject PracticeUI;
    public GameObject ExamUI;

    public GameObject Msg_DeleteConfirm;
    

    public GameObject PremiumVersion;

    public Text ExamTitle;
    public Text ExamFullName;
    public Text TitlePractice;
    public Text TitleExam;

    public Sprite PracticeBackground;
    public Sprite ExamBackground;

    /// <summary>
    /// The prefab needs an Image on its root, a Text below it and a child Image named "delete".
    /// </summary>
    public GameObject prefabHistory;    //saved item prefab
    public RectTransform HistoryPanelPractice;
    public RectTransform HistoryPanelExam;

    /// <summary>
    /// These four fields are overwritten by each Load call and reset before each file is read.
    /// </summary>
    public string[] UserAnswers;
    public string[] selectAnswers;
    public bool IsEvaluated;
    public float leftTime;

    /* admob - start*/
    public admob.Admob ad;

    /* admob - end */

    AsyncOperation async;
    public GameObject StatusBar;
    public GameObject StatusPrecess;
    List<GameObject> deleteItems = new List<GameObject>();

    // Use this for initialization
    void Start () {
        control=this;

        //admob
        initAdmob();
        ShowBannerAD();
        PremiumVersion.SetActive(true);
        //

        string[] files = Directory.GetFiles(Application.persistentDataPath);
        foreach (string file in files)
        {
            UserAnswers=null;selectAnswers=null;IsEvaluated=false;leftTime=0;
            if (file.Contains("Practice"))
            {
                GameObject historyItem = Instantiate(prefabHistory);
                historyItem.transform.SetParent(HistoryPanelPractice, false);
                // The item's name is the path from "Practice" on, which is the file name relative
                // to the data folder; startExam and DeleteSavedFile use this name to find the file
                // and the item.
                historyItem.name=file.Substring(file.IndexOf("Practice"));
                historyItem.GetComponent<Image>().sprite = PracticeBackground;
                // Delete icons are collected so detectDeleteButtonVisible can turn them on once
                // every item is built.
                Image[] imageChilds =  historyItem.GetComponentsInChildren<Image>();
                foreach (Image imageChild in imageChilds)
                {
                    if (imageChild.gameObject.name == "delete")
                    {
                        deleteItems.Add(imageChild.gameObject);
                    }
                }
                
                Load(file.Substring(file.IndexOf("Practice")));
                int unanswered=0,rightAnswereds=0;
                // An empty string counts as unanswered; any other answer is checked against
                // selectAnswers at the same index.
                for(int i=0;i<UserAnswers.Length;i++)
                {
                    if(UserAnswers[i]==string.Empty)
                    {
                        unanswered++;
                    }
                    else if (checkIfAnswerCorrect(UserAnswers[i], selectAnswers[i]))
                    {
                        rightAnswereds++;
                    }
                }
                if (IsEvaluated)
                {
                    double dScore=0;
                    // Score is a percent of all questions, unanswered ones included: 120 right out
                    // of 150 gives 80, which is above the default 56.25 and so shows "Pass"; a
                    // pass needs a score strictly above the mark.
                    float floatValue = (float)rightAnswereds / UserAnswers.Length * 100;
                    dScore = Math.Round(floatValue, 2, MidpointRounding.AwayFromZero);
                    string strPassed = "";
                    if (dScore > (((float)Settings.control.PassScores / Settings.control.TotalScores) * 100))
                        strPassed = "Pass";
                    else
                        strPassed = "Fail";
                    // The label is the first Text found among the item's children, and the file's
                    // creation time is shown as the update time.
                    historyItem.GetComponentInChildren<Text>().text = file.Substring(file.IndexOf("Practice"))+" (Completed)\nScore: "+dScore+ "%, " + strPassed + "\nupdated:" + File.GetCreationTime(file).ToString();
                }
                else
                    historyItem.GetComponentInChildren<Text>().text=file.Substring(file.IndexOf("Practice"))+" (In progress)\nUnanswered: "+ unanswered + "\nupdated:" + File.GetCreationTime(file).ToString();
            }
            else if(file.Contains("Exam"))
            {
                // Mirrors the practice branch, but uses the exam panel, the exam background and
                // names taken from "Exam" on.
                GameObject historyItem = Instantiate(prefabHistory);
                historyItem.transform.SetParent(HistoryPanelExam, false);
                historyItem.name=file.Substring(file.IndexOf("Exam"));
                historyItem.GetComponent<Image>().sprite = ExamBackground;
                Image[] imageChilds =  historyItem.GetComponentsInChildren<Image>();
                foreach (Image imageChild in imageChilds)
                {
                    if (imageChild.gameObject.name == "delete")
                    {
                        deleteItems.Add(imageChild.gameObject);
                    }
                }
                Load(file.Substring(file.IndexOf("Exam")));
                int unanswered=0,rightAnswereds=0;
                for(int i=0;i<UserAnswers.Length;i++)
                {
                    if(UserAnswers[i]==string.Empty)
                    {
                        unanswered++;
                    }
                    else if (checkIfAnswerCorrect(UserAnswers[i], selectAnswers[i]))
                    {
                        rightAnswereds++;
                    }
                }
                if (IsEvaluated)
                {
                    double dScore = 0;
                    float floatValue = (float)rightAnswereds / UserAnswers.Length * 100;
                    dScore = Math.Round(floatValue, 2, MidpointRounding.AwayFromZero);
                    string strPassed = "";
                    if (dScore > (((float)Settings.control.PassScores / Settings.control.TotalScores) * 100))
                        strPassed = "Pass";
                    else
                        strPassed = "Fail";
                    historyItem.GetComponentInChildren<Text>().text = file.Substring(file.IndexOf("Exam"))+" (Completed)\nScore: "+dScore + "%, " + strPassed +"\nupdated:" + File.GetCreationTime(file).ToString();
                }
                else
                    historyItem.GetComponentInChildren<Text>().text=file.Substring(file.IndexOf("Exam"))+" (In progress)\nunanswered: "+ unanswered + "\nupdated:" + File.GetCreationTime(file).ToString();
            }
        }

        ExamTitle.text = Settings.control.BrandName + ": " + Settings.control.ExamName;
        ExamFullName.text = Settings.control.ExamFullName;
        TitlePractice.text = Settings.control.ExamName;
        TitleExam.text = Settings.control.ExamName;

        Settings.control.isExamStart = false;

        detectDeleteButtonVisible();

        // Each flag is cleared when used, so a later load of this scene with no flag set opens the
        // start panel.
        if (Settings.control.isFromPractice)
        {
            Settings.control.isFromPractice = false;
            ShowPracticeUI();
        }
        else if (Settings.control.isFromExam)
        {
            Settings.control.isFromExam = false;
            ShowExamUI();
        }
        else
            ShowStartUI();
    }
    /// <summary>
    /// A plain correct answer must equal the user answer exactly. With ":", the correct answer is a
    /// list of groups, and the user answer is read as slices of the same lengths placed one after
    /// another. Each letter of a group must appear somewhere in its slice, so order inside a group
    /// does not matter. Example: correct "AB:C" with user "BAC": slice "BA" holds A and B, j moves
    /// to 2, and slice "C" holds C, so the result is true. User "ABD" fails on the second group.
    /// </summary>
    public bool checkIfAnswerCorrect(string userAnswer,string correctAnswer)
    {
        if (correctAnswer.Contains(":"))
        {
            // An empty user answer fails a multi-group question before any slicing.
            if (userAnswer==string.Empty)
            {
                return false;
            }
            string[] correctAnswers = correctAnswer.Split(':');
            int j=0;
            for (int i = 0; i < correctAnswers.Length; i++)
            {
                for(int k=0;k<correctAnswers[i].Length;k++)
                {
                    if (!userAnswer.Substring(j, correctAnswers[i].Length).Contains(correctAnswers[i][k].ToString()))
                    {
                        return false;
                    }
                }
                j+=correctAnswers[i].Length;
            }
            return true;
        }
        else
        {
            if (userAnswer == correctAnswer)
                return true;
            else
                return false;
        }
    }
    /// <summary>
    /// Opens this app's store page through a market URL.
    /// </summary>
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.examprep");
        
    }
    /// <summary>
    /// Opens a store search for the publisher's other apps.
    /// </summary>
    public void MoreExam()
    {
        Application.OpenURL("market://search?q=pub:Example+Publisher");
    }

    void detectDeleteButtonVisible()
    {
        // Turns on every delete icon collected during Start.
        for (int i = 0; i < deleteItems.Count; i++)
        {
            deleteItems[i].SetActive(true);
        }
    }
    // Update is called once per frame
    void Update () {
        if (async != null)
        {
            RectTransform StatusRect = StatusPrecess.GetComponent<RectTransform>();
            // The bar width scales with load progress: progress 0.5 gives a width of 422.5 and
            // full progress gives 845.
            StatusRect.sizeDelta = new Vector2(async.progress * 845, StatusRect.sizeDelta.y);
        }
        
    }

    public void ShowStartUI () {
        StartUI.SetActive (true);
        PracticeUI.SetActive (false);
        ExamUI.SetActive (false);
        
        // The banner is removed on the start panel and shown again on the practice and exam
        // panels.
        RemoveBannerAD();
    }
    public void ShowPracticeUI () {
        StartUI.SetActive (false);
        PracticeUI.SetActive (true);
        ExamUI.SetActive (false);
        
        ShowBannerAD();
    }
    public void ShowExamUI () {
        StartUI.SetActive (false);
        PracticeUI.SetActive (false);
        ExamUI.SetActive (true);
        
        ShowBannerAD();
    }
    public void ShowDeleteSavedFileConfirm () {
        Msg_DeleteConfirm.SetActive (true);
    }
    public void DeleteSavedFile () {
        // Runs only when startExam.DeleteSavedHistory has set a pending name. It deletes the file,
        // destroys the history item found by that same name and then clears the pending name.
        if (Settings.control.tmpdeleteFileName!=string.Empty) {
            File.Delete(Application.persistentDataPath + "/" + Settings.control.tmpdeleteFileName);
            Destroy (GameObject.Find (Settings.control.tmpdeleteFileName));
            Settings.control.tmpdeleteFileName=string.Empty;
        }
    }
    public void CancelDeleteSavedFile () {
        // Clearing the name turns a later DeleteSavedFile call into a no-op.
        Settings.control.tmpdeleteFileName = string.Empty;
        
    }

    //Load your progress
    public void Load (string fileName) {
        BinaryFormatter bf = new BinaryFormatter ();
        ExamData data;
        // The path is relative to persistentDataPath; FileMode.Open throws if the file is missing.
        using (FileStream file = File.Open (Application.persistentDataPath + "/" + fileName, FileMode.Open)) {
            data = (ExamData)bf.Deserialize (file);
        }

        // Only these four fields are copied; the question position, marks and question order in
        // ExamData are not used here.
        UserAnswers = data.UserAnswers;
        IsEvaluated = data.IsEvaluated;
        selectAnswers = data.selectAnswers;
        leftTime = data.leftTime;
    }

    /* Admob-start */

    private void initAdmob()
    {
        ad = Admob.Instance();
        // Handlers are attached before initAdmob so events raised during setup are not missed.
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.initAdmob(Settings.control.admobBanner_Android, Settings.control.admobInterstitial_Android);
        Debug.Log("admob inited -------------");
    }

    
   
    public void ShowBannerAD()
    {
        // The null check makes this a no-op if the ad object was never created.
        if (ad != null)
        {
            ad.showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
        }
    }

    public void RemoveBannerAD()
    {
        if (ad != null)
        {
            ad.removeBanner("defaultBanner");
        }
    }

    public void showGoogleAd()
    {
        // Shows the interstitial only once one has finished loading.
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
        }
    }
    public void loadGoogleAd()
    {

        if (!ad.isInterstitialReady())
        {
            ad.loadInterstitial();
        }
    }

    private void onInterstitialEvent(string eventName, string msg)
    {
        if (eventName == AdmobEvent.onAdClosed)
        {
            // Starts loading the next interstitial as soon as the current one is closed, so
            // another is ready for the next showGoogleAd call.
            Admob.Instance().loadInterstitial();
        }
    }

    private void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }

    /* Admob -End */
    public void startGame () {
        // The status bar must be visible before the load so Update's resizing can be seen.
        StatusBar.SetActive(true);
        StartCoroutine (LoadALevel ());
    }

    

    IEnumerator LoadALevel () {
        // Practice and exam both use the "practice" scene; the saved file to open travels in
        // Settings.startFileName.
        async = SceneManager.LoadSceneAsync ("practice");
        yield return async;
    }
}
/// <summary>
/// Data read back from saved progress files; its field names and types must match what was written
/// for deserialization to succeed.
/// </summary>
[Serializable]
class ExamData {
    public int currentQuestion;
    public string[] UserAnswers;
    public bool[] markQuestions;
    public int[] selectQuestions;
    public string[] selectAnswers;
    public bool IsEvaluated;
    public float leftTime;
}
