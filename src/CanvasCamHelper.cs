using UnityEngine;

public class CanvasCamHelper : MonoBehaviour {
    // Use this for initialization
    void Start () {
        
         // The scene must hold a GameObject named "UICamera" with a Camera. The canvas then
         // renders through it.
         Camera cam = GameObject.Find("UICamera").GetComponent<Camera>();
         this.GetComponent<Canvas>().worldCamera = cam;
     
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
