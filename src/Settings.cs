/*
 * Holds one persistent instance of app-wide settings: exam constants, the answer table, ad unit
 * IDs and flags that carry choices between scenes. Awake makes the first instance the shared
 * Settings.control, keeps it across scene loads and destroys later copies. It then loads the
 * upgrade flag from IAP.data in the persistent data folder, creating that file when it is missing.
 */
using System;
using System.IO;
using UnityEngine;

public class Settings : MonoBehaviour {

    /// <summary>
    /// Read and cleared by StartControl.Start to reopen the practice panel when the start scene
    /// loads again.
    /// </summary>
    public bool isFromPractice;
    /// <summary>
    /// Same as isFromPractice but reopens the exam panel; it is checked only when isFromPractice is
    /// false.
    /// </summary>
    public bool isFromExam;   

    /// <summary>
    /// StartControl.Start sets this back to false every time the start scene opens.
    /// </summary>
    public bool isExamStart;
    //IAP
    public bool UpgradePro;
    /// <summary>
    /// Set by startExam.startE to the clicked history item's name, which is the saved file's name,
    /// just before the practice scene loads.
    /// </summary>
    public string startFileName;
    /// <summary>
    /// Applied to the font slider by SetFontSlideValue whenever that slider's object is enabled.
    /// </summary>
    public int fontSize = 50;
    /// <summary>
    /// Name of the saved file waiting for delete confirmation; empty means none is pending, and
    /// DeleteSavedFile then does nothing.
    /// </summary>
    public string tmpdeleteFileName = string.Empty;

    //version v2 for admob
    public string admobBanner_Android = "ca-app-pub-0000000000000000/0000000000";
    /// <summary>
    /// Of the four ad IDs, only the two Android ones are passed to the ad plugin by
    /// StartControl.initAdmob.
    /// </summary>
    public string admobInterstitial_Android = "ca-app-pub-0000000000000000/0000000001";
    public string admobBanner_iOS = "ca-app-pub-0000000000000000/0000000002";
    public string admobInterstitial_iOS = "ca-app-pub-0000000000000000/0000000003";
    //

    public string BrandName = "ISACA";
    public string ExamName = "CISM";
    public string ExamFullName = "Certified Information Security Manager";
    /// <summary>
    /// Count of entries the answer table below is expected to hold for the full question set.
    /// </summary>
    public int TotalQuestionsPro = 631;
    public int ExamQuestions = 150;
    /// <summary>
    /// Time limit in seconds: 240 * 60 = 14400.
    /// </summary>
    public float ExamTime = 240 * 60;
    public int TotalScores = 800;
    /// <summary>
    /// Pass mark is PassScores / TotalScores, which is 56.25% with these values; StartControl and
    /// Msg_ExamStart both compute it this way.
    /// </summary>
    public int PassScores = 450;
    /* question Answers - start*/
    public string[] QuestionAnswers = {
    "B","D","C","A","D","D","B","B",
"B","B","B","A","C","C","D","B",
"A","C","D","A","B","D","C","A",
"C","D","C","B","D","C","C","D",
"D","C","B","C","D","B","A","D",
"B","D","C","D","B","B","D","B",
"B","B","D","B","C","C","C","A",
"C","C","C","C","B","C","B","D",
"D","C","B","B","A","D","A","B",
"B","C","D","C","B","A","C","B",
"A","B","D","B","B","A","C","C",
"D","B","C","C","A","C","D","D",
"A","D","D","C","A","D","C","A",
"A","C","D","A","C","C","A","A",
"D","B","B","D","D","A","A","A",
"A","A","D","A","A","D","D","A",
"C","C","B","C","B","C","D","A",
"B","A","A","B","B","B","C","C",
"A","C","D","C","A","A","A","B",
"D","C","D","B","B","C","D","B",
"C","B","D","B","A","B","D","C",
"C","B","B","B","A","B","C","A",
"B","D","B","C","B","B","A","C",
"C","B","C","D","D","C","C","A",
"D","D","B","C","B","C","B","D",
"D","A","A","A","C","A","B","D",
"B","C","B","D","D","C","A","B",
"D","C","A","B","A","C","B","C",
"C","A","B","B","D","C","C","C",
"B","C","B","C","C","D","C","C",
"B","B","D","B","D","B","B","C",
"A","B","A","C","D","B","C","B",
"D","C","B","A","A","C","D","A",
"A","B","C","C","D","A","C","C",
"B","C","C","A","D","B","C","C",
"C","C","B","A","C","C","C","B",
"C","A","A","C","C","D","A","B",
"D","A","D","A","B","A","B","C",
"C","A","A","A","D","B","B","C",
"D","A","C","D","B","D","B","A",
"D","A","C","B","C","D","D","C",
"A","B","C","C","C","A","D","A",
"C","A","A","B","A","A","C","D",
"A","C","B","A","B","C","A","D",
"B","B","D","C","B","C","A","B",
"D","A","C","C","A","A","D","B",
"B","A","B","D","B","A","A","A",
"C","B","A","C","C","B","C","D",
"D","B","A","D","B","A","B","D",
"B","D","D","C","B","B","A","D",
"A","B","B","C","A","D","D","C",
"B","A","C","C","D","C","B","C",
"C","D","D","C","C","C","B","D",
"B","A","B","C","D","C","A","B",
"A","C","A","B","D","B","D","B",
"D","C","C","B","D","A","B","A",
"D","C","C","A","A","C","B","A",
"B","A","C","A","C","B","B","A",
"C","C","C","A","C","D","C","B",
"D","A","C","B","D","A","C","C",
"D","C","D","D","A","B","D","A",
"B","B","D","A","D","C","A","B",
"A","C","B","A","D","A","A","B",
"A","B","A","B","D","D","A","A",
"A","C","D","C","C","A","B","D",
"D","A","C","A","B","B","C","A",
"B","B","C","B","C","C","A","C",
"C","D","C","A","C","C","C","D",
"B","A","D","C","C","D","A","D",
"A","B","A","B","B","C","C","B",
"C","B","B","A","B","D","A","D",
"B","D","C","C","D","C","B","A",
"B","C","C","A","C","D","D","A",
"B","D","C","A","C","B","A","A",
"A","D","A","C","A","B","D","A",
"A","C","D","C","B","A","B","A",
"A","C","B","C","A","A","D","D",
"B","D","B","B","C","C","C","C",
"D","B","C","A","A","B","B",
    };/* question Answers- end */
    
    public string saveFileName="Exam";

    /// <summary>
    /// Shared instance assigned in Awake; other scripts read settings only through this field.
    /// </summary>
    public static Settings control;

    void Awake()
    {
        // Keeps the first instance across scene loads and destroys any later copy, such as the one
        // in the start scene when it is loaded again.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
        isFromPractice = false;
        isFromExam = false;
        // Starts as true; LoadIAP then replaces it with the stored value when IAP.data holds a
        // readable bool.
        UpgradePro = true;
        LoadIAP();
    }
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    /* save IAP START */
    public void SaveIAP()
    {
        // The file stores only the bool's text, "True" or "False", and no serialized object.
        IAPData data=new IAPData();
        data.UpgradePro=UpgradePro;
        File.WriteAllText(Application.persistentDataPath + "/IAP.data", data.UpgradePro.ToString());
    }
    public void LoadIAP()
    {
        if (File.Exists(Application.persistentDataPath + "/IAP.data"))
        {
            IAPData data = new IAPData();
            // Trim lets a value followed by a newline or spaces still parse; text that does not
            // parse is overwritten with the current value.
            if (bool.TryParse(File.ReadAllText(Application.persistentDataPath + "/IAP.data").Trim(), out data.UpgradePro))
                UpgradePro=data.UpgradePro;
            else
                SaveIAP();
        }
        else
        {
            // With no file yet, the flag defaults to true and is written out, so later launches
            // read it from disk.
            UpgradePro=true;
            SaveIAP();
        }
    }
    /* save IAP END */
    
}
/// <summary>
/// Holds the upgrade flag between reading and writing IAP.data.
/// </summary>
[Serializable]
class IAPData
{
    public bool UpgradePro;
}
