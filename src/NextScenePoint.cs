/*
 * Picks the next scene when the player's collider enters this trigger, then destroys itself so it
 * fires only once.
 */
using UnityEngine;

public class NextScenePoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag != "PlayerController")
            return;
        // The defense-mode low-health case and the case with neither bar shown and no PlayUIGroup
        // both lead to KingStoryLobby; anything else returns to Lobby.
        if (LevelManager.Instance.g_CurrentOperationMode == OperationMode.Defense && LevelManager.Instance.m_HealthSlider.value <= 50)   //在防御模式且刺客的血量不过半生成完主角生命的退出点
        {
            LevelSceneManager.Instance.CreateNextScene(ScenePrefabType.KingStoryLobby);
        }
        else if (!LevelManager.Instance.m_HealthSlider.gameObject.activeSelf && !LevelManager.Instance.m_AttackSlider.gameObject.activeSelf && PlayUIGroup.Instance == null)   //血量和攻击条都不显示且没有操作界面时直接结束
        {
            LevelSceneManager.Instance.CreateNextScene(ScenePrefabType.KingStoryLobby);
        }
        else
        {
            LevelSceneManager.Instance.CreateNextScene(ScenePrefabType.Lobby);
        }
        Destroy(gameObject);
    }
}
