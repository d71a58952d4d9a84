/*
 * Shows, hides or toggles its own GameObject; checkEnable flips activeSelf, so a popup whose
 * parent is inactive but which is itself active is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : MonoBehaviour {
    public SettingsPopup()
    {
    }
    public void Open () {
        this.gameObject.SetActive (true);
        
    }
    public void Close () {
        this.gameObject.SetActive (false);
        
    }
    public void checkEnable()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
        
    }
    

}
