using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// 提示UI管理器
/// </summary>
public class TipManager : MonoBehaviour
{ 
    public static TipManager ins;
    public GameObject tipManeger;
    // Start is called before the first frame update
    void Start()
    {
        ins = this;
    }
    /// <summary>
    /// Does nothing, so UIManager.ShowTips currently shows nothing.
    /// </summary>
    public void ShowText(string text)
    {
    }
    List<GameObject> tips = new List<GameObject>();
    /// <summary>
    /// Returns the first inactive pooled tip. The new instance it creates is never added to tips
    /// and is not returned.
    /// </summary>
    private GameObject GetTipsGo()
    {
        foreach (var item in tips)
        {
            if (!item.activeSelf)
            {
                return item;
            }
        }
        GameObject newTipGo = Instantiate(tipManeger);
        newTipGo.transform.SetParent(transform, false);
        return null;
    }
}
