/*
 * Static helper that writes a message into the end panel and opens it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AssanGameEnd 
{
    public static void ShowTip(string text)
    {
        UIManager.ins.GetPanel<AssassnEndPanel>().descTip.text = text;
        UIManager.ins.GetPanel<AssassnEndPanel>().OnEnter();
    }
}
