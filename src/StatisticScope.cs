/// <summary>
/// Global statistics live in the profile, Game statistics in the current savegame.
/// </summary>
public enum StatisticScope
{
    Global,
    Game
}
