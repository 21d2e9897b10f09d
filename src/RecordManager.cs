/*
 * Tracks the best code reached in four record categories (gold, level, reputation and official
 * rank) and collects the text of every record row reached. Check derives codes from the player
 * data, raises each stored maximum and adds the matching row description. GetRate picks a rating
 * from the gold and reputation maxima. SaveData writes everything to PlayerPrefs, with
 * recordString stored as JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using DG.Tweening;

public class RecordManager : MonoBehaviour
{
    private static RecordManager _instance;
    public static RecordManager Instance
    {
        get
        {
            // Found lazily on the object named Scripts the first time it is needed; if that object
            // is missing, Find returns null and the access throws.
            if (_instance == null)
            {
                _instance = GameObject.Find("Scripts").GetComponent<RecordManager>();
            }
            return _instance;
        }
    }
    public Dictionary<int, string> recordString = new Dictionary<int, string>();
    [HideInInspector]
    public List<string> kingEvent = new List<string>();

    //保存每种玩法记录的代码 最大到哪一个成就  0-没有 1-开始  4/3/2/1-成功  5-额外一个成就
    public int maxGoldCode = 1;
    public int maxlevelCode = 1;
    public int maxreputationCode = 1; //  声望 = 好评率，无情程度
    public int maxofficialCode = 1;
    //初始化记录管理器
    public void Init()
    {
        maxGoldCode = 1;
        maxlevelCode = 1;
        maxreputationCode = 1;
        maxofficialCode = 1;
        recordString = new Dictionary<int, string>();
        kingEvent = new List<string>();
    }
    
    //结算时检查成就是否解锁
    public void Check()
    {
        //财富 总资产，包含任何可以计算为金钱的东西
        int code = 1;
        var playerData = GameManager.playerData;
        // Thresholds are strict: 9,000,000 gives code 3, while exactly 100,000 stays at code 1.
        if (playerData.totleMoney > 1000000000)
        {
            code = 5;
        }
        else if (playerData.totleMoney > 95000000)
        {
            code = 4;
        }
        else if (playerData.totleMoney > 8000000)
        {
            code = 3;
        }
        else if (playerData.totleMoney > 100000)
        {
            code = 2;
        }
        // Codes only ever rise, so a poorer later check keeps the earlier best.
        maxGoldCode = Mathf.Max(maxGoldCode, code);
        CheckReord(1, maxGoldCode);
        //等级
        // Level, reputation and rank map to code value + 1, so value 0 becomes code 1.
        int levelCode = playerData.level + 1;
        maxlevelCode = Mathf.Max(maxlevelCode, levelCode);
        CheckReord(2, maxlevelCode);
        //声望 声望 = 好评率，无情程度
        int reputationCode = playerData.reputation+1;
        maxreputationCode = Mathf.Max(reputationCode, maxreputationCode);
        CheckReord(3, maxreputationCode);
        //地位
        int officialCode = playerData.Official + 1;
        maxofficialCode = Mathf.Max(maxofficialCode, officialCode);
        CheckReord(4, maxofficialCode);
    }
    //检查单条成就是否解锁
    public void CheckReord(int id ,int code)
    {
        // Row ids combine category and code, e.g. category 2 with code 3 looks up 2003.
        var info= Table<recordData>.Find((id * 1000) + code);
        // Missing rows are skipped, and an id already recorded keeps its first text, so the age in
        // it is the age when that code was first reached.
        if (info != null && !recordString.ContainsKey((id * 1000) + code))
        {
            // The row text is a format string whose {0} receives the current age.
            recordString.Add((id * 1000) + code, string.Format(info.desc, GameManager.playerData.currentAge));
        }
    }
    //根据财富和声望成就获取评价
    public string GetRate()
    {
        foreach (var item in Table<rateData>.values)
        {
            // Returns the first row matching both maxima, or an empty string when no row does.
            if(item.money==maxGoldCode && item.reputation==maxreputationCode)
            {
                return item.desc;
            }
        }
        return string.Empty;
    }
    //保存玩家成就解锁数据
    public void SaveData()
    {
        PlayerPrefs.SetInt("maxGoldCode", maxGoldCode);
        PlayerPrefs.SetInt("maxlevelCode", maxlevelCode);
        PlayerPrefs.SetInt("maxreputationCode", maxreputationCode);
        PlayerPrefs.SetInt("maxofficialCode", maxofficialCode);
        PlayerPrefs.SetString("recordString", JsonConvert.SerializeObject(recordString));
    }
    //删除数据
    public static void DeleteData()
    {
        // Writes default values to PlayerPrefs only; the in-memory fields of a running instance
        // keep their values until Init.
        PlayerPrefs.SetInt("maxGoldCode", 1);
        PlayerPrefs.SetInt("maxlevelCode", 1);
        PlayerPrefs.SetInt("maxreputationCode", 1);
        PlayerPrefs.SetInt("maxofficialCode", 1);
        PlayerPrefs.SetString("recordString", JsonConvert.SerializeObject(new Dictionary<int, string>()));
    }
}
