/*
 * Runs a step-by-step tutorial that highlights scene objects by name. Next shows the tip for
 * nowIndex and starts a coroutine that waits for the named object, then lifts it above the panel
 * with its own sorting Canvas and raycaster; after that it advances the index. Clicking the
 * highlighted object strips those components and calls Next again. isGuidSkill selects the
 * skill-upgrade sequence instead of the main trading one, and each sequence's two arrays are
 * paired by index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewGuideTipsPanel : BasePanel
{


    public bool isGuidSkill;


    public  int nowIndex;
    string[] setps = new string[] { "Item(Clone)", "BuyItemButton", "ItemItem(Clone)", "SellItemButton", "AgeRootGo", "NextYearBtn" };
    string[] tips = new string[] { "-点击购买商品-", "-购买-", "-点击出售商品-", "-出售-", "-赚够一个亿，进入皇宫-", "-点击进入下一年-" };
    string[] skillObjName = new string[] {"TalentItem (7)", "talentOK" };
    string[] skillGuid = new string[] {"-点击升级技能-", "" };

    public Text tipsTxt;

    GameObject obj;
    public override void OnEnter()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        Next();
    }

    void CancelHightLight(GameObject go)
    {

        Destroy(go.GetComponent<GraphicRaycaster>());
        Destroy(go.GetComponent<Canvas>());
        Next();

        EventTriggerListener.GetListener(go).onPointerClick -= CancelHightLight;
    }

    public void Next()
    {
        if (!isGuidSkill) {
            if (nowIndex < setps.Length)
            {
                ShowHightLight(setps[nowIndex]);

                tipsTxt.text = tips[nowIndex];

                nowIndex++;
            }
            else
            {
                PlayerPrefs.SetInt("KingGuide", 1);
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (nowIndex < skillObjName.Length)
            {
                ShowHightLight(skillObjName[nowIndex]);

                tipsTxt.text = skillGuid[nowIndex];

             
                nowIndex++;
                // The 160 points are granted as soon as the last skill step is shown, before it is
                // clicked.
                if (nowIndex == skillObjName.Length)
                {
                    GameManager.talentData.talentPoint += 160;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
      
       
    }


    void ShowHightLight(string name)
    {
        StartCoroutine(FindUI(name));
        transform.SetAsLastSibling();
    }



    IEnumerator FindUI(string name)
    {
        // StartCoroutine runs this body at once up to the first yield, so this lookup still sees
        // nowIndex before Next increments it; later retries use the name argument.
        GameObject obj;
        if (isGuidSkill)
         obj = GameObject.Find(skillObjName[nowIndex]);
        else
         obj = GameObject.Find(setps[nowIndex]);

        while (obj == null)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("wait");
            obj = GameObject.Find(name);

        }

        obj.AddComponent<Canvas>().overrideSorting = true;
        // 添加渲染
        obj.AddComponent<GraphicRaycaster>();
        // sortingOrder 2 with overrideSorting draws the target above its parent canvas, and the
        // added raycaster lets it take the click that ends the step.
        obj.GetComponent<Canvas>().sortingOrder = 2;

        EventTriggerListener.GetListener(obj).onPointerClick += CancelHightLight;

    }




}
