/*
 * Captures a screenshot and shares it with a message. StartShare clears the old image and requests
 * a new capture. Update polls each frame until the file appears, then shares it and logs a play
 * record. is_capturing ignores further requests while one is pending.
 */
using UnityEngine;
using System.IO;
using System.Text;

[System.Serializable]
public class ShareAgent : MenuMonoBehaviour {
    [System.NonSerialized] protected static string CAPTURE_FILENAME  = "share_ss.png";
    [System.NonSerialized] protected static string CAPTURE_DIRECTORY;
    [System.NonSerialized] protected static string CAPTURE_PATH;
    
    protected string message;
    protected bool is_capturing = false;
    
    public void StartShare(string m) {
        if (!is_capturing) {
            if (CAPTURE_DIRECTORY == null) {
                CAPTURE_DIRECTORY = Application.persistentDataPath;
                CAPTURE_PATH      = new StringBuilder().Append(CAPTURE_DIRECTORY).Append("/").Append(CAPTURE_FILENAME).ToString();
            }
            
            System.IO.Directory.CreateDirectory(CAPTURE_DIRECTORY);
            // Removes the previous capture so Update cannot mistake the old file for the new one.
            if (File.Exists(CAPTURE_PATH)) File.Delete(CAPTURE_PATH);
            is_capturing = true;
            message      = m;
            // The capture is written later, not during this call, which is why Update polls for
            // the file.
            Application.CaptureScreenshot(CAPTURE_FILENAME);
        }
    }
    
    public void Update() {
        if (is_capturing && File.Exists(CAPTURE_PATH)) {
            is_capturing = false;
            SocialConnector.Share(message, I18NModule._("http://appstore.com/mujo"), CAPTURE_PATH);
            SendPlayLog(new StringBuilder("share/").Append(message).ToString());
        }
    }
}
