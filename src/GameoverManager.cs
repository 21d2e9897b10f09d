/*
 * Runs the exit-and-save dialog. ExitEnter shows it and CancelExit hides it again. NoSave quits
 * without saving, while FreeSave saves through MainGamePanel.SaveData and shows a confirmation
 * object without quitting.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///退出游戏保存管理
/// </summary>
public class GameoverManager : MonoBehaviour
{
    Button noBtn;//不保存按钮
    Button freeBtn;//免费保存按钮
    Button cancleBtn;//取消按钮
    Button sureBtn;//确定按钮
    public GameObject saveSuccess;
    public void ExitEnter()//进入退出保存面板
    {
        transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    public void NoSave()
    {
        Application.Quit();//不保存,退出游戏
    }
    public void FreeSave()
    {
        UIManager.ins.GetPanel<MainGamePanel>().SaveData();
        saveSuccess.SetActive(true);
    }
    public void CancelExit()
    {
        transform.gameObject.SetActive(false);
    }
}
