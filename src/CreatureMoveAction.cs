/*
 * Ten movement actions for a creature, numbered 0 to 9 in declaration order.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public enum CreatureMoveAction
{
    IDLE,
    TRAVEL_HOME,
    WANDER,
    WANDER_SCARED,
    WANDER_HOME,
    WANDER_NO_PAUSE,
    GO_INSIDE_SHARED,
    GO_OUTSIDE_SHARED,
    GO_INSIDE_BUILDING,
    GO_OUTSIDE_BUILDING
}
