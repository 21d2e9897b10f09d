/*
 * GameTip.ShowTip writes text into the single TipPanel cached by UIManager and opens it, so each
 * new tip replaces the current one in that panel. On entry, TipPanel moves itself above its
 * siblings, and it closes with no callback.
 */
using UnityEngine.UI;

/// <summary>
/// 提示框Panel
/// </summary>
public class GameTip
{
    public static void ShowTip(string text)
    {
        // GetPanel creates the panel on first use, so the text can be set before OnEnter.
        UIManager.ins.GetPanel<TipPanel>().descTip.text = text;
        UIManager.ins.GetPanel<TipPanel>().OnEnter();
    }
}

public class TipPanel : BasePanel
{
    /// <summary>
    /// 显示的描述文本
    /// </summary>
    public Text descTip;
    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    public void CloseBtnClick()
    {
        OnExit();
    }
    public override void OnEnter()
    {
        OnStart(()=> 
        {
            gameObject.transform.SetAsLastSibling();
        });
        
    }
    public override void OnExit()
    {
        OnEnd(null);
    }
}
