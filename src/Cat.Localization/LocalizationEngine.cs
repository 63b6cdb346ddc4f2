using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Cat.Localization
{
    /// <summary>
    /// Texts by key from the table in Resources; {0}, {1}… are filled from the parameters. An
    /// unknown key comes back as itself.
    /// </summary>
    public static class LocalizationEngine
    {
        private static Dictionary<string, string> table;

        private static Dictionary<string, string> Table =>
            table ??= JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization").text);

        public static bool HasKey(string key) => Table.ContainsKey(key);

        public static string GetText(string key, params string[] pars)
        {
            if (!Table.TryGetValue(key, out string text))
                text = key;
            for (int i = 0; i < pars.Length; i++)
                text = text.Replace("{" + i + "}", pars[i]);
            return text;
        }
    }
}
