using UnityEngine;
using System.IO;

public class readVCE : MonoBehaviour {

    // Use this for initialization
    void Start () {
        using (BinaryReader reader = new BinaryReader(File.Open(Application.persistentDataPath + "/Isaca.vce", FileMode.Open)))
        {
            // Reads whole 4-byte ints only; 1 to 3 trailing bytes are skipped. File.Open throws if
            // the file is missing.
            for (int position = 0, length = (int)reader.BaseStream.Length; position + 4 <= length; position += 4)
            {
                Debug.Log(reader.ReadInt32());
            }
        }
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
