/*
 * Runs one level's play loop as a scene-wide singleton. Each frame it advances the game timer and
 * then, by mode, either charges the attack slider while the pointer is held near the NPC king or
 * drains the health slider while the pointer is released. The UI's pointer-down and pointer-up
 * events set m_PointerIsDown, which Update and the discover handler read to pick the killer's
 * reaction. Assigning the mode or discover properties runs their change handlers at once, which
 * reset the sliders or notify the killer. A full attack slider or an empty health slider ends play
 * by clearing m_AllowOperation, and OnGameOver or the story-scene path then disables the
 * component. It also spawns killers in a fixed cycle, drives the rewarded-ad icons and plays
 * one-shot 2D sounds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, and other scripts reach the level through it, so the LevelManager that wakes
    /// last is the one they use.
    /// </summary>
    public static LevelManager Instance;

    public GameObject guideGo;
    public Text guideTxt;

    [HideInInspector] public bool g_CameraSceneMove = true;

    [HideInInspector] public bool m_AllowOperation = true;

    public float g_ControllerMoveSpeed = 2;
    public float g_ControllerMoveSpeedFast = 3;

    /// <summary>
    /// Attack charging runs only while the killer is closer than this to the NPC king; at or beyond
    /// it, Update returns before the game-over check.
    /// </summary>
    public float g_ControllerDistanceLimit = 2;

    public float g_AllowKingLeftLookTime = 2.5f;

    [HideInInspector] public bool g_AllowControllerMove = true;

    public float m_AttackSliderMoveSpeed = 1.3f;
    /// <summary>
    /// Health lost per second in Defense, multiplied by 1.5 in Update. With the value 1, a full 100
    /// drains in about 67 seconds of scaled time.
    /// </summary>
    private float m_HealthSliderMoveSpeed = 1;
    public float m_KillerAttackHandMoveSpeed = 1;

    private OperationMode m_CurrentOperationMode;

    /// <summary>
    /// Every assignment runs OnCurrentOperationModeChange, even with the same mode, so both sliders
    /// are reset each time.
    /// </summary>
    public OperationMode g_CurrentOperationMode {
        set {
            m_CurrentOperationMode = value;
            OnCurrentOperationModeChange(m_CurrentOperationMode);
        }
        get { return m_CurrentOperationMode; }
    }

    private bool m_CurrentIsDiscover;

    /// <summary>
    /// Every assignment calls OnKingDiscoverStatusChange, which decides how KillerController
    /// reacts.
    /// </summary>
    public bool g_CurrentIsDiscover {
        set {
            m_CurrentIsDiscover = value;
            OnKingDiscoverStatusChange(m_CurrentIsDiscover);
        }
        get { return m_CurrentIsDiscover; }
    }

    /// <summary>
    /// Set and cleared by the event-trigger handlers, and read by Update and the discover handler.
    /// </summary>
    [HideInInspector] public bool m_PointerIsDown;

    [HideInInspector] public GameScene g_CurrentGameScene;
    public Transform g_LobbySceneTransform;

    [SerializeField] private RestartUIGroup m_RestartUIGroup;

    [SerializeField] private Color m_SliderStatusChangeColour;

    public Slider m_AttackSlider;
    public Slider m_HealthSlider;

    /// <summary>
    /// Position in the NPC killer spawn cycle; CreateRandomNPCKiller keeps it within 0–4, or within
    /// 0–1 while health is below 5.
    /// </summary>
    private int m_CreateNPCKillerIndex;

    [Header("Prefab List")] public GameObject g_KingController;
    public GameObject g_KillerController;

    public GameObject g_NPCKingController_Yellow;
    public GameObject g_NPCKingController_GreenSteward;

    public GameObject g_NPCKillerController_Yellow;
    public GameObject g_NPCKillerController_GreenSteward;
    public GameObject g_NPCKillerController_RedSteward;
    public GameObject g_NPCKillerController_Clown;
    public GameObject g_NPCKillerController_Woman;
    public GameObject g_NPCKillerController_Business;

    public GameObject g_ArmyGroupController;


    /// <summary>
    /// Set when health runs out in Update; after that, the pointer handlers skip their mode
    /// actions.
    /// </summary>
    public bool IsGameOver;
    /// <summary>
    /// Starts true only when the saved GuideState is 0. Update clears it once the guided charge
    /// reaches 40, and while it is true the pointer handlers move and rewrite the guide text.
    /// </summary>
    public bool guide;

    public Button skillBtn;

    public GameObject taskBtn;
    public GameObject achieveGuid;

    private void Awake() {
        Instance = this;
        guide = PlayerPrefs.GetInt("GuideState", 0) == 0;
        skillBtn.onClick.AddListener(SkillShow);
        // Each guide image's button hides that same image, so one tap dismisses one tutorial
        // picture.
        guideGo.transform.Find("guidImage1").GetComponent<Button>().onClick.AddListener(() => GuidImage(1));
        guideGo.transform.Find("guidImage2").GetComponent<Button>().onClick.AddListener(() => GuidImage(2));
        UIManager.ins.GetPanel<MainGamePanel>().SkillRedPointSet();
    }

    void SkillShow() {
        UIManager.ins.GetPanel<TalentSystemPanel>().SetInfomation();
    }

    void GuidImage(int num) {
        guideGo.transform.Find("guidImage" + num).gameObject.SetActive(false);
    }

    /// <summary>
    /// Spawns the player's killer under the current assassination root, five units to the king's
    /// left on x.
    /// </summary>
    public void InitSpawnSkiller() {
        GameObject killerGo = Instantiate(g_KillerController, GameManager.Instance.AssassinateRoot.transform);
        var pos = KingController.Instance.transform.position;
        pos.x -= 5;
        killerGo.transform.position = pos;
    }

    public GameObject assassnUpObj;
    public GameObject MedicineBottleObj;

    /**
     * 开启/关闭遗憾刺客广告  objType=0:刺客 objType=1:特效物品
     */
    public void AssassUpCtrl(bool isStart, int objType = 0) {
        // Showing one ad object kills the other's tween and hides it, so at most one is on screen,
        // and aDObjNum records which one the delay timer should bring back. With isStart true, an
        // objType other than 0 or 1 changes nothing.
        if (isStart) {
            if (objType == 0) {
                assassnUpObj.transform.localPosition = new Vector2(-327, 622);
                assassnUpObj.transform.gameObject.SetActive(true);
                // Slides from local x -327 to 468 over 3 seconds; SetLoops(1) plays the tween
                // once, so it does not come back.
                assassnUpObj.transform.DOLocalMoveX(468, 3).SetLoops(1, LoopType.Yoyo);
                //关闭关闭物品特效
                MedicineBottleObj.transform.DOKill();
                MedicineBottleObj.SetActive(false);
                aDObjNum = 0; //操作对象是刺客
            } else if (objType == 1) {
                MedicineBottleObj.transform.localPosition = new Vector2(-327, 622);
                MedicineBottleObj.transform.gameObject.SetActive(true);
                MedicineBottleObj.transform.DOLocalMoveX(468, 3).SetLoops(1, LoopType.Yoyo);
                //关闭关闭刺客广告
                assassnUpObj.transform.DOKill();
                assassnUpObj.SetActive(false);
                aDObjNum = 1; //操作对象是特效
            }
        }
        else {
            // Kills both tweens before hiding them. Setting aDObjNum to -1 makes a later timer
            // call match neither branch, so nothing reappears.
            assassnUpObj.transform.DOKill();
            assassnUpObj.SetActive(false);
            MedicineBottleObj.transform.DOKill();
            MedicineBottleObj.SetActive(false);
            aDObjNum = -1; //无操作对象
        }
    }

    public void AssassUpInput() {
        // The icon is hidden and the re-show timer started right away, without waiting for the ad
        // result. The reward callback only restores normal time scale and logs the revive event.
        AdManager.Instance.ShowRewardAD(() => {
            Time.timeScale = 1;
            AdManager.Event("ad_revive", "");
        });
        assassnUpObj.SetActive(false);
        GameObjTimeDelay();
    }

    /**
     * 特效物品广告：观看后回满血量
     */
    public void MedicineBottleInput() {
        // Same flow as AssassUpInput, except that the reward callback also refills the health
        // slider to 100.
        AdManager.Instance.ShowRewardAD(() => {
            Time.timeScale = 1;
            m_HealthSlider.value = 100;
            AdManager.Event("ad_revive", "");
        });
        MedicineBottleObj.SetActive(false);
        GameObjTimeDelay();
    }

    /**
     * 广告产生延时
     */
    public void GameObjTimeDelay() {
        // After 30 in TimerManager's units, this calls AssassUpCtrl with whatever aDObjNum holds
        // at that moment. After the bottle was shown it is 1, so the bottle returns; after
        // OnDestroy it is -1, so nothing shows.
        TimerManager.AddDelayTimer("LevelManagerPanelDelayObj", 30, args => AssassUpCtrl(true, aDObjNum));
    }

    /**
     * 操作对象是刺客或特效
     */
    [HideInInspector]
    public int aDObjNum;


    // Update is called once per frame
    void Update() {
        // GameTimer grows with scaled time, so holding C also speeds it up tenfold.
        GameManager.Instance.GameTimer += Time.deltaTime;
        // Holding C runs the game at ten times speed, and releasing it sets the scale back to 1.
        if (Input.GetKey(KeyCode.C)) {
            Time.timeScale = 10;
        }

        if (Input.GetKeyUp(KeyCode.C)) {
            Time.timeScale = 1;
        }

        // Everything below, including the game-over check, stops while operation is disabled. That
        // is why the game-over block runs only once.
        if (!m_AllowOperation) return;

        switch (g_CurrentOperationMode) {
            case OperationMode.Attack:
                // With the default speed of 1.3, a continuous hold fills the slider from 0 to 100
                // in about 77 seconds of scaled time. Releasing early resets it in
                // OnEventTriggerPointerUp.
                if (m_PointerIsDown) {
                    if (Vector3.Distance(KillerController.Instance.transform.position,
                            NPCKingController.Instance.transform.position) >= g_ControllerDistanceLimit) {
                        return;
                    }

                    if (m_AttackSlider.value < 100) {
                        // At GuideState 1, the tutorial step ends once the charge reaches 40: the
                        // NPC king gets OnInGuide and the guide UI is hidden. This repeats every
                        // frame while the condition holds.
                        if (PlayerPrefs.GetInt("GuideState", 0) == 1 && m_AttackSlider.value >= 40 &&
                            NPCKingController.Instance != null) {
                            NPCKingController.Instance.OnInGuide();
                            guide = false;
                            guideGo.SetActive(false);
                        }

                        // While m_IsSafeStayOperation is set, the charge freezes without
                        // resetting, and the return also skips this frame's game-over check.
                        if (KillerController.Instance.m_IsSafeStayOperation) {
                            return;
                        }

                        m_AttackSlider.value += m_AttackSliderMoveSpeed * Time.deltaTime;
                        KillerController.Instance.m_MHandTransform.Rotate(Vector3.forward * m_KillerAttackHandMoveSpeed * Time.deltaTime);
                    }
                    else {
                        // Reached on any frame where the held charge is 100 or more.
                        // OnAttackSliderValueMax clears m_AllowOperation, so it runs once.
                        OnAttackSliderValueMax();
                    }
                }

                break;
            case OperationMode.Defense:
                // Health drains only while the pointer is up; holding it pauses the drain through
                // the early return.
                if (m_HealthSlider.value > 0) {
                    if (m_PointerIsDown) {
                        return;
                    }

                    m_HealthSlider.value -= m_HealthSliderMoveSpeed * Time.deltaTime * 1.5f;
                }

                break;
        }

        // The activeSelf test limits this to modes where the health slider is shown, normally
        // Defense. It freezes the camera, input and movement, records the event and plays the
        // king's Death animation.
        if (m_HealthSlider.gameObject.activeSelf && m_HealthSlider.value <= 0 && KingController.Instance != null) {
            IsGameOver = true;
            CameraMove.Instance.enabled = false;
            Instance.m_AllowOperation = false;
            Instance.g_AllowControllerMove = false;
            RecordManager.Instance.kingEvent.Add("没有人能接近你，但你最终倒在了年龄上；");
            KingController.Instance.m_Animator.Play("Death");
        }
    }


    /// <summary>
    /// Resets both sliders whatever the mode, then shows only the new mode's slider. For any other
    /// mode, visibility stays as it was.
    /// </summary>
    private void OnCurrentOperationModeChange(OperationMode _CurrentOperationMode) {
        m_AttackSlider.value = 0;
        m_HealthSlider.value = 100;

        switch (_CurrentOperationMode) {
            case OperationMode.Attack:
                m_AttackSlider.gameObject.SetActive(true);
                m_HealthSlider.gameObject.SetActive(false);

                m_AttackSlider.value = 0;

                break;
            case OperationMode.Defense:
                m_AttackSlider.gameObject.SetActive(false);
                m_HealthSlider.gameObject.SetActive(true);

                m_HealthSlider.value = 100;

                break;
        }
    }

    private void OnKingDiscoverStatusChange(bool _IsDiscover) {
        // A discovery matters only in Attack, where the killer handler that runs depends on
        // whether the pointer is held at that moment. Ending a discovery calls the over handler in
        // every mode.
        if (_IsDiscover) {
            switch (g_CurrentOperationMode) {
                case OperationMode.Attack:
                    if (m_PointerIsDown) {
                        KillerController.Instance.OnNonSafeKingDiscoverFunction();
                    }
                    else {
                        KillerController.Instance.OnSafeKingDiscoverFunction();
                    }

                    break;
            }
        }
        else {
            KillerController.Instance.OnSafeKingDiscoverFunctionOver();
        }
    }

    public void OnEventTriggerPointerDown(BaseEventData _Data) {
        if (guide) {
            guideTxt.transform.localPosition = new Vector3(0, 1060, 0);
            guideTxt.text = "进度条满可敲晕国王";
        }

        // The flag is set before the game-over checks, so it still turns true after game over;
        // only the mode actions are skipped.
        m_PointerIsDown = true;

        switch (g_CurrentOperationMode) {
            case OperationMode.Attack:
                if (Instance.IsGameOver) return;
                if (KillerController.Instance.m_IsSafeStayOperation) {
                    return;
                }

                // Plays the third clip of the level's list as a one-shot 2D sound.
                Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[2]);

                break;
            case OperationMode.Defense:
                if (Instance.IsGameOver) return;

                // In Defense, a held pointer makes the king look left while Update pauses the
                // health drain.
                KingController.Instance.LeftLookDiscover();

                break;
        }
    }

    public void OnEventTriggerPointerUp(BaseEventData _Data) {
        if (guide) {
            guideTxt.transform.localPosition = new Vector3(0, 182, 0);
            guideTxt.text = "长按屏幕举起武器";
        }

        m_PointerIsDown = false;
        switch (g_CurrentOperationMode) {
            case OperationMode.Attack:
                if (Instance.IsGameOver) return;
                // Letting go before the charge is full discards it: the slider returns to 0 and
                // the hand to its default angle. While m_IsSafeStayOperation is set, the partial
                // charge is kept. At 100 or more nothing resets, because OnAttackSliderValueMax
                // has taken over.
                if (m_AttackSlider.value < 100) {
                    if (KillerController.Instance.m_IsSafeStayOperation) {
                        return;
                    }

                    m_AttackSlider.value = 0;
                    KillerController.Instance.m_MHandTransform.eulerAngles =
                        new Vector3(0, 0, KillerController.Instance.m_DefaultMHandAngle);
                }

                break;
            case OperationMode.Defense:
                if (Instance.IsGameOver) return;

                KingController.Instance.LeftLookDiscoverOver();

                break;
        }
    }

    private void OnAttackSliderValueMax() {
        // Clearing m_AllowOperation first stops Update from calling this again on the next frame.
        m_AllowOperation = false;
        KillerController.Instance.Shot();
        StartCoroutine(OnAttackSliderValueMaxFunction());
        guideGo.SetActive(false);
    }

    public void OnKingEnterKingStoryLobbyDoor() {
        // Skipped once health is empty, so a dead king does not enter the story scene.
        if (m_HealthSlider.gameObject.activeSelf && m_HealthSlider.value <= 0) {
            return;
        }

        ColourBackground.Instance.Show(Color.black, 0.1f, 1);

        // Invoke finds the method by name, so renaming INVOKE_KingStoryScene breaks this without a
        // compile error.
        Invoke("INVOKE_KingStoryScene", 1f);
    }

    private void INVOKE_KingStoryScene() {
        // StartStoryScene calls OnGameOver first, which disables this component before the story
        // object is activated.
        LevelSceneManager.Instance.StartStoryScene(StorySceneType.King);
        KingController.Instance.gameObject.SetActive(false);
        NPCKillerController.Instance.gameObject.SetActive(false);
        Debug.LogError("INVOKE_KingStoryScene");
    }

    public void OnGameOver() {
        guideGo.SetActive(false);
        m_RestartUIGroup.gameObject.SetActive(true);

        m_AttackSlider.gameObject.SetActive(false);
        m_HealthSlider.gameObject.SetActive(false);

        // Disabling the component stops Update, so the timer, the speed key and the slider logic
        // all halt.
        this.enabled = false;
    }

    IEnumerator OnAttackSliderValueMaxFunction() {
        StartCoroutine(TempChangeSliderStatusColour(m_AttackSlider));

        // Waits three seconds of scaled time after the shot, then resets the charge and opens the
        // continue panel. m_AllowOperation stays false here.
        yield return new WaitForSeconds(3f);

        m_AttackSlider.value = 0;

        UIManager.ins.GetPanel<GameContinuePanel>().Enter(true);
    }

    private IEnumerator TempChangeSliderStatusColour(Slider _Slider) {
        for (int i = 0; i < 3; i++) {
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void CreateRandomNPCKiller() {
        // Only one NPC killer exists at a time. At health 5 or more the spawn cycles five types,
        // and below 5 it cycles two. An index of 2 or more on entering the short cycle starts it
        // from 0.
        if (NPCKillerController.Instance != null) {
            return;
        }

        GameObject go = null;
        if (m_HealthSlider.value >= 5) {
            switch (m_CreateNPCKillerIndex) {
                case 0:
                    go = Instantiate(g_NPCKillerController_Yellow, GameManager.Instance.AssassinateRoot.transform);
                    break;
                case 1:
                    go = Instantiate(g_NPCKillerController_Clown, GameManager.Instance.AssassinateRoot.transform);
                    break;
                case 2:
                    go = Instantiate(g_NPCKillerController_GreenSteward, GameManager.Instance.AssassinateRoot.transform);
                    break;
                case 3:
                    // Index 3 gives Yellow instead of RedSteward when the health slider is hidden,
                    // as it is in Attack mode.
                    if (!m_HealthSlider.gameObject.activeSelf) {
                        go = Instantiate(g_NPCKillerController_Yellow, GameManager.Instance.AssassinateRoot.transform);
                    }
                    else {
                        go = Instantiate(g_NPCKillerController_RedSteward, GameManager.Instance.AssassinateRoot.transform);
                    }

                    break;
                case 4:
                    // Index 4 gives Woman until the saved key BusinessAchieve1011 is nonzero, and
                    // Business after that.
                    if (PlayerPrefs.GetInt("BusinessAchieve" + 1011, 0) == 0) {
                        go = Instantiate(g_NPCKillerController_Woman, GameManager.Instance.AssassinateRoot.transform);
                    }
                    else {
                        go = Instantiate(g_NPCKillerController_Business, GameManager.Instance.AssassinateRoot.transform);
                    }

                    break;
            }

            // Starting at index 0 with full health, the spawns run Yellow, Clown, GreenSteward,
            // the index-3 pick and the index-4 pick, then back to Yellow.
            m_CreateNPCKillerIndex++;

            if (m_CreateNPCKillerIndex >= 5) {
                m_CreateNPCKillerIndex = 0;
            }
        }
        else {
            // For example, an index of 3 when health drops below 5 resets to 0, which spawns
            // Yellow and leaves the index at 1, so the next low-health call spawns GreenSteward.
            if (m_CreateNPCKillerIndex >= 2) {
                m_CreateNPCKillerIndex = 0;
            }

            switch (m_CreateNPCKillerIndex) {
                case 0:
                    go = Instantiate(g_NPCKillerController_Yellow, GameManager.Instance.AssassinateRoot.transform);
                    break;
                case 1:
                    go = Instantiate(g_NPCKillerController_GreenSteward, GameManager.Instance.AssassinateRoot.transform);
                    break;
            }

            m_CreateNPCKillerIndex++;

            if (m_CreateNPCKillerIndex >= 2) {
                m_CreateNPCKillerIndex = 0;
            }
        }

        // Places the new killer five units to the king's left on x, matching InitSpawnSkiller. The
        // null check leaves position alone if nothing was created.
        Vector3 pos = KingController.Instance.transform.position;
        pos.x -= 5;
        if (go) go.transform.position = pos;
    }

    /// <summary>
    /// 播放二维音频
    /// </summary>
    /// <param name="Clip"></param>
    public static AudioSource Play2DAudioClips(AudioClip Clip, float volume = 1) {
        // A null clip creates nothing and returns null, so callers must handle a null result.
        if (Clip == null) return null;
        GameObject temp_GameObject = new GameObject(Clip.name) {transform = {position = Vector3.zero}};
        AudioSource temp_Source = temp_GameObject.AddComponent<AudioSource>();

        temp_Source.clip = Clip;
        temp_Source.volume = volume;
        // spatialBlend 0 makes the sound fully 2D, so its origin position does not affect it.
        temp_Source.spatialBlend = 0;
        // With sound off, the source is still created and later destroyed, so callers get a silent
        // source.
        if (SoundControl.Instance.SoundOpen) {
            temp_Source.Play();
        }

        // The object is destroyed after the clip's length, so the returned source must not be used
        // past that.
        Destroy(temp_GameObject, Clip.length);
        return temp_Source;
    }

    private void OnDestroy() {
        // Hides both ad objects and sets aDObjNum to -1, so a pending delay-timer callback shows
        // nothing.
        AssassUpCtrl(false);
    }
}
