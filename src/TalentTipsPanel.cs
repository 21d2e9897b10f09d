/*
 * Popup for one talent that shows its unlock state or upgrade cost and applies the upgrade. Init
 * decides whether the talent is locked, reads the cost for the current level and fills in the
 * texts. OnOKClick spends points, raises the level, refreshes this popup, the talent tree and the
 * land rows, saves, then hides. needPoint and locked are set only by Init, so OnOKClick depends on
 * Init having run for the same ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentTipsPanel : BasePanel
{
    public GameObject costItem;
    public GameObject cancleObj, okObj;
    public Text title, number, tips1;
    int ID;
    int needPoint;

    bool locked;

    public override void SetInfomation(params object[] args)
    {
      
        OnStart();
         ID = (int)args[0];
        Init();
    }

    void Init()
    {
        transform.SetAsLastSibling();
        TalentSystemTable data = Table<TalentSystemTable>.Find(ID);

        title.text = data.name;
        
        //上一级已学习，可以学习
        if (data.leafID ==1 || (data.leafID != 1 && GameManager.talentData.talent[ID - 1].Level > 0) )
        {
            locked = false;

            costItem.SetActive(true);
            int lv = GameManager.talentData.talent[ID].Level;
            // depletion lists the cost per level, separated by colons: "10:20:40" at level 1 costs
            // 20.
            needPoint = int.Parse(data.depletion.Split(':')[lv]);
            number.text = needPoint.ToString();
            string[] levelValues = data.value.Split(':');
            //还没到满级
            if (lv < data.maxLevel - 1)
            {
                tips1.text = string.Format(data.desc, "\n"+string.Format("{0:n0}", float.Parse(levelValues[lv])) + "->" + string.Format("{0:n0}", float.Parse(levelValues[lv + 1])));
                okObj.SetActive(true);
            }
            else
            {
                //满级了
                costItem.SetActive(false);
                okObj.SetActive(false);
                tips1.text = "已经满级";

            }
            


        }
        else
        {
            locked = true;

            costItem.SetActive(false);
            tips1.text = data.lockDesc;
            okObj.SetActive(true);


        }

        cancleObj.SetActive(!locked);




    }



    public override void OnExit()
    {
        OnEnd();
    }
    public void OnOKClick()
    {
        //处于升级或者解锁状态

        if (!locked)
        {
            //点数足够
            if (GameManager.talentData.talentPoint >= needPoint)
            {
                AdManager.Event("skill", ID.ToString(), "");
                //减少点数
                GameManager.talentData.talentPoint -= needPoint;

                UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
                //升级
                GameManager.talentData.talent[ID].Level++;

                Init();
                UIManager.ins.GetPanel<TalentSystemPanel>().InitTalentSystemPanel();
                MainGamePanel.SaveTalentData();

                UIManager.ins.GetPanel<MainGamePanel>().InitLandItem();

                gameObject.SetActive(false);

            }
            else //点数不足
            {
               
                OnExit();
                UIManager.ins.GetPanel<AddTalentPointPanel>().SetInfomation();
               
            }
        }
        else
        {
            OnExit();
        }
    }
}
