/*
 * Stores a dictionary's values by their position in an ordered key list instead of by key.
 * SetValues or Load must run before GetValues or Save, because they set the count and array those
 * methods use. Each value is saved under the prefix plus its index, with the count under the
 * prefix plus "_n".
 */
using System.Collections.Generic;
using Prirorex.Saving;
using UnityEngine;

/// <summary>
/// A saved dictionary where the values are stored in the order of a given key list. IMPORTANT: changes to the key order might break savegames.
/// </summary>
public class SavedDictOrdered<K, V> : AbstractSaveData
{
    string key;
    /// <summary>
    /// Value count from the most recent SetValues or Load.
    /// </summary>
    int n;

    // Map key value onto ordered array
    V[] values;

    public SavedDictOrdered(string key)
    {
        this.key = key;
    }

    public void SetValues(Dictionary<K, V> dict, List<K> orderedKeyList)
    {
        n = orderedKeyList.Count;

        // A key in the list but not in the dictionary leaves default(V) in its slot, and that
        // default is saved.
        values = new V[n];
        for (int i = 0; i < n; i++)
        {
            if (dict.ContainsKey(orderedKeyList[i]))
            values[i] = dict[orderedKeyList[i]];
        }
    }

    public void GetValues(Dictionary<K, V> dict, List<K> orderedKeyList)
    {
        // Only keys already in the target dictionary are written. The list must have at least n
        // entries, or indexing it throws.
        for (int i = 0; i < n; i++)
        {
            if (dict.ContainsKey(orderedKeyList[i]))
            dict[orderedKeyList[i]] = values[i];
        }
    }

    public void Save()
    {
        // With the prefix "res" and two values, the keys are "res_n", "res_0" and "res_1".
        SS.SetInt(key + "_n", n);
        // These four types go through the plain Set and Get calls. Every other type goes through
        // the serialized calls.
        if (typeof(V) == typeof(string) || typeof(V) == typeof(int) || typeof(V) == typeof(float) || typeof(V) == typeof(bool))
        {
            for (int i = 0; i < n; i++)
            {
                SS.Set($"{key}_{i}", values[i]);
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                SS.SetSerialized($"{key}_{i}", values[i]);
            }
        }
    }

    public void Load()
    {
        // The array is rebuilt at the saved size, so the current key list can be longer or shorter
        // than it was at save time.
        n = SS.GetInt(key + "_n");
        values = new V[n];

        if (typeof(V) == typeof(string) || typeof(V) == typeof(int) || typeof(V) == typeof(float) || typeof(V) == typeof(bool))
        {
            for (int i = 0; i < n; i++)
            {
                values[i] = (V)SS.Get($"{key}_{i}");
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                values[i] = SS.GetSerialized<V>($"{key}_{i}");
            }
        }
    }
}
