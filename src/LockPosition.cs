/*
 * After each Update, pins this object's z to -10 and leaves x and y as they are.
 */
using UnityEngine;

/// <summary>
/// 锁定Z轴位置
/// </summary>
public class LockPosition : MonoBehaviour
{
    private void LateUpdate()
    {
        Vector3 position = transform.position;

        position.z = -10;

        transform.position = position;
    }
}
