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
    /// Shows the text on a pooled tip that rises, then hides for reuse.
    /// </summary>
    public void ShowText(string text)
    {
        GameObject tipObj = GetTipsGo();
        tipObj.GetComponent<Text>().text = text;
        tipObj.transform.localPosition = Vector3.zero;
        tipObj.SetActive(true);
        tipObj.transform.DOLocalMoveY(500, 1).OnComplete(() => { tipObj.SetActive(false); });
    }
    List<GameObject> tips = new List<GameObject>();
    /// <summary>
    /// Returns the first inactive pooled tip, or a new one added to the pool.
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
        tips.Add(newTipGo);
        return newTipGo;
    }
}
