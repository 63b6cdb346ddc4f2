/*
 * Defines the operations PlatformManager forwards to the active platform. The Steam Deck check and
 * the two loading-mode methods have default bodies, so an implementer can leave them out, as
 * FakePlatform does.
 */
using UnityEngine;

namespace NetworkCode
{
    public interface IPlatform
    {
        bool Initialise();
        void Update();
        void Destroy();
        string GetPersonaName();
        Texture2D GetPlayerIcon();
        string GetCurrentGameLanguage();
        void RequestStats();
        void RegisterStats();
        void ResetAllStats();

        void UnlockAchievement(AchievementData achievementData);

        IScoreKeeper ScoreKeeper { get; }
        void SetInGameRichPresence(string elderName, int currentDay, string difficulty);
        void SetMainMenuRichPresence();

        /// <summary>
        /// Defaults to false; SteamPlatform supplies its own answer.
        /// </summary>
        bool IsOnSteamDeck() => false;

        /// <summary>
        /// The default bodies of the loading-mode pair do nothing.
        /// </summary>
        void StopLoadingMode()
        {

        }
        
        void StartLoadingMode()
        {
        }
    }
}
