/*
 * Shows a jail view when a killer is caught: it plays a door sound, stops king movement, moves
 * itself to the camera's x, enables the prefab for that killer type and pans the camera to it,
 * then pans back 3 s later. The pan is a coroutine that turns CameraMove off while it runs. On the
 * return pan it restores the lobby state and hands control back to whichever king exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 监狱场景
/// </summary>
public class JailScene : MonoBehaviour
{
    public static JailScene Instance;
    [SerializeField] GameObject[] m_ControllerJailPrefabs;
    [SerializeField] GameObject[] m_SkeletonObjects;
    Vector3 m_DefaultCameraPosition;

    private void OnEnable()
    {
        //重新随机开启骨头堆
        foreach (GameObject _SkeletonObject in m_SkeletonObjects)
            _SkeletonObject.SetActive(false);
        // The bound is re-rolled on every pass and a pile can be picked twice, so one to three
        // piles end up visible.
        for (int _index = 0; _index < Random.Range(1, 4); _index++)
        {
            m_SkeletonObjects[Random.Range(0, m_SkeletonObjects.Length)].SetActive(true);
        }
    }

    public void Show(PlayerController _Controller)
    {
        LevelManager.Play2DAudioClips(LevelAssetManager.Instance.g_AudioClips[4], 1f); //关门金属声音

        // Saved here so Hide can pan back to where the king was.
        m_DefaultCameraPosition = Camera.main.transform.position; //国王所在摄像头世界坐标

        //锁住国王移动
        LevelManager.Instance.g_AllowControllerMove = false;

        transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, 0);
        //开启控制器对应的预制体
        foreach(GameObject _ControllerPrefab in m_ControllerJailPrefabs)
        {
            if (_ControllerPrefab)
                _ControllerPrefab.SetActive(false);
        }
        // Indexed by the PlayerController value, so the array needs a non-null entry at that
        // position.
        m_ControllerJailPrefabs[(int)_Controller].SetActive(true);
        //activeself
        gameObject.SetActive(true);

        //开启协程
        StartCoroutine(MoveCamera(transform.position));

        Invoke("Hide", 3); //延迟三秒自动隐藏
    }

    public void Hide()
    {
        //开启协程
        StartCoroutine(MoveCamera(m_DefaultCameraPosition,true));
    }

    System.Collections.IEnumerator MoveCamera(Vector3 point, bool hideMode = false)
    {
        Transform camera = Camera.main.transform;
        CameraMove.Instance.enabled = false;
        // Each frame closes 10% of the remaining x/y gap; a 10-unit gap drops under 0.3 after 34
        // frames.
        while (Vector2.Distance(camera.position,point) > .3f)
        {
            camera.position = Vector2.Lerp(camera.position, point, .1f);
            yield return null;
        }
        CameraMove.Instance.enabled = true;

        if (hideMode)
        {
            //修改 情景设定
            LevelManager.Instance.g_CurrentGameScene = GameScene.Lobby;
            //修改操作开始
            LevelManager.Instance.g_AllowControllerMove = true; //允许国王移动
            LevelManager.Instance.m_AllowOperation = true;


            if (NPCKingController.Instance!=null)
            {
                NPCKingController.Instance.OnJailSceneHide();
                // A stored GuideState of 1 opens the start tip; otherwise the continue panel opens
                // if ads are available, and either panel pauses time.
                if (PlayerPrefs.GetInt("GuideState",0)==1)
                {
                    UIManager.ins.GetPanel<StartTipPanel>().OnEnter();
                    Time.timeScale = 0;
                }
                else if (AdManager.Instance.HasAds)
                {
                    UIManager.ins.GetPanel<GameContinuePanel>().Enter(false);
                    Time.timeScale = 0;
                }
            }
            else if (KingController.Instance!=null)
                KingController.Instance.OnJailSceneHide(); 
        }
    }
}
