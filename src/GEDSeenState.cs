/// <summary>
/// Examined and Unlocked are set by ShowGED; NONE is pinned to 10.
/// </summary>
public enum GEDSeenState {
    Examined,       //: A mode when we want to show only what is GOOD. ++ set by 'ShowGED'
    Encountered,    //: Some Effect are restricted to those who encountered for instance (illness remain onto the village ????)
    Unlocked,       // : Outcome of known to user for current challenge. ++ set by 'ShowGED'
    UnlockedAtEnd,
    NONE = 10
}
