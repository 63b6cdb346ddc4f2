/*
 * Coroutine action over a creature list, with a settable logic callback and building.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface ISpecialCreatureAction
{
    IEnumerator PerformCO(List<Creature> creatures);

    System.Action ActionLogic { get; set; }

    GameObject GameObject { get; }

    Building Building { get; set; }
}
