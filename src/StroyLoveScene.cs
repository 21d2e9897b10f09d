/*
 * On Start, hides the lobby, turns off background music, points the camera at the scene target and
 * picks the male lead's head sprite from the current health slider value.
 */
using UnityEngine;
public class StroyLoveScene : MonoBehaviour
{
    [SerializeField]
    private GameObject m_SceneCamreaTargetPoint;
    [SerializeField]
    private SpriteRenderer m_HeadSpriteRenderer;                                                                //男主头的SR
    [SerializeField]
    private Sprite[] m_HeadAgeSprites;                                                                          //男主根据年龄改变的头像
    void Start()
    {
        LevelManager.Instance.g_LobbySceneTransform.gameObject.SetActive(false);
        LevelSceneManager.Instance.g_BackgroundMusic.enabled = false;
        CameraMove.Instance.m_SyncHeight = true;
        CameraMove.Instance.m_CameraTarget = m_SceneCamreaTargetPoint;
        CameraMove.Instance.m_Offset = Vector3.zero;
        float tempHealth = LevelManager.Instance.m_HealthSlider.value;
        // Bands of 25 map to sprite indices 0 to 3, so health 60 uses index 2. Values outside 0 to
        // 100 keep the existing sprite, and the array needs four entries.
        if (tempHealth >= 0 && tempHealth < 25)
        {
            m_HeadSpriteRenderer.sprite = m_HeadAgeSprites[0];
        }
        else if (tempHealth >= 25 && tempHealth < 50)
        {
            m_HeadSpriteRenderer.sprite = m_HeadAgeSprites[1];
        }
        else if (tempHealth >= 50 && tempHealth < 75)
        {
            m_HeadSpriteRenderer.sprite = m_HeadAgeSprites[2];
        }
        else if (tempHealth >= 75 && tempHealth <= 100)
        {
            m_HeadSpriteRenderer.sprite = m_HeadAgeSprites[3];
        }
    }
}
