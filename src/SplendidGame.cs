using UnityEngine;

public class SplendidGame : MonoBehaviour {

    /// <summary>
    /// Disables itself on every channel except "oppo".
    /// </summary>
    void Awake() {
        if (TJApp.channel.Equals("oppo") == false) {
            gameObject.SetActive(false);
        }
    }

    public void Splendid()
    {
        AndroidJavaClass jo = new AndroidJavaClass("com.nearme.game.sdk.GameCenterSDK");
        jo.CallStatic<AndroidJavaObject>("getInstance").Call("jumpLeisureSubject");
    } 
	
}
