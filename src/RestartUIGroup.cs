/*
 * Restart screen. Three seconds after being enabled it opens the record panel, and its restart
 * button replaces the old scene root with a fresh copy, placed first among its siblings and
 * registered as the assassination root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RestartUIGroup : MonoBehaviour {
    public GameObject old;

    public void OnEnable() {
        StartCoroutine(waitOver());
    }

    public IEnumerator waitOver() {
        yield return new WaitForSeconds(3);
        UIManager.ins.GetPanel<RecordTipPanel>().OnEnter();
    }
    public void OnRestartButtonDown() {
        Destroy(old);
        GameObject newScene = Instantiate(GameManager.Instance.newScene);
        newScene.transform.SetAsFirstSibling();
        GameManager.Instance.AssassinateRoot = newScene;
    }
}
