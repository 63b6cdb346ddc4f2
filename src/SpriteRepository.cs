/*
 * Finds one sprite by name inside a sprite sheet loaded from Resources. Each sheet is loaded once
 * and kept in a static cache keyed by sheet name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRepository
{

    public static Dictionary<string, Sprite[]> dict = new Dictionary<string, Sprite[]>();

    public static Sprite GetSpriteFromSheet(string atlasName, string spriteName)
    {
        spriteName = spriteName.ToLower();
        if (!dict.TryGetValue(atlasName, out Sprite[] arr))
        {
            // The first request for a sheet loads all its sprites. Later requests reuse the cached
            // array.
            dict[atlasName] = Resources.LoadAll<Sprite>(atlasName);
        }

        // Find sprite in the atlas and return it
        foreach (var sp in dict[atlasName])
        {
            if (sp == null)
                continue;

            // Both names are lower-cased, so the match ignores case. The first match in array
            // order is returned, and null if none matches.
            if (sp.name.ToLower() == spriteName)
                return sp;
        }

        return null;
    }

}
