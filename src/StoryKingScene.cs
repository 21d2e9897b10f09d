/*
 * Sets up a story scene. Start hides the lobby, stops the background music and points the camera
 * at the first king controller. AFUNC_ChangeScene2 starts a black colour overlay, and one second
 * later it switches the camera and the active controller to the second.
 */
using UnityEngine;
public class StoryKingScene : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Scene1_KingController;
    [SerializeField]
    private GameObject m_Scene2_KingController;
    void Start()
    {
        LevelManager.Instance.g_LobbySceneTransform.gameObject.SetActive(false);
        LevelSceneManager.Instance.g_BackgroundMusic.enabled = false;
        CameraMove.Instance.m_HeightOffset = 29.8f;
        CameraMove.Instance.m_CameraTarget = m_Scene1_KingController;
        CameraMove.Instance.m_Offset = Vector3.zero;
    }
    public void AFUNC_ChangeScene2()
    {
        ColourBackground.Instance.Show(Color.black, 0.1f, 1.5f);
        Invoke("INVOKE_AFUNC_ChangeScene2", 1);
    }
    void INVOKE_AFUNC_ChangeScene2()
    {
        CameraMove.Instance.m_CameraTarget = m_Scene2_KingController;
        m_Scene1_KingController.SetActive(false);
        m_Scene2_KingController.SetActive(true);
    }
}
