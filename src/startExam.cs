using UnityEngine;
using UnityEngine.UI;

public class startExam : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    public void startE () {
        // This object's name is the saved file name, as StartControl.Start sets it.
        Settings.control.startFileName = this.gameObject.name;
        StartControl.control.startGame ();
    }
    public void DeleteSavedHistory () {
        // Only records the pending name; DeleteSavedFile acts after confirmation.
        Settings.control.tmpdeleteFileName = this.gameObject.name;
        StartControl.control.ShowDeleteSavedFileConfirm ();
    }
}
