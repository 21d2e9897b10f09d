/*
 * Moves an NPC king right at the level's normal speed and makes the camera follow it. Every 2–8 s
 * it may play a random idle or look animation, but only while the killer is in range and the
 * attack meter is below 85. Look animations lock movement and set the discovery flag for 1.5–4 s.
 * Death records reputation, progress and kill-count achievements, sets GuideState to 1, turns the
 * guide off and destroys the king. OnJailSceneHide reuses the end-of-look step to resume after the
 * jail view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Npc国王控制器
/// </summary>
public class NPCKingController : MonoBehaviour
{
    public static NPCKingController Instance;
    [SerializeField] Animator m_Animator;
    [SerializeField] DeathController m_DeathController;
    public bool g_IsFinishKilled = false;

    void Start()
    {
        Instance = this;
        // The first roll comes 2–6 s after start; later ones come every 2–8 s.
        Invoke("RandomKingAnims", Random.Range(2.0f, 6.0f));
        CameraMove.Instance.m_CameraTarget = gameObject;
    }

    void RandomKingAnims()
    {
        //重新调用
        CancelInvoke("RandomKingAnims");
        // Rescheduled before the early returns, so a skipped roll still retries later.
        Invoke("RandomKingAnims", Random.Range(2.0f, 8.0f));

        //初始化动作
        if (Vector3.Distance(KillerController.Instance.transform.position, transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit) return;
        //遇到tip问题
        if (LevelManager.Instance.m_AttackSlider.value >= 85)
        {
            // No new animation once the attack meter reaches 85.
            return;
        }

        //开始动作
        m_Animator.Play("Walk");
        // A roll of 0–13 picks Walk 3/14, UpLook 2/14, Cough 2/14, FastLeftLook 3/14 and LeftLook
        // 4/14; in guide mode the roll is 0–6, so only Walk, UpLook and Cough can play.
        int _AnimRoll = Random.Range(0, 14);
        if (LevelManager.Instance.guide == true)
        {
            _AnimRoll = Random.Range(0, 7);
        }
        switch (_AnimRoll)
        {
            case 0:
            case 1:
            case 2:
                m_Animator.Play("Walk");
                break;
            case 3:
            case 4:
                m_Animator.Play("UpLook");
                break;
            case 5:
            case 6:
                m_Animator.Play("Cough");
                break;
            case 7:
            case 8:
            case 9:
                m_Animator.Play("FastLeftLook");
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                m_Animator.Play("LeftLook");
                break;
        }
    }
    public void OnInGuide()
    {
        // Plays the look at 10× speed for 0.1 s, about 1 s of animation, before the timer restores
        // normal speed.
        m_Animator.speed = 10;
        m_Animator.Play("FastLeftLook");
        TimerManager.AddDelayTimer("RecoverAnimationSpeed", 0.1f, args =>
        {
            m_Animator.speed = 1;
            return;
        });
    }
    /// <summary>
    /// Uses the same level-wide flag the NPC killer checks, so both halt together when it is
    /// cleared.
    /// </summary>
    void Update()
    {
        //移动
        if (LevelManager.Instance.g_AllowControllerMove)
            transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
    }

    public void Cough()
    {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[0], 1f);
    }

    /// <summary>
    /// 受到攻击时
    /// </summary>
    /// <param name="_Killer"></param>
    public void Death(PlayerController _Killer)
    {
        //停止所有动作
        m_DeathController.Death(_Killer, false, -1);
        //记录 杀死的次数
        if (GameManager.playerData != null)
        {
            // Each achievement unlocks once, only while its stored flag is 0; the thresholds are
            // reputation 1500, level 4, Official 3 and totleMoney 100000000.
            if (GameManager.playerData.reputation >= 1500 && PlayerPrefs.GetInt("Achievement" + 1001, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1001, 1);
                GameManager.Instance.AchieveUnlocShow(1001);
                AdManager.Event("achievement", "1001", "");
            }
            if (GameManager.playerData.level >= 4 && PlayerPrefs.GetInt("Achievement" + 1002, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1002, 1);
                GameManager.Instance.AchieveUnlocShow(1002);
                AdManager.Event("achievement", "1002", "");
            }
            if (GameManager.playerData.Official >= 3 && PlayerPrefs.GetInt("Achievement" + 1003, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1003, 1);
                GameManager.Instance.AchieveUnlocShow(1003);
                AdManager.Event("achievement", "1003", "");
            }
            if (GameManager.playerData.totleMoney >= 100000000 && PlayerPrefs.GetInt("Achievement" + 1004, 0) == 0)
            {
                PlayerPrefs.SetInt("Achievement" + 1004, 1);
                GameManager.Instance.AchieveUnlocShow(1004);
                AdManager.Event("achievement", "1004", "");
            }
        }


        // JailScene reads this value and opens the start tip panel when it is 1.
        PlayerPrefs.SetInt("GuideState", 1);
        //统计国王被杀次数
        int _BeKillCount = PlayerPrefs.GetInt("beKillCount", 0);
        _BeKillCount++;
        // 1009 unlocks on the first recorded kill, 1010 on the third.
        if (_BeKillCount >= 1 && PlayerPrefs.GetInt("Achievement" + 1009, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1009, 1);
            GameManager.Instance.AchieveUnlocShow(1009);
            AdManager.Event("achievement", "1009", "");
        }
        if ( _BeKillCount >= 3 && PlayerPrefs.GetInt("Achievement" + 1010, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1010, 1);
            GameManager.Instance.AchieveUnlocShow(1010);
            AdManager.Event("achievement", "1010", "");
        }
        PlayerPrefs.SetInt("beKillCount", _BeKillCount);
        Debug.Log("完成刺杀次数" + _BeKillCount);
        LevelManager.Instance.guide = false;
        LevelManager.Instance.guideGo.SetActive(false);
        Destroy(gameObject);
    }

    private void AFUNC_LeftLookOver()
    {
        // Skipped while the jail view is active; JailScene sets the scene back to Lobby before
        // calling OnJailSceneHide, so that call gets past this check.
        if (LevelManager.Instance.g_CurrentGameScene == GameScene.Jail)
        {
            return;
        }
        m_Animator.Play("Walk");
        // Movement resumes only if camera follow is on, so sequences that turned CameraMove off
        // keep the king still.
        if (CameraMove.Instance.enabled)
        {
            LevelManager.Instance.g_AllowControllerMove = true;
        }
        LevelManager.Instance.g_CurrentIsDiscover = false;
    }

    public void AFUNC_LeftLook()
    {
        // Looks are ignored once g_IsFinishKilled is set.
        if (g_IsFinishKilled) return;
        //左看右随机看先锁移动
        LevelManager.Instance.g_AllowControllerMove = false;
        LevelManager.Instance.g_CurrentIsDiscover = true;
        // Movement stays locked and discovery stays flagged for a random 1.5–4 s.
        Invoke("AFUNC_LeftLookOver", Random.Range(1.5f, 4f));
    }

    public void OnJailSceneHide()
    {
        AFUNC_LeftLookOver();
    }
}
