using System.Collections.Generic;
public static class DictionaryExtension
{
    /// <summary>
    /// 根据key取值, default when the key is absent.
    /// </summary>
    public static TValue TryGet<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        dict.TryGetValue(key, out value);
        return value;
    }
}
