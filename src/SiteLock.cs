/*
 * Shows a warning object when a web build runs on a page outside a list of allowed sites. Awake
 * builds the allowed patterns, and IsPiratedWebPlayer matches the page URL against them after
 * WildcardToRegex turns each pattern into an anchored regular expression.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class SiteLock : MonoBehaviour
{
    public GameObject appearGo;

    void Awake()
    {
        // With the check turned off, appearGo keeps whatever active state it already has.
        if (!Config.PIRATING_CHECK)
            return;

        var urlList = new List<string>();

        urlList.Add("http://gamejolt.com");
        urlList.Add("http://gamejolt.net/");

        urlList.Add("http://d.gjcdn.net/");

        urlList.Add("http://www.portfolio-site.example/");
        urlList.Add("*.gamejolt.*");

        urlList.Add("http://itch.zone/*");
        urlList.Add("*itch.zone*");

        if (IsPiratedWebPlayer(urlList))
            appearGo.gameObject.SetActiveFast(true);
        else
            appearGo.gameObject.SetActiveFast(false);
    }

    /// <summary>
    /// A page URL that matches none of the allowed ones is pirated; with no page URL (not a web
    /// build) it is not.
    /// </summary>
    public bool IsPiratedWebPlayer(IList<string> allowedAbsoluteUrls)
    {
        string url = Application.absoluteURL;
        if (string.IsNullOrEmpty(url))
            return false;
        foreach (string allowed in allowedAbsoluteUrls)
        {
            // Checks each pattern in turn. The first match stops the loop.
            if (Regex.IsMatch(url, WildcardToRegex(allowed)))
                return false;
        }
        return true;
    }

    public static string WildcardToRegex(string pattern)
    {
        return "^" + Regex.Escape(pattern).
        Replace("\\*", ".*").
        Replace("\\?", ".") + "$";
    }


}
