using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class TalentSystemData
{
    public int addTalentPoint;
    public int talentPoint;
    [SerializeField] public Dictionary<int, Talent> talent = new Dictionary<int, Talent>();

    /// <summary>
    /// Every talent in the table starts at level 0, and a new player gets 100 points.
    /// </summary>
    public TalentSystemData()
    {
        foreach (var item in Table<TalentSystemTable>.values)
        {
            Talent data = new Talent();
            talent.Add(item.ID, data);
        }

        talentPoint = 100;
    }



    /// <summary>
    /// Table values hold one entry per level, separated by ':'; the current level picks the entry,
    /// and level 0 is used before talent data exists.
    /// </summary>
    public static string GetValueByID(int levelID)
    {
        if (GameManager.talentData != null)
        {
            int lv = GameManager.talentData.talent[levelID].Level;
            return Table<TalentSystemTable>.Find(levelID).value.Split(':')[lv];
        }
        return Table<TalentSystemTable>.Find(levelID).value.Split(':')[0];
    }
}

[System.Serializable]

public class Talent
{
    public int Level;
}
