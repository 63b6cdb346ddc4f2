/// <summary>
/// Keys for game variables; PIP1 and PIP2 are filled into text placeholders such as {$PIP1$}.
/// </summary>
public enum GameVar
{
    INITIAL_FOOD, INITIAL_WOOD, POND_OUTPUT, PREDICTION_DAYS
    , CONTINUOUS_DAYS, START_EVENT_STRENGTH, YEAR_DAYS, GAME_YEARS, TARGET_PIP_NAME

    , TARGET_PIP_JOB

    , BASE_SCIENCE
    , FULL_SHACK
    , PIP1  // those are used in post treatement of texts, for instance to tell {$PIP1$} singed "PIPNAME" above... 
    , PIP2  // those are used in post treatement of texts, for instance to tell {$PIP2$} singed "PIPNAME" above... 

    , PREV_JOB

    , KEY_CTRL
    , KEY_SHIFT
    , KEY_AGEPEDIA
    , KEY_ALT
}
