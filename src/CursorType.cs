/*
 * Thirteen cursor kinds numbered 0 to 12, with DEFAULT as the zero value.
 */
using UnityEngine;
using UnityEngine.UI;

public enum CursorType
{
    DEFAULT,
    INTERACT,
    WAIT,
    ACTIVATE,
    DEACTIVATE,
    BUILD,
    NO_ACTIONS,
    REPAIR,
    PICKING,
    CHEAT,
    HAND_CONTROLLER,
    DEFAULT_FORCEREMOVAL,
    NONE, // used to force no cursor
}
