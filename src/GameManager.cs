/*
 * Singleton on the "Scripts" object. It loads the static talent and player data in Awake, swaps
 * between the assassination scene and the main panel, and sends play-time ratio analytics every 30
 * seconds. Talent data lives in a JSON file under persistentDataPath and is created with defaults
 * when missing or empty. Player data comes from PlayerPrefs "GameData", along with RecordManager's
 * best-record values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.IO;
using System.Text;

public class GameManager : MonoBehaviour
{
    public GameObject ani;
    public GameObject newScene;
    

    private static GameManager _instance;
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Scripts").GetComponent<GameManager>();
            }
            return _instance;
        }
    }

    public GameObject AssassinateRoot;
    /// <summary>
    /// The instantiated root is kept so StartPraGame can destroy it. showTitle shows the title
    /// group and passes the opposite flag to AssassUpCtrl.
    /// </summary>
    public void StartAssassinate(bool showTitle = false)
    {
        GameObject go = Instantiate(Instance.newScene);
        go.transform.SetAsFirstSibling();
        Instance.AssassinateRoot = go;
        go.GetComponentInChildren<PlayUIGroup>().gameObject.SetActive(showTitle);
        // The new scene's LevelManager becomes the shared instance only when none is set.
        if (LevelManager.Instance == null)
        {
            LevelManager.Instance = go.GetComponentInChildren<LevelManager>();
        }
        // 游戏 UI 的显示
        LevelManager.Instance.AssassUpCtrl(!showTitle);
        LevelManager.Instance.m_AttackSlider.gameObject.SetActive(true);
        LevelManager.Instance.skillBtn.transform.gameObject.SetActive(true);

        UIManager.ins.GetPanel<MainGamePanel>().OnExit();


    }

    public void StartPraGame()
    {
        Destroy(AssassinateRoot);
        UIManager.ins.GetPanel<MainGamePanel>().OnEnter();
    }

    float TotalTimer;
    float calTimer;
    public float GameTimer;
    public float YiGameTimer;
    private int thirtySecondTimes = 1;
    private void Update()
    {
        UpGamePercentTime();
    }

    private void UpGamePercentTime()
    {
        // TotalTimer is real time since startup, while calTimer adds scaled frame time.
        TotalTimer = Time.realtimeSinceStartup;
        calTimer += Time.deltaTime;
        // The wait grows after each event. The first is sent after 30 seconds, the next 60 seconds
        // after that reset, then 90, and so on. Sending stops after the 60th event.
        if (calTimer > 30 * thirtySecondTimes && thirtySecondTimes <= 60)
        {
            calTimer = 0;
            // Each value is a ratio to total real time with one decimal place; for example,
            // GameTimer 45 over TotalTimer 90 gives "0.5".
            AdManager.Event("time_cisha", (30 * thirtySecondTimes).ToString(), (GameTimer / TotalTimer).ToString("f1"));
            AdManager.Event("time_xiaomubiao", (30 * thirtySecondTimes).ToString(), (YiGameTimer / TotalTimer).ToString("f1"));
            thirtySecondTimes++;
        }

    }

    public static TalentSystemData talentData;

    public static PlayerData playerData;


    public void GameOver()
    {
        UIManager.ins.GetPanel<RecordTipPanel>().OnEnter();
    }

    /// <summary>
    /// Loading in Awake makes the static data available before other components' Start methods read
    /// it.
    /// </summary>
    public void Awake()
    {
        PlayerDateInit();
    }
    public void PlayerDateInit()
    {

        Debug.Log("数据Init");
        string str = string.Empty;
        // The path joins persistentDataPath and saveFileURL directly, so saveFileURL has to supply
        // its own separator.
        if (File.Exists(Application.persistentDataPath + MainGamePanel.saveFileURL)) {

            str = UnityTools.ReadFile(Application.persistentDataPath + MainGamePanel.saveFileURL);
            Debug.Log("数据路径"+Application.persistentDataPath);
        }
        Debug.Log(Application.persistentDataPath + MainGamePanel.saveFileURL);
        // A missing or empty file gets default talent data, written back at once.
        if (string.IsNullOrEmpty(str))
        {
            talentData = new TalentSystemData();
            UnityTools.SaveFile(JsonConvert.SerializeObject(talentData), Application.persistentDataPath + MainGamePanel.saveFileURL);

        }
        else
        {
            talentData = JsonConvert.DeserializeObject<TalentSystemData>(str);
        }

        str = PlayerPrefs.GetString("GameData", "");
        if (!string.IsNullOrEmpty(str))
        {
            playerData = JsonConvert.DeserializeObject<PlayerData>(str);
            // A save without ownLands is replaced by fresh PlayerData, but the record values below
            // are still loaded.
            if (playerData.ownLands == null)
            {
                playerData = new PlayerData();
            }
            //载入数据
            RecordManager.Instance.maxGoldCode = PlayerPrefs.GetInt("maxGoldCode", 1);
            RecordManager.Instance.maxlevelCode = PlayerPrefs.GetInt("maxlevelCode", 1);
            RecordManager.Instance.maxreputationCode = PlayerPrefs.GetInt("maxreputationCode", 1);
            RecordManager.Instance.maxofficialCode = PlayerPrefs.GetInt("maxofficialCode", 1);
            RecordManager.Instance.recordString = JsonConvert.DeserializeObject<Dictionary<int, string>>(PlayerPrefs.GetString("recordString", JsonConvert.SerializeObject(new Dictionary<int, string>())));

        }
        else
        {
            playerData = new PlayerData();
        }
        
    }
    public GameObject AchieveShowObj;

    public void AchievementShow(string str)
    {
        UIManager.ins.GetPanel<AchieveShow>().AchieveDoShow(str);
    }

    public GameObject AchieveUnlockObj;

    public void AchieveUnlocShow(int id)
    {
        // AchieveUnlockObj must carry an AchieveUnlocK component, or this call throws.
        AchieveUnlockObj.transform.GetComponent<AchieveUnlocK>().AchieveDoShow(id);

    }

    public GameObject gameoverPanel;
}
