/*
 * Saves a list or array of values under a name prefix: the count first, then one entry per index.
 * SetValues copies the source elements into an internal array. Save and Load move that array to
 * and from the save system. GetValues returns a new list or array each time, so callers never hold
 * the internal array.
 */
using System.Collections.Generic;
using Cat.Localization;
using Prirorex.Saving;
using UnityEngine;

public class SavedList<V> : AbstractSaveData
{
    string k;
    /// <summary>
    /// Element count from the most recent SetValues or Load. Count returns it.
    /// </summary>
    int n;
    V[] v;

    /// <summary>
    /// Some prefix to avoid name clashes.
    /// </summary>
    public SavedList(string k)
    {
        this.k = k;
    }

    public int Count => n;

    public void SetValues(List<V> _fromValues)
    {
        n = _fromValues.Count;
        v = new V[n];
        for (int i = 0; i < n; i++)
        {
            // Elements are copied slot by slot, so a later change to the source list's length has
            // no effect here. Reference-type elements are still shared objects.
            v[i] = _fromValues[i];
        }
    }

    public void SetValues(V[] _fromValues)
    {
        n = _fromValues.Length;
        v = new V[n];
        for (int i = 0; i < n; i++)
        {
            v[i] = _fromValues[i];
        }
    }


    public void GetValues(out List<V> _toValues)
    {
        // Always returns a new list, which is empty when nothing has been set or loaded.
        _toValues = new List<V>();
        for (int i = 0; i < n; i++)
        {
            _toValues.Add(v[i]);
        }
    }

    public void GetValues(out V[] _toValues)
    {
        _toValues = new V[n];
        for (int i = 0; i < n; i++)
        {
            _toValues[i] = v[i];
        }
    }

    public void Save()
    {
        // No separator is added: the prefix "bld" gives the keys "bldn", "bld0", "bld1" and so on.
        SS.SetInt(k + "n", n);
        // Only string, int, float and bool use the plain Set and Get calls. Every other type uses
        // the serialized calls.
        if (typeof(V) == typeof(string) || typeof(V) == typeof(int) || typeof(V) == typeof(float) || typeof(V) == typeof(bool))
        {
            for (int i = 0; i < n; i++)
            {
                SS.Set($"{k}{i}", v[i]);
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                SS.SetSerialized($"{k}{i}", v[i]);
            }
        }
    }

    public void Load()
    {
        // The count is read first and fixes how many indexed entries are then read.
        n = SS.GetInt(k + "n");
        v = new V[n];
        if (typeof(V) == typeof(string) || typeof(V) == typeof(int) || typeof(V) == typeof(float) || typeof(V) == typeof(bool))
        {
            for (int i = 0; i < n; i++)
            {
                v[i] = (V)SS.Get($"{k}{i}");
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                v[i] = SS.GetSerialized<V>($"{k}{i}");
            }
        }
    }
}
