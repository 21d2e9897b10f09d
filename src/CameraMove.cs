/*
 * Places the camera in LateUpdate, after all Update calls, so it uses the target's new position
 * each frame and keeps the target framed with a fixed offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMove : MonoBehaviour
{
    public static CameraMove Instance;
    public GameObject m_CameraTarget;
    public bool m_SyncHeight = false;
    public Vector3 m_Offset;
    public float m_HeightOffset;

    private void Awake()
    {
        Instance = this;
    }

    private void LateUpdate()
    {
        if (!m_CameraTarget)
        {
            return;
        }

        if (!LevelManager.Instance.g_AllowControllerMove)
        {
            return;
        }

        // Forces z to -10 every frame whatever the inspector holds.
        m_Offset.z = -10;
        Vector3 targetPosition;

        // Without height sync, the camera's y is m_HeightOffset plus m_Offset.y, ignoring the
        // target's height.
        if (!m_SyncHeight)
        {
            targetPosition = new Vector3(m_CameraTarget.transform.position.x, m_HeightOffset, m_CameraTarget.transform.position.z);
        }
        else
        {
            targetPosition = m_CameraTarget.transform.position;
        }

        transform.position = targetPosition + m_Offset;
    }
}
