/*
 * Implements IPlatform on Steamworks.NET. Initialise checks the native binaries and quits the
 * application when Steam asks for a relaunch or when the native library cannot be loaded. It then
 * starts SteamAPI, hooks warning messages, adds a SteamAchievementsController to the
 * PlatformManager's object and starts Steam Input. Stat and achievement calls check that Steam is
 * enabled in config and forward to that controller. Update must run each frame to deliver Steam
 * callbacks, Destroy shuts the API down, and the rich presence methods write the key/value pairs
 * Steam uses to show the player's status.
 */
using Steamworks;
using UnityEngine;
using System;


namespace NetworkCode
{
    public class SteamPlatform : IPlatform
    {
        // Steam app id placeholder
        public static Steamworks.AppId_t AppId = new Steamworks.AppId_t(0u);
        /// <summary>
        /// Derived from AppId during static initialisation; IsMyGame compares it with the game id
        /// carried by each stats callback.
        /// </summary>
        public static Steamworks.CGameID GameId = new Steamworks.CGameID(AppId);

        /// <summary>
        /// Kept in a field so the delegate handed to native code stays referenced; the null check
        /// at registration installs the hook only once per platform object.
        /// </summary>
        private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

        [HideInInspector]
        public SteamAchievementsController achievementsController;
        
        public bool Initialise()
        {
            // A failed check is only logged, and only when verbose; initialisation carries on.
            if (!Steamworks.DllCheck.Test())
                if (DConfig.I.steamVerbose)
                    Debug.LogError(
                        "[Platform] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.");

            try
            {
                // RestartAppIfNecessary returns true when the game was not started through Steam
                // and Steam will relaunch it, so this copy quits and reports failure.
                if (Steamworks.SteamAPI.RestartAppIfNecessary(AppId))
                {
                    if (DConfig.I.steamVerbose) Debug.LogError("[Platform] Restart app as it was not launched from Steam!");
                    Application.Quit();
                    return false;
                }
            }
            catch (System.DllNotFoundException e)
            {
                // Raised by the first call into the native library when it cannot be found; the
                // application quits and Initialise returns false.
                if (DConfig.I.steamVerbose)
                    Debug.LogError(
                        $"[Platform] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n{e}");
                Application.Quit();
                return false;
            }

            // A false result here leaves PlatformManager.Initialized false, so the manager never
            // pumps or shuts down this platform.
            if (!Steamworks.SteamAPI.Init())
            {
                if (DConfig.I.steamVerbose)
                    Debug.LogError(
                        "[Platform] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.");
                return false;
            }

            if (m_SteamAPIWarningMessageHook == null)
            {
                m_SteamAPIWarningMessageHook = new Steamworks.SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
            }

            if (DConfig.I.steamVerbose)
            {
                var personaName = SteamFriends.GetPersonaName();
                Debug.Log("[Platform] Playing as " + personaName);
            }

            // Needs PlatformManager.Initialise to have set Instance before it calls this method.
            PlatformManager platformManager = PlatformManager.Instance;

            achievementsController = platformManager.gameObject.AddComponent<SteamAchievementsController>();
            // At this point PlatformManager.Initialized is still false, because the manager sets
            // it only from this method's return value. The controller's Initialise therefore
            // returns early here, and its own Update finishes the setup on a later frame.
            achievementsController.Initialise();

            InitSteamInput();
            if (DConfig.I.steamVerbose)
            {
                Debug.Log($"[Platform] Completed setup. STEAM? {GConfig.I.enableSteam}");
            }

            return true;
        }


        public static bool IsMyGame(ulong testGameId)
        {
            // Casts the CGameID to its 64-bit value so it can be compared with the raw id in a
            // callback.
            return (ulong)GameId == testGameId;
        }
        
        

        /// <summary>
        /// The severity is ignored; every message is logged as a warning.
        /// </summary>
        private static void SteamAPIDebugTextHook(int nSeverity, System.Text.StringBuilder pchDebugText)
        {
            //Steam Input API error messages will appear as SteamAPIDebugText
            Debug.LogWarning(pchDebugText);
        }

        void InitSteamInput()
        {
            SteamInput.Init(true);
        }

        public void Update()
        {
            // Dispatches queued Steam callbacks, including the stats callbacks registered by
            // SteamAchievementsController; without these calls they never fire.
            Steamworks.SteamAPI.RunCallbacks();
        }

        public void Destroy()
        {
            Steamworks.SteamAPI.Shutdown();
        }

        public bool IsOnSteamDeck()
        {
            if(Steamworks.SteamUtils.IsSteamRunningOnSteamDeck())
            {
                return true;
            }
            return false;
        }

        public string GetPersonaName()
        {
            return SteamFriends.GetPersonaName();
        }

        public Texture2D GetPlayerIcon()
        {
            // Fetches the small avatar of the local player's Steam id and converts it to a texture
            // through MySteamUtils.
            return MySteamUtils.GetSteamImageAsTexture2D(SteamFriends.GetSmallFriendAvatar(MySteamUtils.PlayerSteamId));
        }

        public string GetCurrentGameLanguage()
        {
            return SteamApps.GetCurrentGameLanguage();
        }

        public void RequestStats()
        {
            // The stats and achievement methods below all check this config flag first and only
            // log when Steam is off.
            if (GConfig.I.IsSteamEnabled() == false)
            {
                Debug.Log("[Steam] Cannot RequestStats. Steam not enabled.");
                return;
            }

            achievementsController.RequestStats();
        }
        
        public void RegisterStats()
        {
            if (GConfig.I.IsSteamEnabled() == false)
            {
                Debug.Log("[Steam] Cannot RegisterStats. Steam not enabled.");
                return;
            }

            achievementsController.RegisterStats();
        }

        public void ResetAllStats()
        {
            if (GConfig.I.IsSteamEnabled() == false)
            {
                Debug.Log("[Steam] Cannot ResetAllStats. Steam not enabled.");
                return;
            }

            achievementsController.ResetAllStats();
        }

        public void UnlockAchievement(AchievementData achievementData)
        {
            if (GConfig.I.IsSteamEnabled() == false)
            {
                Debug.Log("[Steam] Cannot UnlockAchievement. Steam not enabled.");
                return;
            }
            
            // The unlock is skipped when Initialise never reached the step that creates the
            // controller. The log below runs at error level whatever the verbosity.
            if (achievementsController != null)
            {
                Debug.LogError($"achievementsController COMPLETION FOR " + achievementData.definition.name);
                achievementsController.UnlockAchievement(achievementData);
            }
        }


        /// <summary>
        /// A separate SteamScoreKeeper, created together with this platform.
        /// </summary>
        IScoreKeeper scoreKeeper = new SteamScoreKeeper();
        public IScoreKeeper ScoreKeeper => scoreKeeper;

        #region - < SP-49 RICH PRESENCE > -

        public void SetInGameRichPresence(string elderName, int currentDay, string difficulty)
        {
            // steam_display picks the rich presence localization token; the other keys are values
            // that token can reference.
            SteamFriends.SetRichPresence("steam_display", "#Status_InGame");
            SteamFriends.SetRichPresence("elder", elderName);
            // Rich presence values are strings, so the day number is formatted here.
            SteamFriends.SetRichPresence("day", currentDay.ToString());
            SteamFriends.SetRichPresence("difficulty", difficulty);
        }

        public void SetMainMenuRichPresence()
        {
            // Only steam_display changes; the elder, day and difficulty keys keep whatever the
            // last in-game call set.
            SteamFriends.SetRichPresence("steam_display", "#Status_AtMainMenu");
        }

        #endregion - < /SP-49 RICH PRESENCE > -
    }
}
