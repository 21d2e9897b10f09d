using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The assassination level: launch, the killer's and the king's turns, the
/// jail, the scenes and stories, the revive offers and the life summary, and the rules they rest on.
/// </summary>
public class LevelTests : GameTest
{
    const string Down = "call LevelManager.OnEventTriggerPointerDown";
    const string Up = "call LevelManager.OnEventTriggerPointerUp";

    static float Bar(string name) => Find(name).GetComponent<Slider>().value;

    static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    /// <summary>
    /// Runs whole seconds until done holds (at most `seconds`); returns what was logged meanwhile.
    /// </summary>
    static string Until(Func<bool> done, int seconds, string what)
    {
        StringBuilder log = new StringBuilder();
        for (int i = 0; i < seconds && !done(); i++)
        {
            log.AppendLine(Do("wait 1"));
        }
        Assert.True(done(), "never: " + what);
        return log.ToString();
    }

    static bool SummaryShows(string text) =>
        Shown("RecordTipPanel(Clone)") && TextOf("RecordTipPanel(Clone)/descTip").Contains(text);

    /// <summary>
    /// The first level played through: Play, hold until the full bar kills the NPC king and the
    /// killer takes the crown (the pointer stays down, so age does not drain yet).
    /// </summary>
    void BecomeKing(params string[] prefs)
    {
        Launch(new[] { "FirstStart=1" }.Concat(prefs).ToArray());
        Do("click PlayBtn");
        Do(Down);
        Until(() => Shown("KingController(Clone)"), 90, "the killer becomes king");
    }

    /// <summary>
    /// Sends the current NPC killer away and lets LevelManager bring the next one of its cycle;
    /// returns its kind ("-" when none came).
    /// </summary>
    static string NextKiller()
    {
        if (NPCKillerController.Instance != null)
        {
            UnityEngine.Object.Destroy(NPCKillerController.Instance.gameObject);
            Do("wait 0.1");
        }
        Do("call LevelManager.CreateRandomNPCKiller");
        NPCKillerController killer = NPCKillerController.Instance;
        return killer == null ? "-" : killer.name.Replace("NPCKillerController_", "").Replace("(Clone)", "");
    }

    // ---- 1 Launch ----

    /// <summary>The consent screen waits for its toggle, the title shows, the saves are loaded; consent is asked once.</summary>
    [Fact]
    public void Launch_AsksConsentOnceShowsTitleAndLoadsSaves()
    {
        Launch();
        Do("click StartBtn");
        Assert.True(Shown("FirstStart"));
        Assert.Equal(0, Pref("FirstStart"));
        Do("toggle hasRead on");
        Do("click StartBtn");
        Assert.False(Shown("FirstStart"));
        Assert.Equal(1, Pref("FirstStart"));
        Assert.True(Shown("PlayUIGroup/PlayBtn") && Shown("TaskBtn") && Shown("SettingBtn"));

        PlayerPrefs.SetString("GameData", "{\"ownLands\":{},\"currentAge\":33,\"cashMoney\":5000}");
        PlayerPrefs.SetInt("maxGoldCode", 3);
        File.WriteAllText(Application.persistentDataPath + MainGamePanel.saveFileURL, "{\"talentPoint\":7}");
        Launch();
        Assert.False(Shown("FirstStart"));
        Assert.True(Shown("PlayBtn"));
        Assert.Equal(33, GameManager.playerData.currentAge);
        Assert.Equal(5000m, GameManager.playerData.cashMoney);
        Assert.Equal(7, GameManager.talentData.talentPoint);
        Assert.Equal(3, RecordManager.Instance.maxGoldCode);
    }

    // ---- 2 The first level as the killer ----

    /// <summary>Holding near the king fills the bar, letting go empties it, a full bar kills him and the killer is crowned.</summary>
    [Fact]
    public void FirstLevel_FullAttackBarKillsTheKingAndCrownsTheKiller()
    {
        Launch("FirstStart=1");
        Do("click PlayBtn");
        Assert.False(Shown("PlayUIGroup"));
        Assert.Equal("长按屏幕举起武器", TextOf("Guide/GuideText"));

        Do(Down);
        Do("wait 5");
        Assert.InRange(Bar("AttackSlider"), 5f, 9f);
        Assert.Equal("进度条满可敲晕国王", TextOf("GuideText"));
        // The raised hand turns 1 degree a second from its rest at 30.
        Assert.InRange(KillerController.Instance.m_MHandTransform.eulerAngles.z, 34f, 36f);
        Do(Up);
        Assert.Equal(0f, Bar("AttackSlider"));
        Assert.True(Shown("NPCKingController") && Shown("KillerController"));

        Do(Down);
        string log = Until(() => Shown("KingController(Clone)"), 90, "the killer becomes king");
        Assert.Contains("GSA.Event: achievement {1009=}", log);
        Assert.Equal(1, Pref("beKillCount"));
        Assert.Equal(1, Pref("GuideState"));
        Assert.False(Shown("NPCKingController") || Shown("KillerController") || Shown("Guide"));
        Assert.True(Shown("Death/Weapons/BlackKiller"));
        Assert.True(Shown("HealthSlider") && !Shown("AttackSlider"));
        Assert.True(Shown("NPCKillerController_Yellow(Clone)"));
    }

    // ---- 3 Reigning as the king ----

    /// <summary>Age drains unless held; looking back makes the killer stay or jails him and a new one comes; age ends the life.</summary>
    [Fact]
    public void Reign_LookingBackJailsTheKillerAndAgeEndsTheLife()
    {
        BecomeKing();
        Assert.Equal(100f, Bar("HealthSlider"));
        Do(Up);
        Do("wait 3");
        Assert.InRange(Bar("HealthSlider"), 92f, 97f);

        for (int i = 0; i < 20 && Pref("killCount") == 0; i++)
        {
            float health = Bar("HealthSlider");
            Do(Down);
            Assert.Equal(health, Bar("HealthSlider"));
            Assert.True(Pref("killCount") == 1 || Shown("NPCKillerController_Yellow(Clone)/Stay"));
            Do(Up);
        }
        Assert.Equal(1, Pref("killCount"));
        Until(() => Shown("JailScene/Prisoners/YellowKiller"), 10, "the jail shows the killer");
        // The king waits while the jail is shown.
        float x = KingController.Instance.transform.position.x;
        Do("wait 1.5");
        Assert.True(Shown("JailScene/Prisoners/YellowKiller"));
        Assert.Equal(x, KingController.Instance.transform.position.x);
        Until(() => Shown("NPCKillerController_Clown(Clone)"), 15, "a new killer comes");

        // Late in life, so that age ends it before the king reaches the old king's door.
        LevelManager.Instance.m_HealthSlider.value = 10;
        Until(() => Shown("RecordTipPanel(Clone)"), 80, "death of age");
        Assert.Equal(0f, Bar("HealthSlider"));
        Until(() => SummaryShows("没有人能接近你，但你最终倒在了年龄上；"), 30, "the summary tells it");

        // The next round has a camera of its own, which the death of age did not disable.
        Until(() => Shown("RecordTipPanel(Clone)/closeBtn"), 30, "the summary's close");
        Do("click RecordTipPanel(Clone)/closeBtn");
        Do("click TaskBtn");
        Do("click TaskPanel(Clone)/CloseBtn");
        Do("click PlayBtn");
        Do("wait 20");
        Assert.True(CameraMove.Instance.enabled);
        Assert.True(Shown("Lobby(Clone)"));
        // and the next life's summary does not repeat the ended one's king line.
        Do("call GameManager.GameOver");
        Until(() => Shown("RecordTipPanel(Clone)/closeBtn"), 30, "the next summary");
        Assert.DoesNotContain("倒在了年龄上", TextOf("RecordTipPanel(Clone)/descTip"));
    }

    /// <summary>The NPC killer's hand turns 1 degree a second while it attacks; a look back with no killer about jails nobody, and the king walks on.</summary>
    [Fact]
    public void Reign_KillersHandTurnsWithTimeAndALookNeedsNoKiller()
    {
        BecomeKing();
        Do(Up);
        Do("wait 4");
        Transform hand = NPCKillerController.Instance.m_MHandTransform;
        float angle = hand.eulerAngles.z;
        Do("wait 2");
        Assert.InRange(hand.eulerAngles.z - angle, 1.9f, 2.1f);

        UnityEngine.Object.Destroy(NPCKillerController.Instance.gameObject);
        Do("wait 0.1");
        // A roll that would jail a killer who was there (see Rule_KingsLookJailsOrLetsTheKillerStay).
        UnityEngine.Random.InitState(1);
        Do(Down);
        Assert.False(LevelManager.Instance.g_AllowControllerMove);
        Do(Up);
        Do("wait 3");
        Assert.Equal(0, Pref("killCount"));
        Assert.True(LevelManager.Instance.g_AllowControllerMove);
    }

    /// <summary>
    /// Each NPC killer's kill (its Animator "Kill" event) has its outcome: the objects listed
    /// appear ("!" ones go away) and the summary tells the given line (null: no summary).
    /// </summary>
    [Theory]
    [InlineData(0, false, "NPCKingController_Yellow(Clone),KillerController(Clone),Death/Weapons/YellowKiller,!KingController(Clone)", "本次人生奖励技能点")]
    [InlineData(1, false, "StoryWCScene,Death/Clothes,!KingController(Clone),!NewScene(Clone)/Lobby", "邪恶的小丑杀害了你")]
    [InlineData(2, false, "NPCKingController_GreenSteward(Clone),KillerController(Clone),Death/Weapons/GreenDrinkSteward,!KingController(Clone)", "你喝下了长生不老药")]
    [InlineData(3, false, "KingController(Clone),!HealthSlider,!NPCKillerController_RedSteward(Clone),NPCKillerController_Woman(Clone)", null)]
    [InlineData(4, false, "StoryLoveScene,!KingController(Clone),!NewScene(Clone)/Lobby", "你与爱慕你的大臣结为伴侣")]
    [InlineData(4, true, "KillerController(Clone),Death/Weapons/BlackKiller,!KingController(Clone),!NPCKingController_Yellow(Clone)", "本次人生奖励技能点")]
    public void Reign_EachNPCKillerReachesItsOutcome(int cycleSteps, bool business, string outcome, string summaryLine)
    {
        BecomeKing(business ? "BusinessAchieve1011=1" : "BusinessAchieve1011=0");
        for (int i = 0; i < cycleSteps; i++)
        {
            NextKiller();
        }
        string[] checks = outcome.Split(',');
        Until(() => checks.All(c => c.StartsWith("!") ? !Shown(c.Substring(1)) : Shown(c)), 110, outcome);
        if (summaryLine == null)
        {
            Do("wait 10");
            Assert.False(Shown("RecordTipPanel(Clone)"));
        }
        else
        {
            Until(() => SummaryShows(summaryLine), 40, summaryLine);
        }
    }

    // ---- 4 Caught as the killer ----

    /// <summary>At guide stage 1 the king's look catches the raised weapon: army, jail, the start tip, then the market.</summary>
    [Fact]
    public void Caught_AtGuideStage1_JailThenStartTipThenMarket()
    {
        Launch("FirstStart=1", "GuideState=1");
        Do("click PlayBtn");
        Do(Down);
        Until(() => Shown("JailScene/Prisoners/BlackKiller"), 45, "the jail shows the killer");
        Assert.Equal(0f, Bar("AttackSlider"));

        Until(() => Shown("StartTipPanel(Clone)/closeBtn"), 20, "the start tip is told");
        Assert.Equal(0f, Time.timeScale);
        Assert.StartsWith("2年后，国王老来得子", TextOf("StartTipPanel(Clone)/descTip"));
        Do("click StartTipPanel(Clone)/closeBtn");
        Assert.Equal(2, Pref("GuideState"));
        Assert.True(Shown("MainGamePanel(Clone)"));
        Assert.False(Shown("NewScene(Clone)"));
    }

    // ---- 5 Scenes ----

    /// <summary>Walking through a piece's NextScenePoint adds the next lobby piece 42 ahead, once.</summary>
    [Fact]
    public void Scenes_NextScenePointAddsTheNextPiece()
    {
        Launch("FirstStart=1");
        Do("click PlayBtn");
        Assert.False(Shown("NewScene(Clone)/Lobby/Lobby(Clone)"));
        Do("wait 15");
        Assert.Equal(42f, Find("NewScene(Clone)/Lobby/Lobby(Clone)").transform.localPosition.x);
        Assert.False(Shown("NewScene(Clone)/Lobby/Lobby/NextScenePoint"));
        Assert.Single(Commands.ActiveObjects(), g => g.name == "Lobby(Clone)");
    }

    /// <summary>An old king gets the door piece; its door opens the king story, then RestartUIGroup opens the summary.</summary>
    [Fact]
    public void Scenes_OldKingsDoorOpensTheKingStoryThenTheSummary()
    {
        BecomeKing();
        Do(Up);
        // Looking back every few seconds keeps the NPC killer from striking.
        for (int i = 2; i < 100 && !Shown("StoryKingScene"); i++)
        {
            Do(i % 6 == 0 ? Down : i % 6 == 1 ? Up : "wait 1");
        }
        Assert.True(Shown("StoryKingScene"));
        Do("wait 0.1");
        Assert.True(Shown("StoryKingScene/m_Scene1_KingController") && Shown("RestartUIGroup"));
        Assert.False(Shown("NewScene(Clone)/Lobby") || Shown("HealthSlider"));
        Until(() => Shown("RecordTipPanel(Clone)"), 4, "RestartUIGroup opens the summary");
        Until(() => Shown("StoryKingScene/m_Scene2_KingController"), 3, "the story's second scene");
        Assert.False(Shown("StoryKingScene/m_Scene1_KingController"));
    }

    // ---- 6 Revive and offers in the level ----

    /// <summary>The assassin-up ad returns 30 s after use; after a kill Continue gives the medicine bottle, which refills health.</summary>
    [Fact]
    public void Revive_AfterAKillContinueGivesTheMedicineBottle()
    {
        Environment.SetEnvironmentVariable("GAME_CHANNEL", "233");
        Launch("FirstStart=1");
        Do("click PlayBtn");
        Assert.True(Shown("AssassinUp"));
        Assert.Contains("GSA.Event: ad_revive {}", Do("click AssassinUp"));
        Do("wait 27");
        Assert.False(Shown("AssassinUp"));
        Do("wait 3");
        Assert.True(Shown("AssassinUp"));

        Do(Down);
        string log = Until(() => Shown("GameContinuePanel(Clone)"), 90, "the continue panel");
        Assert.Contains("GSA.Event: show_revive {}", log);
        Do("wait 0.5");
        Assert.True(Shown("GameContinuePanel(Clone)/successPanel") && !Shown("GameContinuePanel(Clone)/faultPanel"));
        Assert.Equal(0f, Time.timeScale);
        Do("click ContinueBtn");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("GameContinuePanel(Clone)") || Shown("AssassinUp"));
        Assert.True(Shown("KingController(Clone)") && Shown("MedicineBottle"));
        // Continued at once, the pause that was due does not come after the panel closed.
        UIManager.ins.GetPanel<GameContinuePanel>().Enter(true);
        Do("click ContinueBtn");
        Do("wait 1");
        Assert.Equal(1f, Time.timeScale);

        Do(Up);
        Do("wait 5");
        Assert.True(Bar("HealthSlider") < 93f);
        Assert.Contains("GSA.Event: ad_revive {}", Do("click MedicineBottle"));
        Assert.True(Bar("HealthSlider") > 98f);
        Do("wait 27");
        Assert.False(Shown("MedicineBottle"));
        Do("wait 3");
        Assert.True(Shown("MedicineBottle"));
    }

    /// <summary>Caught through the market's shortcut: the revive offer revives by ad; caught again, refusing ends the life.</summary>
    [Fact]
    public void Revive_AfterAJailReviveByAdOrRefuseToGameOver()
    {
        Environment.SetEnvironmentVariable("GAME_CHANNEL", "233");
        EnterMarket();
        Do("click MiDaoBtn");
        Do("click OkBtn");
        Do("wait 1");
        Do(Down);
        string log = Until(() => Shown("GameContinuePanel(Clone)"), 60, "the revive offer");
        Assert.Contains("GSA.Event: show_revive {}", log);
        Assert.True(Shown("GameContinuePanel(Clone)/faultPanel") && !Shown("GameContinuePanel(Clone)/successPanel"));
        Assert.False(Shown("GameObjCloseBtn"));
        Assert.Equal(0f, Time.timeScale);
        Do(Up);
        Do("wait 2");
        Assert.True(Shown("GameObjCloseBtn"));
        Assert.Contains("GSA.Event: ad_revive {}", Do("click ResurgenceBtn"));
        Assert.False(Shown("GameContinuePanel(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("KillerController(Clone)"));

        Do(Down);
        Until(() => Shown("GameContinuePanel(Clone)"), 60, "caught again");
        Do(Up);
        Do("wait 3");
        Assert.Contains("GSA.Event: close_revive {}", Do("click GameObjCloseBtn"));
        Assert.False(Shown("GameContinuePanel(Clone)"));
        Assert.True(Shown("RecordTipPanel(Clone)"));
    }

    // ---- 7 Life summary ----

    /// <summary>The summary tells points earned, records, money and rating; closing starts a new round with the achievement, then the skill guide.</summary>
    [Fact]
    public void Summary_TellsTheLifeAndItsCloseStartsANewRoundWithGuides()
    {
        Launch();
        PlayerPrefs.SetString("GameData", "{\"ownLands\":{},\"totleMoney\":20000000,\"maxMoney\":30000000,\"maxMoneyAge\":45,\"currentAge\":60}");
        PlayerPrefs.SetString("recordString", "{\"1003\":\"45岁，你的资产超过了八百万，成了远近闻名的富商\"}");
        Launch("FirstStart=1", "GuideState=2", "maxGoldCode=3");
        GameObject round = GameManager.Instance.AssassinateRoot;

        Assert.Contains("GSA.Event: Age {60=}", Do("call GameManager.GameOver"));
        Until(() => Shown("RecordTipPanel(Clone)/closeBtn"), 30, "the summary is told");
        Assert.Equal("本次人生奖励技能点：60\n45岁，你的资产超过了八百万，成了远近闻名的富商\n你在人生的最后一年，拥有的总资产为:20,000,000\n"
            + "你在45岁时，资产达到巅峰，高达：30,000,000\n说书的评价你:\n腰缠万贯，却是个闷声发财的主", TextOf("RecordTipPanel(Clone)/descTip"));
        Assert.Contains("\"talentPoint\":160", File.ReadAllText(Application.persistentDataPath + MainGamePanel.saveFileURL));

        Do("click RecordTipPanel(Clone)/closeBtn");
        Assert.False(Shown("RecordTipPanel(Clone)"));
        Assert.NotSame(round, GameManager.Instance.AssassinateRoot);
        Assert.True(Shown("PlayBtn"));
        Assert.Equal("", PlayerPrefs.GetString("GameData", "?"));
        Assert.Equal("点击成就查看已解锁的成就", TextOf("AchieveGuid/tipsTxt"));

        PlayerPrefs.SetInt("KingGuide", 1);
        Do("call GameManager.GameOver");
        Until(() => Shown("RecordTipPanel(Clone)/closeBtn"), 30, "the second summary");
        // The ended life is gone: a fresh one, without its records.
        Assert.StartsWith("本次人生奖励技能点：10\n你在人生的最后一年，拥有的总资产为:100,000\n", TextOf("RecordTipPanel(Clone)/descTip"));
        Do("click RecordTipPanel(Clone)/closeBtn");
        Assert.Equal("点击技能按钮", TextOf("AchieveGuid/tipsTxt"));
        Assert.Equal(2, Pref("KingGuide"));
    }

    /// <summary>AssanGameEnd.ShowTip shows its text; closing starts a new round and unlocks the market mode once.</summary>
    [Fact]
    public void AssassinEnd_ShowsTheTipAndItsCloseUnlocksTheMarketMode()
    {
        Launch("FirstStart=1", "GuideState=1");
        GameObject round = GameManager.Instance.AssassinateRoot;
        Do("call AssanGameEnd.ShowTip 刺杀失败");
        Assert.Equal("刺杀失败", TextOf("AssassnEndPanel(Clone)/descTip"));
        Do("click AssassnEndPanel(Clone)/CloseBtn");
        Assert.False(Shown("AssassnEndPanel(Clone)"));
        Assert.NotSame(round, GameManager.Instance.AssassinateRoot);
        Assert.True(Shown("PlayBtn"));
        Assert.Equal("解锁经营模式！\n玩家可以通过经营解锁更多刺客玩法", TextOf("TipPanel(Clone)/descTip"));
        Assert.Equal(1, Pref("GuideMarketState"));
    }

    // ---- Rules ----

    /// <summary>
    /// CreateRandomNPCKiller: one killer at a time; five kinds cycle at health 5 or more (yellow for
    /// the red steward while the bar is hidden, business for the woman once earned), two below 5,
    /// and entering the short cycle past its end starts it again.
    /// </summary>
    [Fact]
    public void Rule_CreateRandomNPCKillerCycles()
    {
        BecomeKing();
        NPCKillerController first = NPCKillerController.Instance;
        Do("call LevelManager.CreateRandomNPCKiller");
        Assert.Same(first, NPCKillerController.Instance);
        Assert.Single(Commands.ActiveObjects(), g => g.GetComponent<NPCKillerController>() != null);

        string Kinds(int n) => string.Join(" ", Enumerable.Range(0, n).Select(i => NextKiller()));
        Assert.Equal("Clown GreenSteward RedSteward Woman Yellow", Kinds(5));

        PlayerPrefs.SetInt("BusinessAchieve1011", 1);
        Slider health = LevelManager.Instance.m_HealthSlider;
        health.gameObject.SetActive(false);
        Assert.Equal("Clown GreenSteward Yellow Business Yellow", Kinds(5));

        health.gameObject.SetActive(true);
        health.value = 4;
        Assert.Equal("GreenSteward Yellow GreenSteward", Kinds(3));
        health.value = 5;
        Assert.Equal("Yellow Clown", Kinds(2));
        health.value = 4;
        Assert.Equal("Yellow GreenSteward", Kinds(2));
    }

    /// <summary>
    /// OnKingDiscoverFunction: the clown and the woman are always jailed; others stay when the hand
    /// is above 100 degrees, and at or below it stay on a roll of 6 or more, else are jailed.
    /// </summary>
    [Theory]
    [InlineData(1, 150f, 1, true)]
    [InlineData(4, 150f, 0, true)]
    [InlineData(0, 150f, 1, false)]
    [InlineData(0, 50f, 0, false)]
    [InlineData(0, 50f, 1, true)]
    public void Rule_KingsLookJailsOrLetsTheKillerStay(int cycleSteps, float handAngle, int seed, bool jailed)
    {
        BecomeKing();
        for (int i = 0; i < cycleSteps; i++)
        {
            NextKiller();
        }
        Do("wait 4");
        NPCKillerController killer = NPCKillerController.Instance;
        string stay = killer.name + "/Stay";
        killer.m_MHandTransform.eulerAngles = new Vector3(0, 0, handAngle);
        // The roll is the first random draw of the look (seed 0 rolls 7.26, seed 1 rolls 2.49).
        UnityEngine.Random.InitState(seed);
        Do(Down);

        Assert.Equal(jailed ? 1 : 0, Pref("killCount"));
        Assert.Equal(!jailed, Shown(stay));
        if (jailed)
        {
            Until(() => Shown("JailScene/Prisoners/" + killer.m_PlayerController), 10, "the jail");
        }
    }
}
