/*
 * UI entry for one event prediction. It covers rendering with appear and disappear animation,
 * day-of-arrival queries, and access to its prediction, event logic and scale. It also holds the
 * coroutine hooks that drive the linked event from battle to fulfilment or prevention.
 */
using System.Collections;
using UnityEngine;

public interface IUIPrediction
{
    // Rendering Predictions!
    void SetPrediction(EventPrediction eventPrediction);

    void Destroy();

    IEnumerator MoveAppearCO();

    void ForceDisappear();
    void ForceAppear();
    void ForceHasRevealed();

    void UpdateStatus();
    void ShowLevel();

    bool IsInThePast();

    // Game Logic
    int DayOfArrival { get; }
    bool IsToday();
    bool IsTomorrow();
    bool Continuous { get; }
    bool EventLogicIsFinished();

    // Data
    EventPrediction EventPrediction { get; }
    EventLogic EventLogic { get; }
    ScaleDefinition EventScale { get; }

    // Unity stuff
    Transform transform { get; }
    Transform targetPivot { get; }
    /// <summary>
    /// StartCoroutine and transform match MonoBehaviour's own members, so a component can satisfy
    /// these two directly.
    /// </summary>
    Coroutine StartCoroutine(IEnumerator co);

    // Prediction to Event Logic Hooks
    IEnumerator StartPredictionBattleCO();    
    IEnumerator EventIsFulfilledCO(bool forceLucky); // apply effects!
    IEnumerator EventIsPreventedCO();
    IEnumerator PredictionRevealCO();
    IEnumerator RemovePredictionCO();
    IEnumerator PulseCO(PulseColor pulseColor, int nPulses=3);

    void CheckActives();
}
