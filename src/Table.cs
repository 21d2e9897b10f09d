using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Read-only data table: the rows of Resources/Data/&lt;T's name&gt; (a JSON array), loaded once on
/// first use and kept in file order.
/// </summary>
public static class Table<T> where T : TableRow
{
    private static List<T> _values;

    public static List<T> values
    {
        get
        {
            if (_values == null)
            {
                TextAsset asset = Resources.Load<TextAsset>("Data/" + typeof(T).Name);
                _values = JsonConvert.DeserializeObject<List<T>>(asset.text);
            }
            return _values;
        }
    }

    /// <summary>
    /// The first row whose ID is id, or null when the table has none.
    /// </summary>
    public static T Find(int id)
    {
        foreach (T row in values)
        {
            if (row.ID == id)
            {
                return row;
            }
        }
        return null;
    }
}
