/// <summary>
/// Expansions numbered in declaration order; BASE is 0, and NONE is 5, sitting between other
/// entries.
/// </summary>
public enum GameExpansion
{
    BASE, WARFARE, FAITH, MERCHANTS, ELDRICHT, NONE, NOBLES, Experimental, SECRET, Desert, Prison, China, Races
    , Manure, EventsUpdate
}
