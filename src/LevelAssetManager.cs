/*
 * Exposes shared audio clips, indexed by position, through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 关卡资源管理器
/// </summary>
public class LevelAssetManager : MonoBehaviour
{
    public static LevelAssetManager Instance;
    public AudioClip[] g_AudioClips;

    void Awake()
    {
        Instance = this;
    }
}
