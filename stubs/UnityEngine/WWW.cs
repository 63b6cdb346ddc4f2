// Stand-in for UnityEngine.WWW: only its URL escaping.
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
