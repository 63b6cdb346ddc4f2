/*
 * Serializable set of highscore weights. The int fields hold whole per-item weights, and the three
 * float fields allow fractional weights.
 */
using System;

[Serializable]
public struct HighscoreParams
{
    public int ScorePerDay;
    public int ScorePerPreventedEvent;
    public int ScorePerResearchUnlocked;
    public int ScorePerGameWon;
    public int ScorePerCurrentPips;
    public int ScorePerCurrentBuilding;
    public int ScorePerVanquishedDomain;

    public float ScorePerDangerGenerated;
    public float ScorePerResourceProduced;
    public float ScoreParApocalypseCalledDays;  
}
