/*
 * Language identifiers by declaration position, English 0 through Thai 13.
 */
using UnityEngine;

public enum LanguageID
{
    English, Italian, French, German, Spanish, Latam, Dutch, Polish, Chinese, Japanese, Brazilian, Russian, Korean,
    Thai
}
