/*
 * Drives an NPC assassin that follows the king: while in range it fills a 0–100 attack meter,
 * turns its hand, changes its head sprite by meter level, and at 100 plays its kill animation. The
 * AFUNC_ callbacks then flash the screen and, one second later, run the outcome for this killer
 * type, such as replacing the king, starting a story scene or handing over a drink. When the king
 * looks around, OnKingDiscoverFunction either freezes the killer in a stay pose or catches it,
 * which switches to the jail scene and records catch achievements. A nonzero m_SyncMHandAngle
 * suspends the rest of Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Npc刺客控制器
/// </summary>
public class NPCKillerController : MonoBehaviour
{
    public static NPCKillerController Instance;

    public PlayerController m_PlayerController;

    [HideInInspector]
    public float m_DefaultMHandAngle;
    public Transform m_MHandTransform;
    [SerializeField] Animator m_Animator;
    [SerializeField] SpriteRenderer m_HeadSpriteRenderer;
    [SerializeField] Sprite[] m_HeadLevelSprites;

    private bool m_IsAttacked;
    private bool m_AttackOperation;
    private float m_AttackSliderValue;
    /// <summary>
    /// Zero means no freeze; any other value pins the hand to that angle and makes Update return
    /// before the meter, head and movement logic.
    /// </summary>
    private float m_SyncMHandAngle;
    /// <summary>
    /// Set once the killer is caught; after that the stay and discovery handlers do nothing.
    /// </summary>
    private bool m_IsJailed;

    [SerializeField] GameObject m_StayGameObject;
    /// <summary>
    /// Multiplies the level's hand speed during an attack; its sign sets the turn direction.
    /// </summary>
    [SerializeField] float m_AttackHandRotateOffset;
    public bool m_AllowControllerMove = true;

    /// <summary>
    /// A roll from 0 to 10 at or above this value lets the killer stay hidden; with the default 6,
    /// about 60% of rolls fall below it and get the killer caught.
    /// </summary>
    [SerializeField, Range(0,10)] float m_SafeDiscoverLimit = 6;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Captured before any rotation so stops, stays and shots can restore the resting pose.
        m_DefaultMHandAngle = m_MHandTransform.eulerAngles.z; //记录原始角度
        m_AttackOperation = true;
        //另辟蹊径
        if (PlayerPrefs.GetInt("Achievement" + 1005, 0) == -1)
        {       
            // Awarded only when the stored flag is -1, then set to 1 so it shows once.
            PlayerPrefs.SetInt("Achievement" + 1005, 1);
            GameManager.Instance.AchieveUnlocShow(1005);
            Debug.Log("另辟蹊径");
            AdManager.Event("achievement", "1005", "");
        }
        Debug.Log("当国王");
    }

    void Update()
    {
        if (m_SyncMHandAngle != 0)
        {
            Vector3 _TempEulerAngle = m_MHandTransform.eulerAngles;
            _TempEulerAngle.z = m_SyncMHandAngle;
            m_MHandTransform.eulerAngles = _TempEulerAngle;
            return;
        }
        //攻击中
        if (m_AttackOperation)
        {
            // The meter grows only within g_ControllerDistanceLimit of the king; at an example
            // speed of 20 per second it goes from 0 to 100 in 5 s.
            if (Vector3.Distance(KingController.Instance.transform.position, transform.position) < LevelManager.Instance.g_ControllerDistanceLimit)
            {
                //进度条移动
                m_AttackSliderValue +=  LevelManager.Instance.m_AttackSliderMoveSpeed* Time.deltaTime;

                //手转动
                m_MHandTransform.Rotate(Vector3.forward * (LevelManager.Instance.m_KillerAttackHandMoveSpeed * m_AttackHandRotateOffset * Time.deltaTime));
            }
        }

        //判断头部状态
        if (m_HeadLevelSprites[0] != null)
        {
            // Below 35 uses sprite 0, 35 up to 70 sprite 1, 70 to 100 sprite 2; above 100 the
            // current sprite stays, and the array needs three entries.
            if (m_AttackSliderValue >= 0 && m_AttackSliderValue < 35)
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[0];
            else if (m_AttackSliderValue >= 35 && m_AttackSliderValue < 70)
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[1];
            else if (m_AttackSliderValue >= 70 && m_AttackSliderValue <= 100)
                m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[2];
        }

        // m_IsAttacked makes the kill fire once; Shot then zeroes the meter through StopAttack.
        if (m_AttackSliderValue >= 100)
        {
            if (m_IsAttacked) return;
            if (!m_IsAttacked)
            {
                m_IsAttacked = true;
                Shot();
                return;
            }
        }
        //移动
        if (LevelManager.Instance.g_AllowControllerMove)
        {
            // A local gate on top of the level-wide flag; movement also stops when no
            // KingController exists.
            if (!m_AllowControllerMove) return;
            if (!KingController.Instance) return;
            // At or beyond the range limit it moves at the fast speed to catch up, within it at
            // the speed the NPC king also walks at.
            if (Vector3.Distance(transform.position, KingController.Instance.transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit)
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeedFast * Time.deltaTime);
            else
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
        }
    }

    void StartAttack()
    {
        // Cancelling first keeps a single pending call, so whichever branch runs, the 2–6 s cycle
        // is rescheduled once.
        CancelInvoke("StartAttack");
        Invoke("StartAttack", Random.Range(2.0f, 6.0f));
        if (!m_AttackOperation)
        {
            CancelInvoke("StartAttack");
            Invoke("StartAttack", Random.Range(2.0f, 6.0f));
            return;
        }
 
        if (m_IsAttacked)
        {
            CancelInvoke("StartAttack");
            Invoke("StartAttack", Random.Range(2.0f, 6.0f));
            return;
        }
        // Reached only when an attack is already running and no kill has happened; the meter then
        // restarts from 0.
        m_AttackOperation = true;
        m_AttackSliderValue = 0;
    }

    void StopAttack()
    {
        // Returns early when no attack is running, so repeated calls don't replay Walk or reset
        // the hand.
        if (!m_AttackOperation) return;
        m_AttackOperation = false;
        m_MHandTransform.eulerAngles = new Vector3(0, 0, m_DefaultMHandAngle);
        m_Animator.Play("Walk");
        //移动进度条
        m_AttackSliderValue = 0;
    }

    void Shot()
    {
        StopAttack();

        //重新播放一下动作
        switch (m_PlayerController)
        {
            // The two steward types keep their current hand angle here; their kill callbacks
            // capture it to freeze the hand.
            case PlayerController.GreenDrinkSteward:
            case PlayerController.RedDrinkSteward:
                break;
            default:
                m_MHandTransform.eulerAngles = new Vector3(0, 0, m_DefaultMHandAngle);
                break;
        }

        m_Animator.Play("Kill");
    }

    /// <summary>
    /// Red flash, then after 1 s the king dies and this killer is replaced through
    /// AFUNC_KilledChangeSkin.
    /// </summary>
    public void AFUNC_KillColourBackground()
    {
        ColourBackground.Instance.Show(Color.red, .1f, 1.0f);
        Invoke("AFUNC_KilledChangeSkin", 1.0f);
    }

    /// <summary>
    /// White flash, then after 1 s the love story scene starts.
    /// </summary>
    public void AFUNC_KillColourBackground_Woman()
    {
        ColourBackground.Instance.Show(Color.white, .1f, 1.0f);
        Invoke("AFUNC_KilledLoveScene", 1.0f);
    }

    /// <summary>
    /// Red flash, then after 1 s the king dies and GetCrown plays on this killer.
    /// </summary>
    public void AFUNC_KillColourBackground_Clown()
    {
        ColourBackground.Instance.Show(Color.red, .1f, 1.0f);
        Invoke("AFUNC_WCScene", 1.0f);
    }

    public void AFUNC_KillColourBackground_GreenSteward()
    {
        // Freezing the hand here also halts the meter and movement in Update during the hand-over.
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;
        ColourBackground.Instance.Show(Color.white, .1f, 1.0f);
        Invoke("AFUNC_GiveGreenDrink", 1.0f);
    }

    public void AFUNC_KillColourBackground_RedSteward()
    {
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;
        ColourBackground.Instance.Show(Color.white, .1f, 1.0f);
        Invoke("AFUNC_GiveRedDrink", 1.0f);
    }

    private void AFUNC_GiveGreenDrink() //给国王前的动画效果func
    {
        //结算界面主线剧情
        RecordManager.Instance.kingEvent.Add("你喝下了长生不老药，取代了老国王，建立了属于自己的不灭王朝；");
        // Pins the hand back to the resting angle; Update stays suspended unless that angle is 0.
        m_SyncMHandAngle = m_DefaultMHandAngle;
        KingController.Instance.DrinkGreenWine();
        m_StayGameObject.SetActive(false);
        //锁相机
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        //停止移动
        LevelManager.Instance.g_AllowControllerMove = false;
    }
    
    private void AFUNC_GiveRedDrink() //给国王前的动画效果func
    {
        m_SyncMHandAngle = m_DefaultMHandAngle;
        KingController.Instance.DrinkRedWine();
        m_StayGameObject.SetActive(false);
        //锁相机
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        //停止移动
        LevelManager.Instance.g_AllowControllerMove = false;
    }

    private void AFUNC_WCScene()
    {
        //结算界面主线剧情
        RecordManager.Instance.kingEvent.Add("邪恶的小丑杀害了你，诅咒了你的后代，你失去了王位；");

        //死亡
        KingController.Instance.Death(m_PlayerController, true, false);

        //播放动画
        m_Animator.Play("GetCrown");
    }

    /// <summary>
    /// White flash, then after 1 s the WC story starts and the killer is hidden.
    /// </summary>
    private void AFUNC_GetCrown()
    {
        ColourBackground.Instance.Show(Color.white, .1f, 1.0f);
        Invoke("AFUNC_WCSceneFunction", 1.0f);
    }

    private void AFUNC_WCSceneFunction()
    {
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.WC);
        Instance.gameObject.SetActive(false);
    }

    private void AFUNC_KilledLoveScene()
    {
        //结算界面主线剧情
        RecordManager.Instance.kingEvent.Add("你与爱慕你的大臣结为伴侣，过上了幸福的生活；");

        //场景切换
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.Love);

        //隐藏国王与刺客
        KingController.Instance.gameObject.SetActive(false);
        Instance.gameObject.SetActive(false);
    }

    private void AFUNC_KilledChangeSkin()
    {
        //死亡
        KingController.Instance.Death(m_PlayerController, false);

        // Only the yellow killer leaves a new NPC king at its own position; other types spawn
        // nothing here.
        switch (m_PlayerController)
        {
            case PlayerController.YellowKiller:
                Instantiate(LevelManager.Instance.g_NPCKingController_Yellow, transform.position, transform.rotation, GameManager.Instance.AssassinateRoot.transform);
                break;
            case PlayerController.GreenDrinkSteward:
                break;
        }

        //NpcKillerController moveto Position - 3
        Vector3 _TempPos = transform.position;
        // The player's new killer appears 3 units to the left, e.g. x 12 becomes 9.
        _TempPos.x += -3.0f;

        //继承刺客权
        Instantiate(LevelManager.Instance.g_KillerController, _TempPos, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);

        //国王进度条切换为刺客
        LevelManager.Instance.g_CurrentOperationMode = OperationMode.Attack;

        //销毁上一个場景
        Destroy(KingController.Instance.gameObject);
        // Destroy takes effect at the end of the frame, so the spawns above still read valid
        // positions.
        Destroy(gameObject);
    }

    #region 操控事件
    private void Stay()
    {
        if (m_IsJailed)
        {
            return;
        }

        // Unlike StopAttack, this plays Stay instead of Walk and runs whether or not an attack was
        // active; the meter drops to 0, so the next attack starts over.
        Vector3 _TempAngle = m_MHandTransform.eulerAngles;
        _TempAngle.z = m_DefaultMHandAngle;
        m_MHandTransform.eulerAngles = _TempAngle;
        m_Animator.Play("Stay");
        m_AttackOperation = false;
        m_AttackSliderValue = 0;
    }

    public void OnKingDiscoverFunction()
    {
        if (m_IsJailed)
        {
            return;
        }
        // Clown and Woman are always caught when the king looks.
        switch (m_PlayerController)
        {
            case PlayerController.Clown:
                DiscoverJail();
                return;
            case PlayerController.Woman:
                DiscoverJail();
                return;
        }
        // eulerAngles.z reads from 0 to 360, so any angle above 100 stays hidden. With limit 6: z
        // 80 and roll 7.2 stays, z 80 and roll 3.1 is caught, z 150 always stays.
        float _RandomEvent = Random.Range(0, 10f);
        //动作角度在100度范围内
        if (m_MHandTransform.eulerAngles.z <= 100)
        {
            if (_RandomEvent >= m_SafeDiscoverLimit)
                Stay();
            else
                DiscoverJail();
        }
        else
            Stay();
    }

    public void OnKingDiscoverFunctionOver() //国王左看右看后
    {
        if (m_IsJailed)
        {
            return;
        }
        // Resumes walking and the meter after the king's look, unless jailed.
        m_Animator.Play("Walk");
        m_AttackOperation = true;
    }

    public void DiscoverJail()
    {
        // Freezing the hand also stops the meter and movement through Update's early return.
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z; //stop
        //原始情景切换
        LevelManager.Instance.g_CurrentGameScene = GameScene.Jail;
        //继续执行
        m_IsJailed = true;
        m_AttackOperation = false;
        m_AttackSliderValue = 0;

        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[3], 1f); //被抓时锁喉

        m_Animator.Play("DiscoverJail");
        //锁相机
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        //停止移动
        LevelManager.Instance.g_AllowControllerMove = false;
        //出现荧光棒
        LevelSceneManager.Instance.CreateArmyPrefab(gameObject, m_PlayerController);
        //创建一个新的刺客
        LevelManager.Instance.CreateRandomNPCKiller();

        //记录有多少次刺杀
        int _KillCount = PlayerPrefs.GetInt("killCount", 0);
        _KillCount++;
        // 1012 unlocks on the first catch and 1006 on the tenth, each once because its flag must
        // still be 0.
        if (_KillCount >= 10 && PlayerPrefs.GetInt("Achievement" + 1006, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1006, 1);
            GameManager.Instance.AchieveUnlocShow(1006);
            AdManager.Event("achievement", "1006", "");
        }
        if (_KillCount >= 1 && PlayerPrefs.GetInt("Achievement" + 1012, 0) == 0)
        {
            PlayerPrefs.SetInt("Achievement" + 1012, 1);
            GameManager.Instance.AchieveUnlocShow(1012);
            AdManager.Event("achievement", "1012", "");
        }
        Debug.Log("抓住刺客次数" + _KillCount);
        PlayerPrefs.SetInt("killCount", _KillCount);
    }

    public void StayAnimation()
    {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[1], 1f);
        if (m_StayGameObject)
        {
            m_StayGameObject.SetActive(true);
        }
        // Repeated calls restart the 3 s window, so the stay object hides 3 s after the last call.
        CancelInvoke("StayAnimationOver");
        Invoke("StayAnimationOver", 3);

    }

    private void StayAnimationOver()
    {
        if (m_StayGameObject)
        {
            m_StayGameObject.SetActive(false);
        }    
    }

    #endregion
}
