/*
 * Loads four event tables into dictionaries at Start and decides which event panel, ending panel
 * or ad offer to show. It runs as a singleton on the "Scripts" object. CheckEvent steps through
 * checkingEventType, lowering it by one before each check: ending, official, level, reputation,
 * then daily. A threshold check that finds nothing, or fails its percent roll, calls CheckEvent
 * again and moves on to the next type. Once the field reaches none, every later call goes to
 * CheckAdEvent, which first tests the ending conditions and otherwise may offer a random ad event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EventManager : MonoBehaviour
{
    private static EventManager _instance;
    public static EventManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Scripts").GetComponent<EventManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Keyed by table row ID; Add throws ArgumentException if a table holds a duplicate ID.
    /// </summary>
    public Dictionary<int, BaseEvent> totleDailyEvents;
    public Dictionary<int, BaseEvent> totlereputationEvents;
    public Dictionary<int, BaseEvent> totlelevelEvents;
    public Dictionary<int, BaseEvent> totleofficialEvents;

    /// <summary>
    /// Counts daily checks that found no eligible event; the reputation ad is offered when it is 0,
    /// 5, 10 and so on.
    /// </summary>
    private int count = 0;

    public Dictionary<int, adEventData> totleadEventData;
    /// <summary>
    /// These dictionaries stay null until Start runs, so any Check call made earlier fails.
    /// </summary>
    private void Start()
    {
        totleDailyEvents = new Dictionary<int, BaseEvent>();
        foreach (dailyEventData dailyEvent in Table<dailyEventData>.values)
        {
            totleDailyEvents.Add(dailyEvent.ID, new BaseEvent(dailyEvent));
        }

        totlereputationEvents = new Dictionary<int, BaseEvent>();
        foreach (reputationEventData reputationEvent in Table<reputationEventData>.values)
        {
            totlereputationEvents.Add(reputationEvent.ID, new BaseEvent(reputationEvent));
        }

        totlelevelEvents = new Dictionary<int, BaseEvent>();
        foreach (levelEventData levelEvent in Table<levelEventData>.values)
        {
            totlelevelEvents.Add(levelEvent.ID, new BaseEvent(levelEvent));
        }

        totleofficialEvents = new Dictionary<int, BaseEvent>();
        foreach (officialEventData officialEvent in Table<officialEventData>.values)
        {
            totleofficialEvents.Add(officialEvent.ID, new BaseEvent(officialEvent));
        }
    }

    public void CheckAdEvent()
    {
        // Endings are tested in this order and the first match wins. For example, reputation 1600
        // with level 5 shows the reputation ending.
        if (GameManager.playerData.reputation >= 1500)
        {
            UIManager.ins.GetPanel<EndingTipPanel>().SetInfo(EndingTipPanel.EndingType.reputation);
            return;
        }
        if (GameManager.playerData.level >= 4)
        {
            UIManager.ins.GetPanel<EndingTipPanel>().SetInfo(EndingTipPanel.EndingType.level);
            return;
        }
        if (GameManager.playerData.Official >= 3)
        {
            UIManager.ins.GetPanel<EndingTipPanel>().SetInfo(EndingTipPanel.EndingType.office);
            return;
        }
        if (GameManager.playerData.totleMoney >= 100000000)
        {
            UIManager.ins.GetPanel<EndingTipPanel>().SetInfo(EndingTipPanel.EndingType.coin);
            return;
        }

        // Random.Range with ints excludes the upper bound, so every row can be picked; an empty
        // table yields index 0 and the list access throws.
        int randomIndex = UnityEngine.Random.Range(0, Table<adEventData>.values.Count);
        adEventData adEvent = Table<adEventData>.values[randomIndex];

        // Range(0, 100) gives 0 to 99, so percent 30 fires on 30 of the 100 values, and percent
        // 100 or more always fires.
        if (UnityEngine.Random.Range(0, 100) < adEvent.percent)
        {
            UIManager.ins.GetPanel<ADEventPanel>().SetInfo(adEvent);
            UIManager.ins.GetPanel<ADEventPanel>().OnEnter();
        }
    }

    public EventType checkingEventType = EventType.ending;

    /// <summary>
    /// Picks uniformly among events whose limit is at or below the player's reputation; returns
    /// null when none qualifies.
    /// </summary>
    BaseEvent GetRandomReputationEvent()
    {
        List<BaseEvent> eligibleEvents = new List<BaseEvent>();
        foreach (var item in totlereputationEvents)
        {
            if (item.Value.limit <= GameManager.playerData.reputation)
            {
                eligibleEvents.Add(item.Value);
            }
        }
        if (eligibleEvents.Count > 0)
        {
            return eligibleEvents[UnityEngine.Random.Range(0, eligibleEvents.Count)];
        }
        return null;
    }

    BaseEvent GetRandomLevelEvent()
    {
        List<BaseEvent> eligibleEvents = new List<BaseEvent>();
        foreach (var item in totlelevelEvents)
        {
            if (item.Value.limit <= GameManager.playerData.level)
            {
                eligibleEvents.Add(item.Value);
            }
        }
        if (eligibleEvents.Count > 0)
        {
            return eligibleEvents[UnityEngine.Random.Range(0, eligibleEvents.Count)];
        }
        return null;
    }

    BaseEvent GetRandomOfficialEvent()
    {
        List<BaseEvent> eligibleEvents = new List<BaseEvent>();
        foreach (var item in totleofficialEvents)
        {
            if (item.Value.limit <= GameManager.playerData.Official)
            {
                eligibleEvents.Add(item.Value);
            }
        }
        if (eligibleEvents.Count > 0)
        {
            return eligibleEvents[UnityEngine.Random.Range(0, eligibleEvents.Count)];
        }
        return null;
    }

    /// <summary>
    /// Unlike the threshold checks, a daily event found here always shows, with no percent roll.
    /// </summary>
    BaseEvent GetRandomDailyEvent()
    {
        List<BaseEvent> eligibleEvents = new List<BaseEvent>();
        foreach (var item in totleDailyEvents)
        {
            if (item.Value.reputationInterval <= GameManager.playerData.reputation)
            {
                eligibleEvents.Add(item.Value);
            }
        }

        if (eligibleEvents.Count > 0)
        {
            return eligibleEvents[UnityEngine.Random.Range(0, eligibleEvents.Count)];
        }
        // The test comes before the increment. Empty results with count 0 and 5 show the ad;
        // counts 1 to 4 do not.
        if (count % 5 == 0)
        {

            UIManager.ins.GetPanel<ADPanel>().SetInfo(ADPanel.RewardType.UpReputation);
            UIManager.ins.GetPanel<ADPanel>().OnEnter();
        }
        count++;
        return null;
    }

    public void CheckDailyEvent()
    {
        BaseEvent tempBaseEvent = GetRandomDailyEvent();
        if (tempBaseEvent != null)
        {
            UIManager.ins.GetPanel<EventPanel>().SetDailyEventInfo(tempBaseEvent);
            UIManager.ins.GetPanel<EventPanel>().OnEnter();
        }
    }

    public void CheckReputationEvent()
    {
        BaseEvent tempBaseEvent = GetRandomReputationEvent();
        if (tempBaseEvent != null)
        {
            // A failed roll calls CheckEvent, which already points at the next lower type, so the
            // sequence continues.
            if (UnityEngine.Random.Range(0, 100) < tempBaseEvent.percent)
            {
                UIManager.ins.GetPanel<EventPanel>().SetOtherEventInfo(tempBaseEvent);
                UIManager.ins.GetPanel<EventPanel>().OnEnter();
                return;
            }
            else
            {
                CheckEvent();
            }
        }
        else
        {
            CheckEvent();
        }
    }

    public void CheckLevelEvent()
    {
        BaseEvent tempBaseEvent = GetRandomLevelEvent();
        if (tempBaseEvent != null)
        {
            if (UnityEngine.Random.Range(0, 100) < tempBaseEvent.percent)
            {
                UIManager.ins.GetPanel<EventPanel>().SetOtherEventInfo(tempBaseEvent);
                UIManager.ins.GetPanel<EventPanel>().OnEnter();
                return;
            }
            else
            {
                CheckEvent();
            }
        }
        else
        {
            CheckEvent();
        }
    }

    public void CheckOfficialEvent()
    {
        BaseEvent tempBaseEvent = GetRandomOfficialEvent();
        if (tempBaseEvent != null)
        {
            if (UnityEngine.Random.Range(0, 100) < tempBaseEvent.percent)
            {
                UIManager.ins.GetPanel<EventPanel>().SetOtherEventInfo(tempBaseEvent);
                UIManager.ins.GetPanel<EventPanel>().OnEnter();
                return;
            }
            else
            {
                CheckEvent();
            }
        }
        else
        {
            CheckEvent();
        }
    }

    public void CheckEvent()
    {
        // These early returns leave checkingEventType unchanged, so the sequence resumes at the
        // same step once the guide flag is set and the player is 25 or older.
        if (PlayerPrefs.GetInt("KingGuide", 0) == 0)
        {
            return;
        }
        if (GameManager.playerData.currentAge < 25)
        {
            return;
        }
        switch (checkingEventType)
        {
            case EventType.daily:
                // The decrement must come before the check, because a failed check re-enters
                // CheckEvent and would otherwise repeat the same type. For example: ending →
                // official (none eligible) → level (none) → reputation (roll 70 against percent 50
                // fails) → daily shows, leaving the field at none.
                checkingEventType = (EventType)((int)checkingEventType - 1);
                CheckDailyEvent();
                break;
            case EventType.reputation:
                checkingEventType = (EventType)((int)checkingEventType - 1);
                CheckReputationEvent();
                break;
            case EventType.level:
                checkingEventType = (EventType)((int)checkingEventType - 1);
                CheckLevelEvent();
                break;
            case EventType.official:
                checkingEventType = (EventType)((int)checkingEventType - 1);
                CheckOfficialEvent();
                break;
            case EventType.ending:
                checkingEventType = (EventType)((int)checkingEventType - 1);
                CheckEvent();
                break;
            // Reached at none, or at any value outside the listed cases.
            default:
                CheckAdEvent();
                break;
        }
    }

    /// <summary>
    /// The numeric order matters, since CheckEvent moves between types by subtracting 1.
    /// </summary>
    public enum EventType
    {
        none = -1,
        daily = 0,
        reputation = 1,
        level = 2,
        official = 3,
        ending = 4,
    }
}
