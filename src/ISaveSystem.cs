/*
 * Key-value save store bound to a save key and slot. It offers typed getters with fallback
 * defaults, object and serialized entries, file load and save in both blocking and coroutine
 * forms, copy, delete and reset, and cloud upload.
 */
using System.Collections;

public interface ISaveSystem
{
    void Initialise(string saveKey, int slot, bool useEncryption, bool useCloud);

    void ForceSlotAndLoad(int slot);
    void ForceSlotNoLoad(int slot);
    void ForceSaveKey(string saveKey);

    string ActualSaveKey { get; }
    string SavePath { get; }
    int SaveSlot { get; }

    bool HasKey(string k);
    void DeleteKey(string k);
    string ContentsToJSON();

    void SetInt(string k, int v);
    int GetInt(string k, int default_v = 0);
    void SetFloat(string k, float v);
    float GetFloat(string k, float default_v = 0f);
    void SetBool(string k, bool v);
    bool GetBool(string k, bool default_v = false);
    void SetString(string k, string v);
    string GetString(string k, string default_v = "");

    void Load();
    IEnumerator LoadCO();
    bool ExistsFile();
    void Save();
    IEnumerator SaveCO();
    void CopyTo(string newName);
    void Delete();
    void ResetAndSave();

    void Set(string k, object v);
    void SetSerialized<T>(string k, T v);
    object Get(string k);
    T GetSerialized<T>(string k);
    /// <summary>
    /// The where T : new() constraint requires a parameterless constructor, which lets this method
    /// build a fresh T.
    /// </summary>
    T GetSerializedOrNew<T>(string k) where T : new();

    IEnumerator ForceUploadToCloud();
}
