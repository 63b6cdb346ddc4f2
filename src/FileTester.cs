/// <summary>
/// Savegame testing: when set, loads dump the decrypted JSON beside the save, and a hand-edited
/// dump can replace what is loaded.
/// </summary>
public class FileTester
{
    public static FileTester I;

    public bool IsTestingSavegame;
    public bool LoadFromDecryptedManual;
}
