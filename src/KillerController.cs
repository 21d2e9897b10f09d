/*
 * The player's assassin. While movement is allowed it walks right, faster when far from the NPC
 * king, and its head sprite follows the attack gauge level. When spotted unsafely it freezes its
 * hand, switches to the jail scene and calls in the army; when spotted safely it only plays a stay
 * animation. Shot and the timed calls after it kill the NPC king, spawn the level's king prefab in
 * the assassin's place, create a new NPC killer and remove this assassin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Playables;

public class KillerController : MonoBehaviour
{
    public static KillerController Instance;
    [SerializeField]PlayerController m_PlayerController;
    /// <summary>
    /// The hand angle recorded at Start, which Shot restores.
    /// </summary>
    [HideInInspector]public float m_DefaultMHandAngle;
    public Transform m_MHandTransform;
    [SerializeField]Animator m_Animator;
    [SerializeField]SpriteRenderer m_HeadSpriteRenderer;
    [SerializeField] Sprite[] m_HeadLevelSprites;
    /// <summary>
    /// Zero means free; any other value is the hand angle pinned every frame after the assassin is
    /// caught.
    /// </summary>
    private float m_SyncMHandAngle;
    public bool m_IsSafeStayOperation;
    [SerializeField] GameObject m_StayGameObject;

    public SpriteRenderer handSprite;
    public List<Sprite> hands;
    public List<Sprite> heads;
    public SpriteRenderer JailHead;

    private void Awake()
    {
        Instance = this;
        
    }

    private void Start()
    {
        m_DefaultMHandAngle = m_MHandTransform.eulerAngles.z;
        // The saved ending type picks the hand sprite, so it must be a valid index into hands.
        ChangeHand(PlayerPrefs.GetInt("EndingType", 0));
    }
    public void ChangeHand(int index)
    {
        handSprite.sprite =  hands[index];
    }
    public void ChangeHead(int index)
    {
        JailHead.sprite = heads[0];
    }
    
    void Update()
    {
        if (LevelManager.Instance == null)
        {
            return;
        }

        // Skips all work while the game is paused, such as when a summary sets timeScale to 0.
        if (Time.timeScale < 0.1f)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Int bounds exclude 5, so one of the first five hand sprites is chosen.
            ChangeHand(Random.Range(0, 5));
        }
        // Once pinned, the hand angle is reapplied and the head gauge and movement are skipped.
        if (m_SyncMHandAngle != 0)
        {
            Vector3 handAngles = m_MHandTransform.eulerAngles;
            handAngles.z = m_SyncMHandAngle;
            m_MHandTransform.eulerAngles = handAngles;

            return;
        }

        float attackSliderValue = LevelManager.Instance.m_AttackSlider.value;

        // Gauge values from 0 to under 35 use head 0, 35 to under 70 use head 1, and 70 to 100 use
        // head 2; values outside 0 to 100 leave the sprite unchanged.
        if (attackSliderValue >= 0 && attackSliderValue < 35)
        {
            m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[0];
        }
        else if (attackSliderValue >= 35 && attackSliderValue < 70)
        {
            m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[1];
        }
        else if (attackSliderValue >= 70 && attackSliderValue <= 100)
        {
            m_HeadSpriteRenderer.sprite = m_HeadLevelSprites[2];
        }

        if (LevelManager.Instance.g_AllowControllerMove)
        {
            // At or beyond the distance limit from the NPC king it uses the fast speed; closer
            // than that it uses the normal speed.
            if (Vector3.Distance(transform.position, NPCKingController.Instance.transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit)
            {
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeedFast * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
            }
        }
    }

    public void OnNonSafeKingDiscoverFunction()
    {
        // Captures the current hand angle so Update keeps it pinned; an angle of exactly 0 would
        // not pin.
        m_SyncMHandAngle = m_MHandTransform.eulerAngles.z;
        LevelManager.Instance.g_CurrentGameScene = GameScene.Jail;
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[3]);
        m_Animator.Play("DiscoverJail");
        CameraMove.Instance.enabled = false;
        LevelManager.Instance.m_AllowOperation = false;
        LevelSceneManager.Instance.CreateArmyPrefab(gameObject, m_PlayerController);
        LevelManager.Instance.m_AttackSlider.value = 0;
    }

    public void OnSafeKingDiscoverFunction()
    {
        m_IsSafeStayOperation = true;
        m_Animator.Play("Stay");
    }

    public void OnSafeKingDiscoverFunctionOver()
    {
        m_IsSafeStayOperation = false;
        m_Animator.Play("Walk");
    }

    public void StayAnimation()
    {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[1]);
        if (m_StayGameObject)
        {
            m_StayGameObject.SetActive(true);
        }
        // Cancelling first restarts the 3 second timer, so repeated calls keep the stay object up
        // until 3 seconds after the last call.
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
    //执行击杀动画
    public void Shot()
    {
        NPCKingController.Instance.g_IsFinishKilled = true;
        // Resets the hand to the stored default angle before the kill animation plays.
        m_MHandTransform.eulerAngles = new Vector3(0, 0, Instance.m_DefaultMHandAngle);
        m_Animator.Play("Kill");
    }

    public void AFUNC_KillColourBackground()
    {
        ColourBackground.Instance.Show(Color.red, 0.1f, 1);
        // String-based Invoke: renaming the target method breaks this call without a compile
        // error.
        Invoke("AFUNC_KilledChangeSkin", 1);
    }
    private void AFUNC_KilledChangeSkin()
    {
        // The NPC king is killed by this controller type first; only then is the king prefab
        // spawned at the assassin's position.
        NPCKingController.Instance.Death(m_PlayerController);
        Instantiate(LevelManager.Instance.g_KingController, transform.position, transform.rotation, GameManager.Instance.AssassinateRoot.transform);
        LevelManager.Instance.CreateRandomNPCKiller();
        Destroy(gameObject);
    }
}
