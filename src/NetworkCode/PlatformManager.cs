/*
 * Owns the active IPlatform and guards access to it with an initialisation flag. Initialise stops
 * early when Steam is disabled in config, or in the editor without enableSteamInEditor; Instance
 * then stays unset and the flag stays false. Otherwise it swaps in FakePlatform when PlatformType
 * is Fake, publishes this object as Instance and records the platform's own Initialise result.
 * Update pumps the platform only once it is initialised and Game.Ready is true, and OnDestroy
 * shuts it down and clears the flag.
 */
using UnityEngine;

namespace NetworkCode
{
    public class PlatformManager : MonoBehaviour
    {
        public static PlatformManager Instance;
        public PlatformType PlatformType = PlatformType.Steam;
        /// <summary>
        /// Created along with the component; Initialise replaces it with FakePlatform when
        /// PlatformType is Fake.
        /// </summary>
        public IPlatform Platform = new SteamPlatform();

        public static bool Initialized => m_initialized_static;
        /// <summary>
        /// Static copy of the per-instance flag, so static members and other classes can check
        /// readiness without a reference. OnDestroy clears both.
        /// </summary>
        public static bool m_initialized_static = false;
        private bool m_initialized = false;

        public static bool IsOnSteamDeck
        {
            get
            {
                // This guard keeps the property from touching Instance, which is still unset when
                // Initialise returned early.
                if(Initialized==false)
                    return false;

                return Instance.Platform.IsOnSteamDeck();
            }
        }

        /// <summary>
        /// An instance property, but it reads through the static Instance, not through this
        /// object's own Platform.
        /// </summary>
        public IScoreKeeper ScoreKeeper => Instance.Platform.ScoreKeeper;

        public void Initialise()
        {
            if (DConfig.I.steamVerbose) Debug.Log("[Platform] Initialisation...");

            if (GConfig.I.enableSteam == false)
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Platform] enableSteam is false.");
                return;
            }

            // In the editor both enableSteam and enableSteamInEditor must be on.
            if (Application.isEditor && GConfig.I.enableSteamInEditor == false)
            {
                if (DConfig.I.steamVerbose) Debug.Log("[Platform] enableSteamInEditor is false.");
                return;
            }
            if (PlatformType == PlatformType.Fake)
                Platform = new FakePlatform();
            // Instance is set before Platform.Initialise because SteamPlatform.Initialise reads
            // PlatformManager.Instance to attach its achievements controller.
            Instance = this;
            m_initialized = Platform.Initialise();
            m_initialized_static = m_initialized;
        }

        void Update()
        {
            if (!Initialized)
                return;

            // Platform callbacks are only pumped once the game reports ready.
            if (Game.Ready == false)
            {
                return;
            }


            Platform.Update();
        }

        void OnDestroy()
        {
            if (!Initialized)
                return;
            Platform.Destroy();
            m_initialized_static = m_initialized = false;
            if (DConfig.I.steamVerbose) Debug.Log("[Platform] Shutdown");
        }

        /// <summary>
        /// These static accessors do not check Initialized, so they need Initialise to have set
        /// Instance first.
        /// </summary>
        public static string GetPersonaName() => Instance.Platform.GetPersonaName();
        public static Texture2D GetPlayerIcon() => Instance.Platform.GetPlayerIcon();
        public static string GetCurrentGameLanguage() => Instance.Platform.GetCurrentGameLanguage();
        public void RequestStats() => Platform.RequestStats();
        public void RegisterStats() => Platform.RegisterStats();
        public void ResetAllStats() => Platform.ResetAllStats();

        public void UnlockAchievement(AchievementData achievementData) => Platform.UnlockAchievement(achievementData);

        public void SetInGameRichPresence(string elderName, int currentDay, string difficulty) =>
            Platform.SetInGameRichPresence(elderName, currentDay, difficulty);

        public void SetMainMenuRichPresence() => Platform.SetMainMenuRichPresence();
    }
}
