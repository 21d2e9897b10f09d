/*
 * Loops a sprite renderer through its frames. It advances one frame each time the global frame
 * count is a multiple of m_FrameInterval, and wraps to the first frame after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameAnimController : MonoBehaviour
{
    [SerializeField] SpriteRenderer m_SpriteRenderer;
    [SerializeField] Sprite[] m_Sprites;
    [SerializeField] float m_FrameInterval = 1;
    int m_CurrentSpriteIndex = 0;

    void Start()
    {
    
    }

    void Update()
    {
        if (Time.frameCount % m_FrameInterval != 0)
        {
            return;
        }

        m_SpriteRenderer.sprite = m_Sprites[m_CurrentSpriteIndex];
        m_CurrentSpriteIndex++;

        if (m_CurrentSpriteIndex >= m_Sprites.Length)
        {
            m_CurrentSpriteIndex = 0;
        }
    }
}
