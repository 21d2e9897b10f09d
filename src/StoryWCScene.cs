/*
 * On Start, hides the lobby, turns off background music and makes the camera follow this scene's
 * target point, with height sync and no offset.
 */
using UnityEngine;
public class StoryWCScene : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SceneCamreaTargetPoint;
    void Start()
    {
        LevelManager.Instance.g_LobbySceneTransform.gameObject.SetActive(false);
        LevelSceneManager.Instance.g_BackgroundMusic.enabled = false;
        CameraMove.Instance.m_SyncHeight = true;
        CameraMove.Instance.m_CameraTarget = m_SceneCamreaTargetPoint;
        CameraMove.Instance.m_Offset = Vector3.zero;
    }
}
