/*
 * Implements both IPlatform and IScoreKeeper without any external service. Initialisation always
 * succeeds, and identity and language queries return fixed values. Stats, achievements, rich
 * presence and score posting all do nothing.
 */
using UnityEngine;


namespace NetworkCode
{
    public class FakePlatform : IPlatform, IScoreKeeper
    {
        public bool Initialise()
        {
            return true;
        }

        public void Update()
        {

        }

        public void Destroy()
        {

        }

        public string GetPersonaName()
        {
            return "Player";
        }

        public Texture2D GetPlayerIcon()
        {
            // Builds a new 1x1 texture on every call instead of reusing one.
            return new Texture2D(1, 1);
        }

        public string GetCurrentGameLanguage()
        {
            return "english";
        }

        public void RequestStats()
        {
        }

        public void RegisterStats()
        {
        }

        public void ResetAllStats()
        {
        }

        public void UnlockAchievement(AchievementData achievementData)
        {
        }


        /// <summary>
        /// The object is its own score keeper, so score calls land on the IScoreKeeper members
        /// below.
        /// </summary>
        public IScoreKeeper ScoreKeeper => this;

        public void SetInGameRichPresence(string elderName, int currentDay, string difficulty)
        {
        }

        public void SetMainMenuRichPresence()
        {
        }

        #region - IScoreKeeper -

        public bool FoundError
        {
            // It always reports an error and ignores any assignment, so callers that check this
            // flag treat scores as unavailable.
            get { return true; }
            set {}
        }

        public void DoPostScore(HighScore highscore)
        {

        }

        public void DoGetScores(HighscoreFilter filter, int maxScoresToShow)
        {
        }

        public bool TryRetrieveScores(HighscoreResult result)
        {
            // Never yields any scores.
            return false;
        }

        #endregion - IScoreKeeper -
    }
}
