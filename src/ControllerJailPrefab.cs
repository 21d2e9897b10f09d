/*
 * Swaps a jail sprite renderer's image to the sprite at the given index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerJailPrefab : MonoBehaviour
{
    [SerializeField] SpriteRenderer m_SpriteRenderer;
    [SerializeField] Sprite[] m_Sprites;

    public void ChangeSprite(int _SpriteIndex)
    {
        m_SpriteRenderer.sprite = m_Sprites[_SpriteIndex];
    }
}
