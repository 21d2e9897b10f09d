/*
 * Shows a one-step guide overlay that points at either the task button or the skill button. The
 * target button gets its own override-sorting Canvas (order 2) and a GraphicRaycaster, so it draws
 * and takes clicks above the overlay. Clicking it removes those components, hides the overlay and
 * unsubscribes. In the skill case it then restarts NewGuideTipsPanel from its first tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchieveGuid : MonoBehaviour
{
    public void OnEnter(bool isSkill)
    {
        isSkillGuid = isSkill;
        if (!isSkillGuid)
        {
            highlightObj = LevelManager.Instance.taskBtn.transform.gameObject;
        }
        if (isSkillGuid)
        {
            highlightObj = LevelManager.Instance.skillBtn.transform.gameObject;
        }
        // Moving the overlay last among its siblings makes it draw over the rest of its parent's
        // UI.
        transform.SetAsLastSibling();
        transform.gameObject.SetActive(true);

        ShowHightLight();
        if (!isSkillGuid)
        {
            tipsTxt.text = tips[0];
        }
        else
        {
            tipsTxt.text = tips[1];
        }
    }

    void CancelHightLight(GameObject go)
    {
        Destroy(go.GetComponent<GraphicRaycaster>());
        Destroy(go.GetComponent<Canvas>());
        gameObject.SetActive(false);
        if (isSkillGuid)
        {
            UIManager.ins.GetPanel<NewGuideTipsPanel>().isGuidSkill = true;
            UIManager.ins.GetPanel<NewGuideTipsPanel>().nowIndex = 0;
            UIManager.ins.GetPanel<NewGuideTipsPanel>().OnEnter();
        }

        // The handler is removed so that later clicks on the same button do not run the guide
        // teardown again.
        EventTriggerListener.GetListener(go).onPointerClick -= CancelHightLight;
    }
    void ShowHightLight()
    {
        highlightObj.AddComponent<Canvas>().overrideSorting = true;
        highlightObj.AddComponent<GraphicRaycaster>();
        highlightObj.GetComponent<Canvas>().sortingOrder = 2;
        EventTriggerListener.GetListener(highlightObj).onPointerClick += CancelHightLight;
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Index 0 is the text for the task-button guide and index 1 the text for the skill-button
    /// guide.
    /// </summary>
    List<string> tips = new List<string> { "点击成就查看已解锁的成就", "点击技能按钮" };
    GameObject highlightObj;
    bool isSkillGuid;

    public Text tipsTxt;
}
