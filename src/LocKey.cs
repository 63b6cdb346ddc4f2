using Cat.Localization;

/// <summary>
/// A localization key with its parameters, or a raw text that is shown as it is.
/// </summary>
public struct LocKey
{
    public string key;
    public string[] pars;
    public bool raw;

    public LocKey(string key, params string[] pars)
    {
        this.key = key;
        this.pars = pars;
        raw = false;
    }

    public static LocKey RAW(string text) => new LocKey { key = text, raw = true };

    public static LocKey EMPTY() => RAW("");

    public string Text => raw || key == null ? key ?? "" : LocalizationEngine.GetText(key, pars ?? new string[0]);

    public override string ToString() => Text;
}
