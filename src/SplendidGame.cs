/*
 * Keeps its object active only on the oppo channel. Splendid gets a Java SDK singleton through JNI
 * and calls its jumpLeisureSubject method.
 */
using UnityEngine;

public class SplendidGame : MonoBehaviour {

    void Awake() {
        if (TJApp.channel.Equals("oppo") == false) {
            gameObject.SetActive(false);
        }
    }

    public void Splendid()
    {
        // The using blocks dispose of both JNI references after the call.
        using (AndroidJavaClass jo = new AndroidJavaClass("com.nearme.game.sdk.GameCenterSDK"))
        using (AndroidJavaObject instance = jo.CallStatic<AndroidJavaObject>("getInstance"))
        {
            instance.Call("jumpLeisureSubject");
        }
    } 
	
}
