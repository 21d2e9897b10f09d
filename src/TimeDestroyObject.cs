/*
 * Destroys its game object 60 seconds after each time it is enabled.
 */
using UnityEngine;
public class TimeDestroyObject : MonoBehaviour
{
    private float m_LifeTime = 60;
    private void OnEnable()
    {
        Destroy(gameObject, m_LifeTime);
    }
}
