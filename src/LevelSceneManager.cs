/*
 * Scene-wide singleton for a level's surroundings. It spawns army groups to a target's left,
 * places background prefabs end to end to the right while keeping at most two alive, activates
 * story scenes, and starts the background music when sound is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>
///该类主要是关卡不同剧情场景的管理类
///用于无限生成背景图片
///</summary>
public class LevelSceneManager : MonoBehaviour {
    public static LevelSceneManager Instance;

    [SerializeField] private GameObject[] m_ScenePrefabs;
    [SerializeField] private float m_ScenePrefabInterval = 42f;

    [SerializeField] private float m_PrefabCreateDistance = 3;

    [SerializeField] private Transform m_ScenesObjectParent;
    [SerializeField] private GameObject[] m_CurrentScenePrefabs;

    public JailScene g_JailScene;
    [SerializeField] private GameObject[] m_StorySceneObjects;

    public AudioSource g_BackgroundMusic;

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        if (SoundControl.Instance.SoundOpen) {
            g_BackgroundMusic.Play();
        }
    }

    public void CreateArmyPrefab(GameObject _Target, PlayerController _TargetController) {
        GameObject go = Instantiate(LevelManager.Instance.g_ArmyGroupController,
            GameManager.Instance.AssassinateRoot.transform);
        // The group is placed m_PrefabCreateDistance to the target's left at y 0, then given both
        // the target object and its controller.
        go.transform.position = new Vector3(_Target.transform.position.x - m_PrefabCreateDistance, 0);
        ArmyGroupController temp_Controller = go.GetComponent<ArmyGroupController>();

        temp_Controller.g_Target = _Target;

        temp_Controller.g_TargetController = _TargetController;
    }

    /// <summary>
    ///     Create Next Scene Prefab;
    /// </summary>
    public void CreateNextScene(ScenePrefabType _Type) {
        Vector3 temp_LastPosition;

        // The newest piece is in slot 1 if it is filled, otherwise in slot 0, which must then be
        // set. For example, pieces at x 0 and 42 with interval 42 put the new piece at 84, destroy
        // the one at 0 and leave the slots at 42 and 84.
        if (m_CurrentScenePrefabs[1] != null) {
            temp_LastPosition = m_CurrentScenePrefabs[1].transform.localPosition;
        }
        else {
            temp_LastPosition = m_CurrentScenePrefabs[0].transform.localPosition;
        }


        // The enum value indexes m_ScenePrefabs, so the enum order must match the array.
        GameObject go = Instantiate(m_ScenePrefabs[(int) _Type], m_ScenesObjectParent);

        go.transform.localPosition = new Vector3(temp_LastPosition.x + m_ScenePrefabInterval, 0, 0);

        if (m_CurrentScenePrefabs[0] != null && m_CurrentScenePrefabs[1] != null) {
            Destroy(m_CurrentScenePrefabs[0].gameObject);

            m_CurrentScenePrefabs[0] = m_CurrentScenePrefabs[1];
            m_CurrentScenePrefabs[1] = go;
        }
        else {
            m_CurrentScenePrefabs[1] = go;
        }
    }

    public void StartStoryScene(StorySceneType _Type) {
        // OnGameOver runs first, which hides the level UI and disables LevelManager; the enum
        // value then indexes m_StorySceneObjects.
        LevelManager.Instance.OnGameOver();
        m_StorySceneObjects[(int) _Type].SetActive(true);
    }
}
