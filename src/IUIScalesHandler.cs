/*
 * UI side of the scales. It is bound to a ScalesHandler, initialised and reset, and animates scale
 * changes sent from or received at a transform. It exposes scale transforms and balances by gem,
 * definition or prediction, and is shown or hidden by phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IUIScalesHandler
{
    void SetHandler(ScalesHandler scalesHandler);
    void Initialise();
    void InitialisePostLoad();
    void ResetState(bool newgame);


    void CheckWhetherWeNeedToShowIt();
    /// <summary>
    /// PopSend takes the source transform and by default treats the change as small and pops it;
    /// PopGet takes the destination and has no such flags.
    /// </summary>
    void PopSendAndChangeScaleFromEvent(Transform fromTr, ScaleDefinition scale, int value, bool increase, FlowType flowType, bool isSmall = true, bool popIt = true);
    void PopGetAndChangeScaleFromEvent(Transform toTr, ScaleDefinition scale, int value, bool doIncrease, FlowType flowType);

    IEnumerator ShowOracleSpriteCO(Transform transform, Sprite sprite);

    // Access ui scales to register required modifiers or give feedback to UI
    Transform GetBadScaleTransform(ScaleDefinition scale, int scaleValue);
    Transform GetGoodScaleTransform(ScaleDefinition scale, int scaleValue);
    /// <summary>
    /// Two lookups share this name: one picks by scale and direction through lowering, the other by
    /// gem.
    /// </summary>
    Transform GetScaleTransform(ScaleDefinition targetScale, bool lowering);
    Transform GetScaleTransform(ResourceType gem);

    // For Screen Phases
    bool IsEnabled();
    void SetPhaseShown(bool testing = false, bool resetAutoBlock = false);
    void SetPhaseHidden(bool forceHidden = false, bool performAnimation = true, bool testing = false, bool autoBlock = false);

    UIScalesHandler.ScaleDelta GetScaleDeltaForGem(ResourceType gem);

    ScaleBalance GetScaleBalanceForGem(ResourceType gem);

    UIScaleBalance GetUIScaleBalanceForGem(ResourceType gem);

    UIScaleBalance GetUIScaleBalance(ScaleDefinition scaleDef);

    UIScaleBalance GetUIScaleBalance(IUIPrediction uiPrediction);

    void CheckEnabling(bool forceIt = false);
}
