using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Helpers for lists, arrays, dictionaries and strings.
/// </summary>
public static class ListUtilities
{
    public static string ToJoinedString<T>(this IEnumerable<T> list, string prefix, string suffix, string separator)
    {
        // string.Join treats null as empty, so elements 1, null, 2 with ", " give "1, , 2".
        return prefix + string.Join(separator, list.Select(x => x?.ToString())) + suffix;
    }

    public static bool HasElements<T>(this T[] array) => array != null && array.Length > 0;

    /// <summary>
    /// A missing key gets a new V stored, so a lookup can grow the dictionary.
    /// </summary>
    public static V SafeGet<K, V>(this Dictionary<K, V> dict, K key) where V : new()
    {
        if (!dict.TryGetValue(key, out V value))
        {
            value = new V();
            dict[key] = value;
        }
        return value;
    }

    public static bool IsNullOrEmpty(this string s) => string.IsNullOrEmpty(s);
}
