/*
 * Achievement list. Each open hides the template, destroys the previously created active rows
 * under root and instantiates one TaskItem per achievement row. It counts the earned ones for the
 * earned/total label. ShowInfo and OnTipsClick show and hide the detail popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : BasePanel
{
    public GameObject taskItem;
    public Transform root;


    public Text info;
    public GameObject tips;
    public Text achieveNum;
    public override void OnEnter()
    {
        OnStart();
        // The template is deactivated first so the cleanup loop, which removes only active
        // children, leaves it alone, and clones start inactive until set up.
        taskItem.SetActive(false);

        //将任务界面放在最顶层
        transform.SetAsLastSibling();

        for (int i = 0; i < root.childCount; i++)
        {
            GameObject item = root.transform.GetChild(i).gameObject;

            if (item.activeSelf)
            {
                // Destroy takes effect at the end of the frame, so childCount does not shrink
                // while this loop runs.
                Destroy(item);
            }
        }

        Init();

    }
    public override void OnExit()
    {
        OnEnd();
    }

    public void OnCloseBtnClick()
    {
        OnExit();
    }
    void Init()
    {
        int unlockedCount = 0;
        foreach (var item in Table<achievementData>.values)
        {
          GameObject go=GameObject.Instantiate(taskItem);
            go.transform.localScale = Vector3.one;
            go.transform.SetParent(root, false);
            go.GetComponent<TaskItem>().InitTaskItem(item.ID);
            go.SetActive(true);
            if (PlayerPrefs.GetInt("Achievement" + item.ID,0) > 0)
            {
                unlockedCount++;
            }
        }
        achieveNum.text = string.Format("{0}/{1}", unlockedCount, Table<achievementData>.values.Count);
    }

    public void ShowInfo(string tipsInfo)
    {
        tips.SetActive(true);
        info.text =  tipsInfo ;
        
    }

    public void OnTipsClick()
    {
        tips.SetActive(false);
    }
}
