/*
 * Single-member enum; BuildCost is 0 and hence the default.
 */
using UnityEngine;

public enum JuxtaposeMode
{
    BuildCost
}
