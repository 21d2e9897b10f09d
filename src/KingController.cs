/*
 * The king in defense mode. On Start it takes the camera and enables operation, then walks right
 * while movement is allowed and ages its head sprite over time. Looking left pauses movement and
 * tells a nearby NPC killer. The wine methods run chains of timed Invoke steps that either restore
 * play or kill the king and switch to attack mode. Death picks an age band for the death scene,
 * destroys the king and pauses the game for the summary panel.
 */
using UnityEngine;

public class KingController : MonoBehaviour
{
    public static KingController Instance;
    public Animator m_Animator;
    [SerializeField] SpriteRenderer m_ControllerHeadSpriteRenderer;
    [SerializeField] Sprite[] m_ControllerHeadAgeSprites;
    /// <summary>
    /// Current position in the age sprites; it only moves forward and stops at the last sprite.
    /// </summary>
    [SerializeField] int m_ControllerAgeFrameIndex;
    [SerializeField] float m_ControllerAgeFrameLimit = 1.0f;
    bool m_AllowKingAgeChange = true;

    [SerializeField] DeathController m_DeathController;
    [SerializeField] GameObject m_DrinkHand;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        CameraMove.Instance.m_CameraTarget = gameObject;
        LevelManager.Instance.g_CurrentOperationMode = OperationMode.Defense;
        LevelManager.Instance.m_AllowOperation = true;
    }

    void Update()
    {
        if (LevelManager.Instance.g_AllowControllerMove)
        {
            transform.Translate(Vector2.right * LevelManager.Instance.g_ControllerMoveSpeed * Time.deltaTime);
        }
    }

    private void LateUpdate()
    {
        if (!m_AllowKingAgeChange)
        {
            return;
        }

        // With a limit of 4, the head advances every fourth frame until the final sprite stays.
        if (Time.frameCount % m_ControllerAgeFrameLimit == 0)
        {
            m_ControllerHeadSpriteRenderer.sprite = m_ControllerHeadAgeSprites[m_ControllerAgeFrameIndex];

            if (m_ControllerAgeFrameIndex + 1 < m_ControllerHeadAgeSprites.Length)
            {
                m_ControllerAgeFrameIndex++;
            }
        }
    }

    public void LeftLookDiscover()
    {
        // The look only counts when no NPC killer exists or the killer is closer than the distance
        // limit; a distant killer makes the look do nothing.
        if (NPCKillerController.Instance != null && Vector3.Distance(NPCKillerController.Instance.transform.position, transform.position) >= LevelManager.Instance.g_ControllerDistanceLimit)
        {
            return;
        }

        LevelManager.Instance.g_AllowControllerMove = false;
        m_Animator.Play("LeftLook");
        // Cancelling first restarts the timer, so a repeated look extends the pause.
        CancelInvoke("LeftLookDiscoverOver");
        Invoke("LeftLookDiscoverOver", LevelManager.Instance.g_AllowKingLeftLookTime);
        if (NPCKillerController.Instance != null)
        {
            NPCKillerController.Instance.OnKingDiscoverFunction();
        }
    }

    public void LeftLookDiscoverOver()
    {
        // While the jail scene runs, movement must stay stopped, so the end of the look does not
        // resume it.
        if (LevelManager.Instance.g_CurrentGameScene == GameScene.Jail)
        {
            return;
        }

        LevelManager.Instance.g_AllowControllerMove = true;
        // Clears the pointer flag along with resuming movement.
        LevelManager.Instance.m_PointerIsDown = false;
        m_Animator.Play("Walk");
        if (NPCKillerController.Instance != null)
        {
            NPCKillerController.Instance.OnKingDiscoverFunctionOver();
        }
    }

    public void DrinkRedWine()
    {
        m_Animator.Play("Drink");
        // The drink runs through string Invoke steps: 2.5 seconds of drinking, a flash, then the
        // result 1 second later.
        Invoke("DrinkRedWineOver", 2.5f);
    }

    void DrinkRedWineOver()
    {
        ColourBackground.Instance.Show(Color.yellow, 0.1f, 1f);
        Invoke("DrinkRedWineOver2", 1);
    }

    void DrinkRedWineOver2()
    {
        LevelManager.Instance.m_HealthSlider.gameObject.SetActive(false);
        m_DrinkHand.SetActive(false);

        m_Animator.Play("Walk");
        CameraMove.Instance.enabled = true;
        LevelManager.Instance.m_AllowOperation = true;
        LevelManager.Instance.g_AllowControllerMove = true;
        // Aging stops and the head returns to the first age sprite.
        m_AllowKingAgeChange = false;
        m_ControllerHeadSpriteRenderer.sprite = m_ControllerHeadAgeSprites[0];
        // Requires an NPC killer to exist. It is stopped now and destroyed after 5 seconds, and a
        // new one is created after the same 5 seconds.
        NPCKillerController.Instance.m_AllowControllerMove = false;
        Destroy(NPCKillerController.Instance.gameObject, 5);
        Invoke("DrinkRedWineOver3", 5);
    }

    void DrinkRedWineOver3()
    {
        LevelManager.Instance.CreateRandomNPCKiller();
    }


    public void DrinkGreenWine()
    {
        m_Animator.Play("Drink");
        Invoke("DrinkGreenWineOver", 2.5f);
    }

    void DrinkGreenWineOver()
    {
        ColourBackground.Instance.Show(Color.red, 0.1f, 1f);
        Invoke("DrinkGreenWineOver2", 1);
    }

    void DrinkGreenWineOver2()
    {
        // Death destroys this object only at the end of the frame, so the rest of this method
        // still runs, even though Death has already paused time and opened the summary.
        Death(PlayerController.GreenDrinkSteward , false);
        Instantiate(LevelManager.Instance.g_NPCKingController_GreenSteward, transform.position , transform.rotation, GameManager.Instance.AssassinateRoot.transform);
        LevelManager.Instance.g_CurrentOperationMode = OperationMode.Attack;
        Vector3 _temp = transform.position;
        // The new player assassin starts 3 units left of the king's position.
        _temp.x -= 3.0f;
        Instantiate(LevelManager.Instance.g_KillerController, _temp, Quaternion.identity, GameManager.Instance.AssassinateRoot.transform);
        CameraMove.Instance.enabled = true;
        LevelManager.Instance.m_AllowOperation = true;
        LevelManager.Instance.g_AllowControllerMove = true;
        Destroy(NPCKillerController.Instance.gameObject);
        Destroy(gameObject);
    }

    public void OnJailSceneHide()
    {
        // Resumes play only if the scene has already been switched away from Jail, because
        // LeftLookDiscoverOver returns early in Jail.
        LeftLookDiscoverOver();
        LevelManager.Instance.CreateRandomNPCKiller();
    }

    public void Death(PlayerController _Killer, bool _Clothes = false, bool _OpenSummary = true)
    {
        int index = 0;
        // Age bands come from the sprite count. With 12 sprites, indices 0 to 2 give band 0, 3
        // gives 1, 4 and 5 give 2, and 6 to 11 give 3; an index outside every band stays 0.
        if (m_ControllerAgeFrameIndex >= 0 && m_ControllerAgeFrameIndex < m_ControllerHeadAgeSprites.Length / 4)
        {
            index = 0;
        }
        else if (m_ControllerAgeFrameIndex >= m_ControllerHeadAgeSprites.Length / 4 && m_ControllerAgeFrameIndex < m_ControllerHeadAgeSprites.Length / 3)
        {
            index = 1;
        }
        else if (m_ControllerAgeFrameIndex >= m_ControllerHeadAgeSprites.Length / 3 && m_ControllerAgeFrameIndex < m_ControllerHeadAgeSprites.Length / 2)
        {
            index = 2;
        }
        else if (m_ControllerAgeFrameIndex >= m_ControllerHeadAgeSprites.Length / 2 && m_ControllerAgeFrameIndex < m_ControllerHeadAgeSprites.Length / 1)
        {
            index = 3;
        }
        Debug.LogWarning(index);
        // The band is passed on as the death scene's year variant.
        m_DeathController.Death(_Killer, _Clothes, index);
        Destroy(gameObject);
        // A story scene that follows the death opens the summary itself when it ends.
        if (!_OpenSummary)
        {
            return;
        }
        // Pausing stops movement, Invoke timers and scaled waits until timeScale is set back to 1.
        Time.timeScale = 0;
        UIManager.ins.GetPanel<RecordTipPanel>().OnEnter();
    }

    public void AFUNC_OldDeath()
    {
        // Opens the summary 2 scaled seconds later, without a death scene.
        Invoke("OldDeath", 2.0f);
    }

    public void OldDeath()
    {
        Time.timeScale = 0;
        UIManager.ins.GetPanel<RecordTipPanel>().OnEnter();
    }
}
