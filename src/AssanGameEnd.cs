using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AssanGameEnd 
{
    public static void ShowTip(string text1)
    {
        // The text is set before OnEnter so the panel opens already showing it.
        UIManager.ins.GetPanel<AssassnEndPanel>().descTip.text = text1;
        UIManager.ins.GetPanel<AssassnEndPanel>().OnEnter();
    }
}
