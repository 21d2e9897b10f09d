/*
 * Lazily created singleton that loads panels by type name from Resources under UI/. It parents
 * each one under the Canvas/Panel object and caches one instance per type. It also holds the
 * shared daSuanNum counter and isRedShow flag, and forwards ShowTips text to TipManager.ins.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// UI管理器
/// </summary>
public class UIManager 
{
    public bool isRedShow = false;
    public int daSuanNum = 0;
    /// <summary>
    /// UI资源文件夹路径
    /// </summary>
    const string ui_path = "UI/";
    /// <summary>
    /// 单列
    /// </summary>
    static UIManager Ins;
    /// <summary>
    /// UI管理器单列
    /// </summary>
    public static UIManager ins
    {
        get
        {
            if (Ins==null)
            {
                Ins = new UIManager();
            }
            return Ins;
        }
    }
    /// <summary>
    /// Canvas 预设体
    /// </summary>
    Transform canvasTransform;
    /// <summary>
    /// 获取Canvas Transfrom
    /// </summary>
    Transform CanvasTransform
    {
        get
        {
            if (canvasTransform==null)
            {
                // Found by path once and then cached. GameObject.Find returns only active objects,
                // so Canvas/Panel must be active on first use. Unity's null check on a destroyed
                // transform causes a fresh lookup.
                canvasTransform = GameObject.Find("Canvas/Panel").transform;
            }
            return canvasTransform;
        }
    }
    /// <summary>
    /// UIPanel数组
    /// </summary>
    Dictionary<string, BasePanel> panelDic;
    /// <summary>
    /// 获取UIPanel
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetPanel<T>() where T: BasePanel
    {
        if (panelDic== null)
        {
            panelDic = new Dictionary<string, BasePanel>();
        }
        // The key is the full type name. TipPanel maps to the key TipPanel and the prefab
        // UI/TipPanel; a type in a namespace would need that namespace in its prefab path.
        BasePanel panel = panelDic.TryGetValue(typeof(T).ToString());
        // Unity's overloaded null check also treats a destroyed panel as null, so a panel
        // destroyed with its scene is loaded again.
        if (panel==null)
        {
            GameObject obj = MonoBehaviour.Instantiate(Resources.Load<GameObject>(ui_path + typeof(T).ToString()));
            obj.transform.SetParent(CanvasTransform, false);
            // Takes the first BasePanel component on the prefab root. The final cast gives null if
            // that component is not a T.
            panel = obj.GetComponent<BasePanel>();
            panelDic[typeof(T).ToString()] = panel;
        }
        
        return panel as T;
    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="tips"></param>
    public void ShowTips(string tips)
    {
        TipManager.ins.ShowText(tips);
    }
    List<GameObject> tips = new List<GameObject>();
}
