/*
 * In Defense mode, a player-tagged collider entering this trigger starts the king's story scene,
 * then the trigger destroys itself.
 */
using UnityEngine;

public class EnterKingStoryScenePoint : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag != "PlayerController") return;
        if (LevelManager.Instance.g_CurrentOperationMode != OperationMode.Defense) return;
        LevelManager.Instance.OnKingEnterKingStoryLobbyDoor();
        Destroy(this.gameObject);
    }
}
