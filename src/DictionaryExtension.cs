using System.Collections.Generic;

/// <summary>
/// Dictionary helpers.
/// </summary>
public static class DictionaryExtension
{
    /// <summary>
    /// The value stored under key, or the type's default (null for classes) when there is none.
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue value;
        dictionary.TryGetValue(key, out value);
        return value;
    }
}
