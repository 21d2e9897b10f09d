/*
 * Mirrors m_Target's sprite onto m_SpriteRenderer on every fixed update.
 */
using UnityEngine;
public class SyncSpriteRenderer : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_Target;
    [SerializeField]
    private SpriteRenderer m_SpriteRenderer;
    private void FixedUpdate()
    {
        m_SpriteRenderer.sprite = m_Target.sprite;
    }
}
