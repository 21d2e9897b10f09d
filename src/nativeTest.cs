/*
 * Shows a native ad each time the object is enabled. It takes the next NativeData from Manager,
 * reports the show, fills in the texts and loads the icon, main image and logo asynchronously. If
 * no ad is available, nofillCallback runs instead. A click reports the click and loads the next ad
 * at once; closing only hides the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.SDK.oppo.mobad;

public class nativeTest : MonoBehaviour {

	public RectTransform closeBtn;
	public Image icon;
	public Image image;
	public Image logo;
	public Text title;
	public Text desc;
	public string eventTypeName;
	public NativeData data;
	public Action nofillCallback;
	void OnEnable()
	{
		ShowNext();
	}
    
	void ShowNext()
	{
        // Each call replaces data, which is the value the sprite callbacks compare against.
        data = Manager.GetNative();
        if (data!=null)
        {
            data.OnShow();
            title.text = data.title;
            desc.text = data.desc;

            // Sprites arrive through callbacks and are assigned only while this ad is still shown.
            NativeData shown = data;
            FileCache.Get(data.iconUrl, (sp) => { if (data == shown) icon.sprite = sp; });
            FileCache.Get(data.imgUrl, (sp) => { if (data == shown) image.sprite = sp; });
            FileCache.Get(data.logoUrl, (sp) => { if (data == shown) logo.sprite = sp; });
        }
        else
        {
            if (nofillCallback != null)
            {
                nofillCallback();
            }
        }
    }

    public void OnClick()
    {
        if (data != null)
        {
            data.OnClick();            
        }
		// A new ad is fetched after every click, even when none was shown.
		ShowNext();
    }

    public void CloseBtnClick()
    {
        // Hiding the object means the next OnEnable fetches a new ad.
        gameObject.SetActive(false);
    }
}
