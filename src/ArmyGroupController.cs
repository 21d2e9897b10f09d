/*
 * Drives the army that captures a discovered controller. Each frame it walks right until it is
 * within 1.5 units of g_Target, then starts a one-time capture coroutine. That coroutine turns the
 * soldiers around, removes the target and shows the matching jail prefab. It then walks back and
 * opens the jail scene for the target's controller type before destroying itself. While g_Target
 * is null the army stands still, so the target must be set for it to move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmyGroupController : MonoBehaviour
{
    public static ArmyGroupController Instance;
    public PlayerController g_TargetController;
    public GameObject g_Target;
    /// <summary>
    /// Set once the capture starts, so Update never starts a second coroutine while the first is
    /// still running.
    /// </summary>
    bool m_IsJailed = false;
    [SerializeField] GameObject[] m_JailControllerPrefabs;
    [SerializeField] GameObject[] m_ArmyControllers;
    [SerializeField] Animator m_Animator;

    private void Awake()
    {
        Instance = this;
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[5]);
    }

    void Update()
    {
        if (m_IsJailed)
        {
            return;
        }

        if (!g_Target)
        {
            return;
        }

        if (Vector3.Distance(transform.position, g_Target.transform.position) > 1.5f)
        {
            transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeedFast * Time.deltaTime);
        }
        else
        {
            m_IsJailed = true;
            // Only a BlackKiller target leaves a replacement killer behind.
            if (g_TargetController == PlayerController.BlackKiller)
            {
                StartCoroutine(OnArmyGetJailed(true));
            }
            else
            {
                StartCoroutine(OnArmyGetJailed(false));
            }
        }
    }

    IEnumerator OnArmyGetJailed(bool _KillerMode = false)
    {
        m_Animator.Play("Move2");

        for (int i = 0; i < m_ArmyControllers.Length; i++)
        {
            m_ArmyControllers[i].transform.eulerAngles = new Vector3(0, 180, 0);
        }

        if (_KillerMode)
        {
            // The replacement killer appears 3 units left of where the target stood, e.g. a target
            // at x = 10 gives a killer at x = 7.
            Vector3 spawnPosition = g_Target.transform.position;
            spawnPosition.x -= 3f;
            //杀手模式
            Instantiate(LevelManager.Instance.g_KillerController, spawnPosition, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);
        }

        Destroy(g_Target);

        // The controller's enum value indexes the jail prefabs; an empty slot means no jail visual
        // is shown for that type.
        if (m_JailControllerPrefabs[(int)g_TargetController])
        {
            m_JailControllerPrefabs[(int)g_TargetController].SetActive(true);
        }

        Vector3 startPosition = transform.position;

        // Walks back left one step per frame until it is 1.5 units from where the capture began.
        while (Vector3.Distance(transform.position, startPosition) < 1.5f)
        {
            transform.Translate(Vector2.left * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
            yield return null;
        }
        //成功抓获一个反对势力
        LevelSceneManager.Instance.g_JailScene.Show(g_TargetController);
        Destroy(gameObject);
    }
}
