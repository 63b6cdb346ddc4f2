/*
 * Keeps a game's saved values in five in-memory dictionaries (int, bool, string, float and
 * JSON-text values) and writes them as one JSON array to a per-slot file, optionally copying the
 * plain JSON to Steam Cloud as well. Initialise must run first, because it creates the stores;
 * after that, the Set and Get methods work only on memory until Save or SaveCO writes them out.
 * Save and Load run on the calling thread, while SaveCO and LoadCO are coroutines that hand
 * serialization, decryption and file reading to worker tasks and check them once per frame. When
 * cloud use is on, loading prefers the cloud copy and rewrites the local file from it, then parses
 * the JSON and replaces each store whose array entry is an object. On disk the JSON is encrypted
 * when that is enabled, then written as a BinaryFormatter-serialized string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using Cat;
using System.Linq;
using Debug = UnityEngine.Debug;
using NetworkCode;

/// <summary>
/// Holds state for one save key and slot at a time; changing the slot through the Force methods
/// switches which file every later load or save touches.
/// </summary>
public class JSONSaveSystem : ISaveSystem
{
    #region SAVE_SYSTEM

    /// <summary>
    /// Combined with slot to form ActualSaveKey, which names both the local file and the Steam
    /// Cloud file.
    /// </summary>
    private string saveKey;
    private int slot;
    private bool useEncryption;
    private bool useCloud;

    /// <summary>
    /// Encryption needs both the global GConfig switch and this instance's flag to be true; either
    /// one alone turns it off, and the same holds for USE_CLOUD_SAVES below.
    /// </summary>
    private bool USE_ENCRYPTION { get { return GConfig.I.useEncryption && useEncryption; } }
    private bool USE_CLOUD_SAVES { get { return GConfig.I.useCloudSaves && useCloud; } }

    /// <summary>
    /// The five stores are separate, so one key can sit in several at once; the save list always
    /// places them in the order int, bool, string, float, object-string, and loading reads them
    /// back by that position.
    /// </summary>
    private Dictionary<string, int> intValues;
    private Dictionary<string, bool> boolValues;
    private Dictionary<string, string> stringValues;
    private Dictionary<string, float> floatValues;

    /// <summary>
    /// Holds JSON text written by SetSerialized or SetStringObject; Get does not look here.
    /// </summary>
    private Dictionary<string, string> stringObjectValues;

    /// <summary>
    /// Set by ForceUploadToCloud so that the next LoadCO reads the local file instead of the cloud
    /// copy.
    /// </summary>
    private bool skipCloud;

    /// <summary>
    /// Builds fresh, empty stores, so any values held before are dropped; every Get, Set and save
    /// call depends on these dictionaries existing.
    /// </summary>
    public void Initialise(string saveKey, int slot, bool useEncryption, bool useCloud)
    {
        this.saveKey = saveKey;
        this.slot = slot;
        this.useEncryption = useEncryption;
        this.useCloud = useCloud;
        intValues = new Dictionary<string, int>();
        boolValues = new Dictionary<string, bool>();
        stringValues = new Dictionary<string, string>();
        floatValues = new Dictionary<string, float>();
        stringObjectValues = new Dictionary<string, string>();
    }

    /// <summary>
    /// Changes only the key; the stores keep their contents, so the next save writes them under the
    /// new key's file.
    /// </summary>
    public void ForceSaveKey(string saveKey)
    {
        this.saveKey = saveKey;
    }

    /// <summary>
    /// Load errors are only logged, so the slot still changes when loading fails. The stores are
    /// emptied first, so they then hold nothing of the previous slot.
    /// </summary>
    public void ForceSlotAndLoad(int slot)
    {
        Initialise(saveKey, slot, useEncryption, useCloud);
        try
        {
            Load();
        } catch(Exception ex)
        {
            Debug.Log("While force slot and loading, found exception " + ex.Message);
        }
    }

    /// <summary>
    /// Unlike ForceSlotAndLoad, this keeps the current stores, so a following Save writes the
    /// previous slot's values into the new slot's file.
    /// </summary>
    public void ForceSlotNoLoad(int slot)
    {
        this.slot = slot;
    }

    public int SaveSlot { get { return slot; } }
    /// <summary>
    /// Concatenates key and slot with no separator, e.g. saveKey "save" and slot 2 give "save2".
    /// </summary>
    public string ActualSaveKey { get { return $"{saveKey}{slot}"; } }


    ///////////////////////////////////////////////////////////////////////////////
    ///          INT
    ///////////////////////////////////////////////////////////////////////////////


    public void SetInt(string k, int v)
    {
        intValues[k] = v;
    }

    /// <summary>
    /// A missing key returns default_v without adding it, so HasKey stays false afterwards; the
    /// other getters follow the same rule.
    /// </summary>
    public int GetInt(string k, int default_v = 0)
    {
        if (intValues.TryGetValue(k, out int rst))
        {
            return rst;
        }
        return default_v;
    }

    /// <summary>
    /// Removes the key from every store.
    /// </summary>
    public void DeleteKey(string k)
    {
        if (intValues.ContainsKey(k))
            intValues.Remove(k);
        if (floatValues.ContainsKey(k))
            floatValues.Remove(k);
        if (boolValues.ContainsKey(k))
            boolValues.Remove(k);
        if (stringValues.ContainsKey(k))
            stringValues.Remove(k);
        stringObjectValues.Remove(k);
    }

    ///////////////////////////////////////////////////////////////////////////////
    ///          FLOAT
    ///////////////////////////////////////////////////////////////////////////////


    public void SetFloat(string k, float v)
    {
        floatValues[k] = v;
    }

    public float GetFloat(string k, float default_v = 0f)
    {
        if (!floatValues.TryGetValue(k, out float rst))
        {
            return default_v;
        }
        return rst;
    }

    ///////////////////////////////////////////////////////////////////////////////
    ///          BOOL
    ///////////////////////////////////////////////////////////////////////////////

    public void SetBool(string k, bool v)
    {
        boolValues[k] = v;
    }

    public bool GetBool(string k, bool default_v = false)
    {
        if (!boolValues.TryGetValue(k, out bool rst))
        {
            return default_v;
        }
        return rst;
    }

    ///////////////////////////////////////////////////////////////////////////////
    ///          STRING
    ///////////////////////////////////////////////////////////////////////////////

    public void SetString(string k, string v)
    {
        stringValues[k] = v;
    }

    public string GetString(string k, string default_v = "")
    {
        if (!stringValues.TryGetValue(k, out string rst))
        {
            return default_v;
        }
        return rst;
    }

    ///////////////////////////////////////////////////////////////////////////////
    ///          STRING from object
    ///////////////////////////////////////////////////////////////////////////////

    public void SetStringObject(string k, string v)
    {
        stringObjectValues[k] = v;
    }

    public string GetStringObject(string k, string default_v = "")
    {
        if (!stringObjectValues.TryGetValue(k, out string rst))
        {
            return default_v;
        }
        return rst;
    }

    /// <summary>
    /// True when the key is in any of the five stores, including the object-string store that Get
    /// ignores.
    /// </summary>
    public bool HasKey(string k)
    {
        return boolValues.ContainsKey(k)
            || intValues.ContainsKey(k)
            || stringValues.ContainsKey(k)
            || floatValues.ContainsKey(k)
            || stringObjectValues.ContainsKey(k)
            ;
    }
    #endregion

    #region FILE_IO
    /// <summary>
    /// Because this is true, SavePath and ZipSavePath resolve directly under persistentDataPath;
    /// the "/Steam/" folder is only used when ToPath is called with false.
    /// </summary>
    private const bool oldPathMode = true;

    public string OldSavePath
    {
        get
        {
            return ToPath(SaveFileName, true);
        }
    }

    public string SavePath
    {
        get
        {
            return ToPath(SaveFileName, oldPathMode);
        }
    }

    public string ZipSavePath
    {
        get
        {
            return ToPath(ZipSaveFileName, oldPathMode);
        }
    }

    /// <summary>
    /// With oldmode true, "save2.age" becomes persistentDataPath + "/save2.age"; with false it
    /// becomes persistentDataPath + "/Steam/save2.age".
    /// </summary>
    public string ToPath(string n, bool oldmode = oldPathMode)
    {
        if(oldmode)
            return UnityEngine.Application.persistentDataPath + "/" + n;
        return UnityEngine.Application.persistentDataPath + "/Steam/" + n;
    }

    /// <summary>
    /// Also the file name used in Steam Cloud, so the local and cloud copies of a slot share one
    /// name, e.g. "save2.age".
    /// </summary>
    private string SaveFileName
    {
        get
        {
            return this.ActualSaveKey + ".age";
        }
    }

    private string ZipSaveFileName
    {
        get
        {
            return this.ActualSaveKey + ".zge";
        }
    }
    #endregion

    #region SAVE_LOAD
    /// <summary>
    /// Produces the same JSON array shape that Save writes, but serializes the live dictionaries
    /// and does no encryption or file writing.
    /// </summary>
    public string ContentsToJSON()
    {
        List<object> saveList = new List<object>();
        saveList.Add(intValues);
        saveList.Add(boolValues);
        saveList.Add(stringValues);
        saveList.Add(floatValues);
        saveList.Add(stringObjectValues);
        return Serialize(saveList);
    }
    #endregion

    #region JSON
    static Newtonsoft.Json.JsonSerializerSettings defaultSettings = new Newtonsoft.Json.JsonSerializerSettings
    {
        Formatting = Newtonsoft.Json.Formatting.None
    };
    static Newtonsoft.Json.JsonSerializer serializer = Newtonsoft.Json.JsonSerializer.Create(defaultSettings);
    #endregion
    /// <summary>
    /// Checks only the local file; a copy that exists only in Steam Cloud is not seen here.
    /// </summary>
    public bool ExistsFile()
    {
        return File.Exists(SavePath);
    }

    /// <summary>
    /// Reloads the stores from the local file, then saves them, which sends that local state to
    /// Steam Cloud in place of whatever the cloud held.
    /// </summary>
    public IEnumerator ForceUploadToCloud()
    {
        // Only LoadCO checks this flag, and it clears the flag once checked.
        skipCloud = true;
        Game.I.loadingMessage.ShowLoading("Reloading from local " + SaveFileName);
        yield return LoadCO();
        skipCloud = false;
        Game.I.loadingMessage.ShowLoading("Force uploading to Cloud " + SaveFileName);
        yield return SaveCO();
    }

    /// <summary>
    /// Coroutine version of Load: same steps and results, but file reading, decryption and parsing
    /// run on worker tasks while the caller yields each frame; parse failures are logged and the
    /// load stops instead of throwing.
    /// </summary>
    public IEnumerator LoadCO()
    {
        string decryptedJson = string.Empty;

        // Since this is an iterator, the throw happens when the coroutine first runs, not when
        // LoadCO is called.
        if (DConfig.I.fakeCloudError)
        {
            throw new Exception("FAKE CLOUD ERROR");
        }

        // Try downloading latest file from steam cloud
        if (!skipCloud && GConfig.I.enableSteam && USE_CLOUD_SAVES && PlatformManager.Initialized && SteamRemoteStorage.IsCloudEnabledForAccount() && SteamRemoteStorage.IsCloudEnabledForApp())
        {
            // The cloud step runs only when Steam is enabled, cloud saves are on for both config
            // and instance, the platform is initialized and Steam reports cloud as enabled for the
            // account and the app.
            if (SteamRemoteStorage.FileExists(SaveFileName))
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Cloud] Retrieving save file from Steam Cloud for key '" + saveKey + "'");

                // Reads the whole cloud file into a buffer sized from GetFileSize, then decodes it
                // as ASCII; the log shows at most its first 50 characters.
                int fileSize = SteamRemoteStorage.GetFileSize(SaveFileName);
                byte[] filedata = new byte[fileSize];
                SteamRemoteStorage.FileRead(SaveFileName, filedata, fileSize);
                string cloudResult = System.Text.Encoding.ASCII.GetString(filedata);
                Debug.Log($"Data loaded (size {cloudResult.Length}): \n{cloudResult.Substring(0, Math.Min(50, cloudResult.Length))}");

                // A non-empty cloud text makes the local-read branch below skip, so the cloud copy
                // wins over the local file.
                decryptedJson = cloudResult; // This comes in plain text
                string encryptedJson = decryptedJson;

                // The local file holds encrypted text when encryption is on, so the plain cloud
                // JSON is run through EncryptDecrypt before it replaces the local copy.
                if (USE_ENCRYPTION)
                {
                    Pointer<string> res = new Pointer<string>();
                    yield return EncryptDecryptAsync(res, decryptedJson);
                    encryptedJson = res.reference;
                }

                // Rewrites the local file from the cloud, so the ExistsFile check below passes
                // whenever a cloud file was found and the write worked.
                WriteFile(SavePath, encryptedJson);
            }
            else
            {
                if (DConfig.I.steamVerbose) Cat.Debug.LogWarning("[Cloud] No save file found from Steam Cloud for key '" + saveKey + "'");
            }
        }
        else
        {
            // Reports only the first failing reason in this order; if only GConfig.I.enableSteam
            // is false, none of the tested reasons match and the UNKNOWN REASON line is logged.
            if (DConfig.I.steamVerbose)
            {
                if (!USE_CLOUD_SAVES) Cat.Debug.LogWarning("[Cloud] No cloud loading - use cloud saves false");
                else if(!PlatformManager.Initialized) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam not initialized");
                else if(!SteamRemoteStorage.IsCloudEnabledForAccount()) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam cloud not enabled for account");
                else if(!SteamRemoteStorage.IsCloudEnabledForApp()) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam cloud not enabled for app");
                else if(skipCloud) Debug.LogWarning("[Cloud] No cloud loading - SKIP CLOUD");
                else Cat.Debug.LogWarning("[Cloud] No cloud loading - UNKNOWN REASON");
            }
        }
        // Cleared here, so a load that throws below does not leave later loads skipping the cloud.
        skipCloud = false;


        // Throws even when cloud text was already read but the local write failed, because this
        // check looks only at the local file.
        if (!ExistsFile())
        {
            if (DConfig.I.savedStateVerbose) Debug.Log("[Save] No load state existing for key " + ActualSaveKey + "! Reset and save.");
            throw new FileNotFoundException();
        }

        // We still haven't got a json file. Read it from the local file
        if (string.IsNullOrEmpty(decryptedJson))
        {
            // The path is computed on the main thread before the task starts, so the worker only
            // receives a plain string.
            var path = SavePath;
            var asyncReadFileTask = Task<string>.Factory.StartNew(() => AsyncReadFile(path));

            // Each yield waits one frame, so the game keeps running while the file is read.
            while (!asyncReadFileTask.IsCompleted)
            {
                yield return null;
            }

            if (!asyncReadFileTask.IsCompletedSuccessfully)
            {
                Debug.LogError($"Task failed or canceled: {asyncReadFileTask.Exception.InnerExceptions[0]}");
            }

            var encryptedJson = asyncReadFileTask.Result;
            decryptedJson = encryptedJson;

            if (USE_ENCRYPTION)
            {
                Pointer<string> res = new Pointer<string>();
                yield return EncryptDecryptAsync(res, encryptedJson);
                decryptedJson = res.reference;
            }

            // Trimming removes leading and trailing whitespace left after decryption before
            // Sanitize looks for the brackets.
            decryptedJson = decryptedJson.Trim();
        }

        // In save-testing mode, the text is replaced by a hand-edited file read as plain text,
        // after the normal load and the existence check.
        if (FileTester.I != null && FileTester.I.IsTestingSavegame && FileTester.I.LoadFromDecryptedManual)
        {
            decryptedJson = ReadFile(ToPath(ActualSaveKey + "_decrypted_manual"), false);
        }

        // An empty result, for example when ReadFile failed and returned an empty string with
        // encryption off, ends the coroutine with every store unchanged.
        decryptedJson = Sanitize(decryptedJson);
        if (decryptedJson.IsNullOrEmpty())
        {
            Debug.LogWarning("Empty decrypted json. No data to be loaded.");
            yield break;
        }

        // Parsing runs on a worker thread; the JSON string is captured by the lambda and not
        // changed after this point.
        Task<List<object>> deserializeTask = Task<List<object>>.Factory.StartNew(() => AsyncDeserialize(decryptedJson));

        while (!deserializeTask.IsCompleted)
        {
            yield return null;
        }
        // A parse failure leaves all stores as they were, because nothing has been cleared yet.
        if (!deserializeTask.IsCompletedSuccessfully)
        {
            Debug.LogError($"Task failed or canceled: {deserializeTask.Exception.InnerExceptions[0]}");
            yield break;
        }

        var loadList = deserializeTask.Result;
        
        //File testing
        if (FileTester.I != null && FileTester.I.IsTestingSavegame)
        {
            // Keeps the decrypted JSON next to the save for inspection; both copies go through
            // WriteFile, so they are BinaryFormatter-wrapped.
            WriteFile(this.ToPath(ActualSaveKey + "_decrypted_load"), decryptedJson);
            WriteFile(this.ToPath(ActualSaveKey + "_decrypted_manual"), decryptedJson);
        }

        // A top-level JSON value that is not an array, such as an object, makes Deserialize return
        // null and ends here.
        if (loadList == null)
        {
            throw new Exception("Deserialized save list found NULL");
        }

        try
        {
            Dictionary<string, object> dict;
            // Each entry is only used when it is a Dictionary<string, object>; any other value,
            // including null, leaves that store with its old contents, and a list shorter than
            // five entries throws on the index.
            dict = loadList[0] as Dictionary<string, object>;
            if (dict != null)
            {
                intValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    // Whole JSON numbers come back from the parser as long, so the value is
                    // unboxed as long first and then narrowed to int.
                    intValues[kvp.Key] = (int)(long)kvp.Value;
                }
            }

            dict = loadList[1] as Dictionary<string, object>;
            if (dict != null)
            {
                boolValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    boolValues[kvp.Key] = (bool)kvp.Value;
                }
            }

            dict = loadList[2] as Dictionary<string, object>;
            if (dict != null)
            {
                stringValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    stringValues[kvp.Key] = (string)kvp.Value;
                }
            }

            dict = loadList[3] as Dictionary<string, object>;
            if (dict != null)
            {
                floatValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    // The parser returns a whole number such as 3 as long and a number with a
                    // fraction such as 2.5 as double, so both boxed types are unboxed correctly
                    // before converting to float.
                    if (kvp.Value is long)
                    {
                        floatValues[kvp.Key] = (float)(long)kvp.Value;
                    }
                    else
                    {
                        floatValues[kvp.Key] = (float)(double)kvp.Value;
                    }
                }
            }

            dict = loadList[4] as Dictionary<string, object>;
            if (dict != null)
            {
                stringObjectValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    stringObjectValues[kvp.Key] = (string)kvp.Value;
                }
            }
        }
        catch (Exception e)
        {
            // Stores are cleared one after another, so an exception part way through leaves
            // earlier stores holding new data and later ones holding old data.
            Debug.LogError($"FORCING A CLEANUP - Exception while loading in JSONSaveSystem:\n{e.Message}");
            throw e;
        }

        if(DConfig.I.savedStateVerbose) Debug.Log("[Save] Loaded state for key '" + ActualSaveKey + "'");
    }

    /// <summary>
    /// An iterator cannot return a value or have out parameters, so the result is passed back
    /// through the Pointer&lt;string&gt;, which the caller reads after yielding this coroutine; the
    /// same EncryptDecrypt call serves for both encrypting and decrypting.
    /// </summary>
    private IEnumerator EncryptDecryptAsync(Pointer<string> encryptDecryptResult, string encryptedJson)
    {
        Task<string> encryptDecryptTask = Task<string>.Factory.StartNew(() => EncryptorDecryptor.EncryptDecrypt(encryptedJson));

        while (!encryptDecryptTask.IsCompleted)
        {
            yield return null;
        }

        if (!encryptDecryptTask.IsCompletedSuccessfully)
        {
            Debug.LogError($"Task failed or canceled: {encryptDecryptTask.Exception.InnerExceptions[0]}");
        }

        // Hands back the task result after the wait, so callers read res.reference only once this
        // coroutine has finished.
        encryptDecryptResult.Set(encryptDecryptTask.Result);
    }

    /// <summary>
    /// Runs on a worker task; the wrapped message carries the parser's full exception text, which
    /// LoadCO logs from the task's exception.
    /// </summary>
    private List<object> AsyncDeserialize(string decryptedJson)
    {
        try
        {
            return Deserialize<List<object>>(decryptedJson);
        }
        catch (Exception ex)
        {
            throw new Exception($"Could not parse saved JSON file: {ex}");
        }
    }

    /// <summary>
    /// Runs on a worker task for SaveCO; any failure surfaces through the task, and SaveCO then
    /// writes nothing.
    /// </summary>
    private string AsyncSerialize(List<object> items)
    {
        try
        {

            return Serialize(items);
        }
        catch (Exception ex)
        {
            throw new Exception($"Could not serialize JSON file: {ex}");
        }
    }

    /// <summary>
    /// Worker-task wrapper around ReadFile; a read failure returns an empty string instead of
    /// faulting the task.
    /// </summary>
    private string AsyncReadFile(string savePath)
    {
        return ReadFile(savePath);
    } 
    /// <summary>
    /// Synchronous load: takes the cloud copy when cloud use is enabled, otherwise reads and
    /// decrypts the local file, then replaces each store from the parsed array. It ignores
    /// skipCloud, and a missing local file or unparseable JSON makes it throw.
    /// </summary>
    public void Load()
    {
        string decryptedJson = string.Empty;

        if (DConfig.I.fakeCloudError)
        {
            throw new Exception("FAKE CLOUD ERROR");
        }

        // Try downloading latest file from steam cloud
        if (GConfig.I.enableSteam && USE_CLOUD_SAVES && PlatformManager.Initialized && SteamRemoteStorage.IsCloudEnabledForAccount() && SteamRemoteStorage.IsCloudEnabledForApp())
        {
            // When cloud conditions hold but no cloud file exists, decryptedJson stays empty and
            // the local file is used instead.
            if (SteamRemoteStorage.FileExists(SaveFileName))
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Cloud] Retrieving save file from Steam Cloud for key '" + saveKey + "'");

                int fileSize = SteamRemoteStorage.GetFileSize(SaveFileName);
                byte[] filedata = new byte[fileSize];
                SteamRemoteStorage.FileRead(SaveFileName, filedata, fileSize);
                string cloudResult = System.Text.Encoding.ASCII.GetString(filedata);
                Debug.Log($"Data loaded (size {cloudResult.Length}): \n{cloudResult.Substring(0, Math.Min(50, cloudResult.Length))}");

                decryptedJson = cloudResult; // This comes in plain text
                string encryptedJson = decryptedJson;

                if (USE_ENCRYPTION)
                {
                    // Encrypts the plain cloud text here, before it is written, so the local file
                    // matches what a normal save would store.
                    encryptedJson = EncryptorDecryptor.EncryptDecrypt(decryptedJson);
                }

                WriteFile(SavePath, encryptedJson);
            }
            else
            {
                if (DConfig.I.steamVerbose) Cat.Debug.LogWarning("[Cloud] No save file found from Steam Cloud for key '" + saveKey + "'");
            }
        }
        else
        {
            if (DConfig.I.steamVerbose)
            {
                if (!USE_CLOUD_SAVES) Cat.Debug.LogWarning("[Cloud] No cloud loading - use cloud saves false");
                else if (!PlatformManager.Initialized) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam not initialized");
                else if (!SteamRemoteStorage.IsCloudEnabledForAccount()) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam cloud not enabled for account");
                else if (!SteamRemoteStorage.IsCloudEnabledForApp()) Cat.Debug.LogWarning("[Cloud] No cloud loading - steam cloud not enabled for app");
                else Cat.Debug.LogWarning("[Cloud] No cloud loading - UNKNOWN REASON");
            }
        }


        // A missing local file throws FileNotFoundException; ForceSlotAndLoad catches this and
        // keeps the cleared stores.
        if (!ExistsFile())
        {
            if(DConfig.I.savedStateVerbose) Debug.Log("[Save] No load state existing for key " + ActualSaveKey + "! Reset and save.");
            throw new FileNotFoundException();
        }

        // We still haven't got a json file. Read it from the local file
        if (string.IsNullOrEmpty(decryptedJson))
        {
            // Reads the BinaryFormatter-wrapped string; with encryption on, the same
            // EncryptDecrypt call reverses the stored encryption.
            var encryptedJson = ReadFile(SavePath);
            decryptedJson = encryptedJson;

            if (USE_ENCRYPTION)
            {
                decryptedJson = EncryptorDecryptor.EncryptDecrypt(encryptedJson);
            }
            decryptedJson = decryptedJson.Trim();
        }

        // Like the coroutine, this override replaces whatever was loaded with a hand-edited
        // plain-text file while testing.
        if(FileTester.I != null && FileTester.I.IsTestingSavegame && FileTester.I.LoadFromDecryptedManual)
        {
            decryptedJson = ReadFile(ToPath(ActualSaveKey + "_decrypted_manual"), false);
        }

        // Stops with a warning and leaves the stores untouched when the text is empty after
        // sanitizing.
        decryptedJson = Sanitize(decryptedJson);
        if (decryptedJson.IsNullOrEmpty())
        {
            Debug.LogWarning("Empty decrypted json. No data to be loaded.");
            return;
        }

        List<object> loadList;

        try
        {
            // Parse errors are rethrown with the parser's message included; the stores have not
            // been touched at this point.
            loadList = Deserialize<List<object>>(decryptedJson);
        }
        catch (Exception ex)
        {
            throw new Exception($"Could not parse saved JSON file: {ex}");
        }

        // File testing
        if(FileTester.I != null && FileTester.I.IsTestingSavegame)
        {
            WriteFile(ToPath(ActualSaveKey + "_decrypted_load"), decryptedJson);
            WriteFile(ToPath(ActualSaveKey + "_decrypted_manual"), decryptedJson);
        }

        // The message names the save file, so the failing slot can be identified.
        if (loadList == null)
        {
            throw new Exception("Deserialized save list found NULL for " + SaveFileName);
        }

        // Stores are refilled in the fixed list order int, bool, string, float, object-string that
        // Save writes.
        try
        {
            Dictionary<string, object> dict;
            dict = loadList[0] as Dictionary<string, object>;
            if (dict != null)
            {
                intValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    intValues[kvp.Key] = (int)(long)kvp.Value;
                }
            }

            dict = loadList[1] as Dictionary<string, object>;
            if (dict != null)
            {
                boolValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    boolValues[kvp.Key] = (bool)kvp.Value;
                }
            }

            dict = loadList[2] as Dictionary<string, object>;
            if (dict != null)
            {
                stringValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    stringValues[kvp.Key] = (string)kvp.Value;
                }
            }

            dict = loadList[3] as Dictionary<string, object>;
            if (dict != null)
            {
                floatValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    if (kvp.Value is long)
                    {
                        floatValues[kvp.Key] = (float)(long)kvp.Value;
                    }
                    else
                    {
                        floatValues[kvp.Key] = (float)(double)kvp.Value;
                    }
                }
            }

            dict = loadList[4] as Dictionary<string, object>;
            if (dict != null)
            {
                stringObjectValues.Clear();
                foreach (KeyValuePair<string, object> kvp in dict)
                {
                    stringObjectValues[kvp.Key] = (string)kvp.Value;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError($"FORCING A CLEANUP - Exception while loading in JSONSaveSystem:\n{e.Message}");
            throw e;
        }

        if (DConfig.I.savedStateVerbose) Debug.Log("[Save] Loaded state for key '" + ActualSaveKey + "'");
    }

    /// <summary>
    /// Uses MiniJSON, not the Newtonsoft serializer; a result of another type becomes null through
    /// the as cast.
    /// </summary>
    private T Deserialize<T>(string decryptedJson) where T : class
    {
        return MiniJSON.Json.Deserialize(decryptedJson) as T;
    }

    /// <summary>
    /// Keeps only the text from the first '[' to the last ']', dropping anything around the array;
    /// text with no brackets is returned unchanged.
    /// </summary>
    private string Sanitize(string decryptedJson)
    {
        var startIndex = decryptedJson.IndexOf('[');
        var endIndex = decryptedJson.LastIndexOf(']');

        // Something weird happened, I did not find the list
        if (startIndex == -1 || endIndex == -1)
        {
            return decryptedJson;
        }

        // For "  [1,2]\n", startIndex is 2 and endIndex is 6, so newLength is 5 and the result is
        // "[1,2]".
        var newLength = endIndex - startIndex + 1;
        var cleanJson = decryptedJson.Substring(startIndex, newLength);
        return cleanJson;
    }

    /// <summary>
    /// Reads and decrypts the local file only to log it (the first 50 characters, then the whole
    /// text); it changes no state.
    /// </summary>
    public void TestReadJSON()
    {
        string encryptedJson = ReadFile(SavePath);
        string decryptedJson = encryptedJson;

        if (USE_ENCRYPTION)
        {
            decryptedJson = EncryptorDecryptor.EncryptDecrypt(encryptedJson);
        }

        Debug.Log("LOCAL - Data loaded: \n" + decryptedJson.Substring(0, Math.Min(50, decryptedJson.Length)));
        Debug.Log(decryptedJson);
    }

    /// <summary>
    /// With binary true, the file must hold a string written by WriteFile through BinaryFormatter;
    /// with false, it is read as raw text. Any failure is logged, reported and returned as an empty
    /// string, not thrown.
    /// </summary>
    public static string ReadFile(string path, bool binary = true)
    {
        try
        {
            if(!binary)
                return System.IO.File.ReadAllText(path);

            using (Stream stream = File.OpenRead(path))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                // The binder refuses every type it is asked to resolve, and the cast below expects
                // the single string that WriteFile stores.
                bformatter.Binder = new StringOnlyBinder();
                return (string)bformatter.Deserialize(stream);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception: " + e.Message);
            Game.I.bugReportHandler.SendErrorReport("Error while loading at " + path, true);
            return string.Empty;
        }
    }

    /// <summary>
    /// Throws SerializationException for every type it is asked to bind, which ReadFile's catch
    /// turns into an empty result.
    /// </summary>
    private sealed class StringOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    /// <summary>
    /// Writes the string as a BinaryFormatter stream, replacing any existing file, unless
    /// appendToTextFile asks for raw text appended to the file; errors are logged and optionally
    /// reported, never thrown, so callers are not told of a failed write.
    /// </summary>
    public static void WriteFile(string path, string contents, bool sendErrorReport = true, bool appendToTextFile = false)
    {
        FileStream file = null;
        try
        {
            // Append to text file
            if (appendToTextFile)
            {
                // Appends raw text with no BinaryFormatter wrapping, so ReadFile can read the
                // result only with binary false.
                System.IO.File.AppendAllText(path, contents);
                return;
            }

            using (file = File.Open(path, FileMode.Create, FileAccess.Write))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                bformatter.Serialize(file, contents);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception while writing at path " + path + ": " + e.Message);

            if (sendErrorReport)
            {
                Game.I.bugReportHandler.SendErrorReport("Error while saving at " + path, true);
            }
        }
        finally
        {
            file?.Close();
        }
    }

    /// <summary>
    /// Coroutine version of Save: serializes copies of the stores on a worker task, writes the
    /// plain JSON to Steam Cloud when enabled, then writes the local file, encrypted when
    /// encryption is on.
    /// </summary>
    public IEnumerator SaveCO()
    {
        // Copies, because the worker thread serializes them while the game goes on setting values.
        List<object> saveList = new List<object>();
        saveList.Add(new Dictionary<string, int>(intValues));
        saveList.Add(new Dictionary<string, bool>(boolValues));
        saveList.Add(new Dictionary<string, string>(stringValues));
        saveList.Add(new Dictionary<string, float>(floatValues));
        saveList.Add(new Dictionary<string, string>(stringObjectValues));

        Debug.LogError(string.Format("SAVING JSON  {0} - {1} {2} {3} {4} {5}",
            $"{SaveFileName}",
            intValues.Count(),
            boolValues.Count(),
            stringValues.Count(),
            floatValues.Count(),
            stringObjectValues.Count()
            ));


        // The copies are serialized on a worker thread.
        Task<string> serializeTask = Task<string>.Factory.StartNew(() => AsyncSerialize(saveList));

        while (!serializeTask.IsCompleted)
        {
            yield return null;
        }

        // On a serialization failure nothing is written, to either the cloud or the local file.
        if (!serializeTask.IsCompletedSuccessfully)
        {
            Debug.LogError($"Task failed or canceled: {serializeTask.Exception.InnerExceptions[0]}");
            yield break;
        }

        var decryptedJson = serializeTask.Result;

        // Save to steam cloud asap, before encrypting
        if (USE_CLOUD_SAVES && PlatformManager.Initialized && SteamRemoteStorage.IsCloudEnabledForAccount() && SteamRemoteStorage.IsCloudEnabledForApp())
        {
            // The cloud copy is the plain JSON encoded as ASCII, which is why LoadCO decodes cloud
            // data as ASCII and treats it as unencrypted.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(decryptedJson);

            if (!SteamRemoteStorage.FileWrite(SaveFileName, bytes, bytes.Length))
            {
                if(DConfig.I.steamVerbose) Debug.LogWarning("[Cloud] Could not save to Steam Cloud for key " + saveKey);
            }
            else
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Cloud] Saved file to Steam Cloud for key " + saveKey);
            }
        }
        else
        {
            if (DConfig.I.steamVerbose)
            {
                if(!USE_CLOUD_SAVES) Debug.LogWarning("[Cloud] No cloud saving - use cloud saves false");
                else if(!PlatformManager.Initialized) Debug.LogWarning("[Cloud] No cloud saving - steam not initialized");
                else if(!SteamRemoteStorage.IsCloudEnabledForAccount()) Debug.LogWarning("[Cloud] No cloud saving - steam cloud not enabled for account");
                else if(!SteamRemoteStorage.IsCloudEnabledForApp()) Debug.LogWarning("[Cloud] No cloud saving - steam cloud not enabled for app");
                else Debug.LogWarning("[Cloud] No cloud saving - UNKNOWN REASON");
            }
        }


        // Trimming happens after the cloud write, so only the local copy is trimmed.
        decryptedJson = decryptedJson.Trim();

        // Encrypt
        var encryptedJson = decryptedJson;
        // Only unencrypted output is sanitized; the encrypted text is written exactly as
        // EncryptDecrypt returned it.
        if (USE_ENCRYPTION)
        {
            Pointer<string> res = new Pointer<string>();
            yield return EncryptDecryptAsync(res, decryptedJson);
            encryptedJson = res.reference;
            
        }
        else
        {
            encryptedJson = Sanitize(encryptedJson);
        }

        if (DConfig.I.savedStateVerbose) Debug.Log("[Save] Saving state for key '" + ActualSaveKey + "'");

        // The local write comes last, so a failed cloud write still leaves an up-to-date local
        // file.
        WriteFile(SavePath, encryptedJson);
    }

    /// <summary>
    /// Synchronous save with the same steps as SaveCO; it serializes the live dictionaries directly
    /// because nothing else runs during the call.
    /// </summary>
    public void Save()
    {
        List<object> saveList = new List<object>();
        saveList.Add(intValues);
        saveList.Add(boolValues);
        saveList.Add(stringValues);
        saveList.Add(floatValues);
        saveList.Add(stringObjectValues);

        Debug.LogError(string.Format("SAVING JSON  {0} - {1} {2} {3} {4} {5}",
            $"{SaveFileName}",
            intValues.Count(),
            boolValues.Count(),
            stringValues.Count(),
            floatValues.Count(),
            stringObjectValues.Count()
            ));


        // MiniJSON turns the list of five dictionaries into one JSON array of five objects.
        var decryptedJson = Serialize(saveList);

        // Save to steam cloud asap, before encrypting
        if (USE_CLOUD_SAVES && PlatformManager.Initialized && SteamRemoteStorage.IsCloudEnabledForAccount() && SteamRemoteStorage.IsCloudEnabledForApp())
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(decryptedJson);

            if (!SteamRemoteStorage.FileWrite(SaveFileName, bytes, bytes.Length))
            {
                if (DConfig.I.steamVerbose) Debug.LogWarning("[Cloud] Could not save to Steam Cloud for key " + saveKey);
            }
            else
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Cloud] Saved file to Steam Cloud for key " + saveKey);
            }
        }
        else
        {
            if (DConfig.I.steamVerbose)
            {
                if (!USE_CLOUD_SAVES) Debug.LogWarning("[Cloud] No cloud saving - use cloud saves false");
                else if (!PlatformManager.Initialized) Debug.LogWarning("[Cloud] No cloud saving - steam not initialized");
                else if (!SteamRemoteStorage.IsCloudEnabledForAccount()) Debug.LogWarning("[Cloud] No cloud saving - steam cloud not enabled for account");
                else if (!SteamRemoteStorage.IsCloudEnabledForApp()) Debug.LogWarning("[Cloud] No cloud saving - steam cloud not enabled for app");
                else Debug.LogWarning("[Cloud] No cloud saving - UNKNOWN REASON");
            }
        }


        decryptedJson = decryptedJson.Trim();

        // Encrypt
        var encryptedJson = decryptedJson;
        // With encryption off the local file holds sanitized plain JSON, which Load also accepts
        // because it only decrypts when USE_ENCRYPTION is set.
        if (USE_ENCRYPTION)
        {
            encryptedJson = EncryptorDecryptor.EncryptDecrypt(decryptedJson);
        }
        else
        {
            encryptedJson = Sanitize(encryptedJson);
        }

        if (DConfig.I.savedStateVerbose) Debug.Log("[Save] Saving state for key '" + ActualSaveKey + "'");

        WriteFile(SavePath, encryptedJson);
    }

    /// <summary>
    /// Serializes with MiniJSON, the same library Deserialize reads back with.
    /// </summary>
    private string Serialize<T>(T saveList)
    {
        return MiniJSON.Json.Serialize(saveList);
    }

    /// <summary>
    /// Copies only the local file, overwriting any existing file at destination; the destination
    /// always gets ".age" appended to newName.
    /// </summary>
    public void CopyTo(string newName)
    {
        string destination = this.ToPath(newName) + ".age";
        System.IO.File.Copy(SavePath, destination, true);
        Debug.Log("Copied from " + SavePath + "\nto " + destination);
    }

    /// <summary>
    /// Empties every store and saves at once, so both the local file and, when cloud saves are on,
    /// the cloud copy end up holding five empty objects.
    /// </summary>
    public void ResetAndSave()
    {
        Debug.LogWarning("RESETTING SAVE FILE " + SavePath);
        this.intValues.Clear();
        this.boolValues.Clear();
        this.stringValues.Clear();
        this.floatValues.Clear();
        this.stringObjectValues.Clear();
        Save();
    }

    /// <summary>
    /// Removes only the local file; with cloud saves on, the next Load finds the cloud copy and
    /// writes the local file again.
    /// </summary>
    public void Delete()
    {
        if (File.Exists(SavePath))
            File.Delete(SavePath);
    }

    ///////////////////////////////////////////////////////////////////////////////
    ///          Generic set and get, must check type
    ///////////////////////////////////////////////////////////////////////////////

    public void Set(string k, object v)
    {
        // Type checks run in order int, bool, string, float; any other type, including long or
        // double, is JSON-encoded with Unity's JsonUtility and stored in the string store, not the
        // object-string store.
        if (v is int) SetInt(k, (int)v);
        else if (v is bool) SetBool(k, (bool)v);
        else if (v is string) SetString(k, (string)v);
        else if (v is float) SetFloat(k, (float)v);
        else
        {
            var tojson = JsonUtility.ToJson(v);
            SetString(k, tojson);
        }
    }

    /// <summary>
    /// Looks in the int, bool, string and float stores in that order, so a key present in several
    /// stores returns its int value first; keys held only in the object-string store are not found.
    /// </summary>
    public object Get(string k)
    {
        if (intValues.ContainsKey(k))
        {
            return GetInt(k);
        }
        else if (boolValues.ContainsKey(k))
        {
            return GetBool(k);
        }
        else if (stringValues.ContainsKey(k))
        {
            return GetString(k);
        }
        else if (floatValues.ContainsKey(k)) return GetFloat(k);
        // Unknown keys log an error and return the boxed int 0, so callers cannot tell a missing
        // key from a stored zero.
        Debug.LogError("Could not get type of " + k + ". Fallback to a default INT");
        return 0;
    }

    /// <summary>
    /// Stores Unity JsonUtility text in the object-string store, where GetSerialized and
    /// GetSerializedOrNew read it.
    /// </summary>
    public void SetSerialized<T>(string k, T v)
    {
        var tojson = JsonUtility.ToJson(v);
        SetStringObject(k, tojson);
    }

    /// <summary>
    /// A missing key passes the getter's default string to FromJson; a null result becomes
    /// default(T).
    /// </summary>
    public T GetSerialized<T>(string k)
    {
        string json = GetStringObject(k);
        var instance = JsonUtility.FromJson<T>(json);
        if (instance == null) return default(T);
        return instance;
    }

    /// <summary>
    /// Same lookup as GetSerialized, but a null result becomes a new T instead of default(T).
    /// </summary>
    public T GetSerializedOrNew<T>(string k) where T : new()
    {
        string json = GetStringObject(k);
        var instance = JsonUtility.FromJson<T>(json);
        if (instance == null) return new T();
        return instance;
    }
}
