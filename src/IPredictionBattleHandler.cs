/*
 * Coroutines run at a prediction's arrival and at its reveal.
 */
using System.Collections;

public interface IPredictionBattleHandler
{
    IEnumerator PredictionArrivalCO();

    IEnumerator PredictionRevealCO();
}
