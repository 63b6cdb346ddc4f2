/*
 * UI list of event predictions: setup and clearing, end-of-turn and start-of-turn updates,
 * animated insertion, lookups by prediction or event logic, a today entry, active season, weather
 * and minor slots, and shown or hidden phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IUIPredictionsList
{
    // Required methods during gameplay
    void Initialise();
    void Clear();

    void UpdateAllPredictions_EndOfTurn();
    void UpdateAllPredictions_StartOfTurn();

    bool HasPrediction(EventPrediction prediction);

    bool HasPredictionUIs();
    bool HasPredictionArrivingToday();

    // Insert UI
    IEnumerator AnimateInsertionOfPredictionCO(IUIPrediction uiPrediction, bool fastAnimation);

    /// <summary>
    /// There are three insertion variants: plain, forced, and one for a passed prediction that
    /// takes an explicit arrival day.
    /// </summary>
    IUIPrediction InsertNewEventPrediction(EventPrediction ep);

    IUIPrediction ForceInsertNewEventPrediction(EventPrediction ep);

    IUIPrediction InsertPassedPrediction(EventPrediction ep, int dayOfArrival);    

    void ForceTodayPrediction(EventPrediction ep);

    IEnumerator ContinuousEndingCO(EventLogic el);

    void RetrieveTodayUIPrediction();

    IUIPrediction GetLastInsertedUIPrediction();

    List<IUIPrediction> UIPredictions { get; }

    IUIPrediction GetUIPredictionForEventLogic(EventLogic el);

    Transform GetTodayUIPredictionTransform_OnArrivedEventGUI();

    IUIPrediction TodayUIPrediction { get; }

    UIEventDetails UIEventDetails { get; }

    /// <summary>
    /// Season, weather and minor each have a Set and Remove pair that takes or clears one
    /// prediction.
    /// </summary>
    void SetActiveSeason(EventPrediction pred);
    void RemoveActiveSeason();
    void SetActiveWeather(EventPrediction pred);
    void RemoveActiveWeather();
    void SetActiveMinor(EventPrediction pred);
    void RemoveActiveMinor();

    // Screen phases
    bool IsEnabled();
    void SetPhaseShown(bool testing = false, bool resetAutoBlock = false);
    /// <summary>
    /// SetPhaseHidden animates by default and does not force, test or auto-block unless asked.
    /// </summary>
    void SetPhaseHidden(bool forceHidden = false, bool performAnimation = true, bool testing = false, bool autoBlock = false);

    IEnumerator InitialisePostLoad();
}
