/*
 * Holds the talent points and each talent's level; GetValueByID turns a level into that talent's
 * configured value.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class TalentSystemData
{
    public int addTalentPoint;
    public int talentPoint;
    [SerializeField] public Dictionary<int, Talent> talent = new Dictionary<int, Talent>();

    /// <summary>
    /// Creates a level-0 entry for every TalentSystemTable row and starts with 100 points.
    /// </summary>
    public TalentSystemData()
    {
        foreach (var item in Table<TalentSystemTable>.values)
        {
            talent.Add(item.ID, new Talent());
        }

        talentPoint = 100;
    }



    public static string GetValueByID(int talentID)
    {
        if (GameManager.talentData != null)
        {
            int lv = GameManager.talentData.talent[talentID].Level;
            // value holds one entry per level, separated by colons: "0:1.5:3" at level 1 returns
            // "1.5". Without talentData the level-0 entry is used.
            return Table<TalentSystemTable>.Find(talentID).value.Split(':')[lv];
        }
        return Table<TalentSystemTable>.Find(talentID).value.Split(':')[0];
    }
}

[System.Serializable]

public class Talent
{
    public int Level;
}
