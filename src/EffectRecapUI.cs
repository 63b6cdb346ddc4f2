/*
 * Builds the list of effect rows for an event or one of its choices in the InfoContainerUI on the
 * same object. The public entry points collect EventEffect components from the event's logic
 * prefab or from a choice and pass them to SetEffects. SetEffects filters them, picks each
 * effect's selection result, appends rows for tag and connection assignments, and adds a Nothing
 * row when the list is empty. The two AddEffect overloads build each row's localization key,
 * tooltip, icons and parameters. showResult switches between preview wording and result wording.
 */
using System.Collections.Generic;
using System.Linq;
using Cat;
using Cat.Localization;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class EffectRecapUI : GameUIElement
{
    /// <summary>
    /// In the agepedia, choices never show results, and merged effects may use their _merged keys.
    /// </summary>
    public bool isAgepedia;
    /// <summary>
    /// When set, every non-result SetEffects call appends a second pass of the same effects in
    /// result mode.
    /// </summary>
    public static bool TEST_RESULT_EVENT_TEXT;

    public void SetEffectsFromEvent(EventDefinition eventDef, bool showResult, bool showResultInChoice = false, EventPrediction prediction = null)
    {
        EventLogic eLogic = EventController.LoadEventLogicPrefab(eventDef);
        SetEffectsFromEventLogic(eLogic, showResult, showResultInChoice, prediction);
    }

    public void SetEffectsFromEventLogic(EventLogic eLogic, bool showResult, bool showResultInChoice = false, EventPrediction prediction = null)
    {
        SelectionResult selectionResult = eLogic.eventDefinition.PotentialSelectionResult;
        name = "Effects_" + eLogic.eventDefinition.name;
        // Optional effects are shown only when ConsiderOptionalScaleChanges is set; inactive
        // children are included.
        EventEffect[] effects = eLogic.GetComponentsInChildren<EventEffect>(true).Where(ef => !ef.IsOptional || GConfig.I.ConsiderOptionalScaleChanges).ToArray();
        SetEffects(effects, selectionResult, showResult, eLogic.eventDefinition, showResultInChoice: showResultInChoice, prediction: prediction);
        //Ignore clicking on effects
        if (_agepedia.isNull) _agepedia.Set(this.GetOrAddComponent<ActivateAgepedia>());
        // The components are looked up or added once and kept in the Ref fields; later calls only
        // reset their state.
        if (_tooltip.isNull) _tooltip.Set(this.GetOrAddComponent<OhTooltip>());
        _agepedia.reference.enabled = false;
        _tooltip.reference.Fed = null;
    }

    public void SetEffectsFromChoice(EventChoice eventChoice, bool known, bool showResult, bool showResultInChoice, EventPrediction prediction = null)
    {
        // A mystery choice the player does not know shows a single unknown row instead of its
        // effects.
        if (eventChoice.Mystery && !known)
        {
            SetUnknownEffects();
            return;
        }
        EventEffect[] effects = eventChoice.GetComponentsInChildren<EventEffect>(true);
        // The event definition comes from the first EventLogic among the choice's parents, so a
        // choice must sit under one for the [0] index to succeed.
        EventLogic eLogic = eventChoice.GetComponentsInParent<EventLogic>(true)[0];
        // In the agepedia, choices show previews whatever the caller asked.
        if (isAgepedia)
        {
            showResult = false;
            showResultInChoice = false;
        }

        SetEffects(effects, eLogic.eventDefinition.PotentialSelectionResult, showResult, eLogic.eventDefinition, showResultInChoice: showResultInChoice, prediction: prediction);
    }

    private void SetUnknownEffects()
    {
        InfoContainerUI infoUI = this.GetComponent<InfoContainerUI>();
        infoUI.SetTitle(SpritesHandler.Instance.GetGeneralIcon("instant"), "info_event_effects", true);
        AddUnknownItem(infoUI);
    }

    private void AddUnknownItem(InfoContainerUI infoUI)
    {
        Sprite icon = SpritesHandler.Instance.GetEffectTypeIcon(EffectType.Choice);
        infoUI.AddItem(icon, "event_effect_unknown");
    }

    private void AddNothingItem(InfoContainerUI infoUI)
    {
        Sprite icon = SpritesHandler.Instance.GetEffectTypeIcon(EffectType.Nothing);
        infoUI.AddItem(icon, "event_effect_Nothing");
    }

    private void SetEffects(EventEffect[] effects, SelectionResult selectionResult, bool showResult, EventDefinition eDef, bool append = false,
        bool showResultInChoice = false, EventPrediction prediction = null)
    {
        if (this._infoContainerUI.isNull) this._infoContainerUI.Set(this.GetComponent<InfoContainerUI>());
        InfoContainerUI infoUI = this._infoContainerUI.reference;
        // Without append the container is emptied first; the test pass below uses append to add to
        // the rows already built.
        if (!append)
        {
            infoUI.Clear();
        }
        // i counts only effects that produced a row, and it is the index used to read that
        // effect's prediction.
        int i = 0;
        foreach (EventEffect eventEffect in effects)
        {
            bool specificShowResult = showResult;
            if (eventEffect.EffectType == EffectType.NONE)
            {
                continue;
            }
            // Nothing and Mystery effects are dropped when the event assigns tags or connections,
            // because those produce their own rows below. Nothing still appears at the end if
            // every such label is hidden.
            if ((eventEffect.EffectType == EffectType.Nothing || eventEffect.EffectType == EffectType.Mystery) &&
                eDef != null && (eDef.TagAssignments!=null && eDef.TagAssignments.Any() || eDef.ConnectionAssignments != null && eDef.ConnectionAssignments.Any()))
            {
                continue;
            }
            // Inside a choice, only Unknown and ResourceRemove effects keep result wording; other
            // effects go back to preview wording.
            if (specificShowResult && showResultInChoice)
            {
                specificShowResult = eventEffect.EffectType == EffectType.Unknown ||
                                     eventEffect.EffectType == EffectType.ResourceRemove;
            }
            // While the apocalypse is on, scale effects are left out of result lists.
            if (Game.I.eventController.ApocalypseIsOn && showResult && eventEffect.IsScaleEffect)
            {
                continue;//do not show scale decay in result
            }

            // Choice results come from ChoiceSelectionResult and other results from
            // ActualSelectionResultFromPrediction, both using the row index. A result whose Number
            // is 0 falls back to the event's potential selection.
            SelectionResult effectSelectionResult = selectionResult;
            if (specificShowResult && showResultInChoice)
            {
                effectSelectionResult = eventEffect.ChoiceSelectionResult(prediction, i);
            }
            else if (specificShowResult)
            {
                effectSelectionResult = eventEffect.ActualSelectionResultFromPrediction(prediction, i);
            }

            if (effectSelectionResult.Number == 0)
            {
                effectSelectionResult = selectionResult;
            }

            AddEffect(infoUI, eventEffect, effectSelectionResult, specificShowResult);
            i++;
        }

        if (eDef != null)
        {
            if (eDef.TagAssignments != null)
            {
                for (int j = 0; j < eDef.TagAssignments.Length; j++)
                {
                    TagAssignment tagAssignment = eDef.TagAssignments[j];
                    // Hidden labels get no row. In result mode, tag rows always take the result_
                    // prefix, while connection rows take it only when that key exists.
                    if (tagAssignment.Trait.LabelDef.Hidden)
                    {
                        continue;
                    }

                    string textTagEffect = "event_effect_Tag";
                    if (showResult)
                    {
                        textTagEffect = "result_" + textTagEffect;
                    }

                    string labelName = tagAssignment.GetPrettyName_Default();
                    AddEffect(infoUI, selectionResult, showResult, SpritesHandler.Instance.GetGeneralIcon("label"), null, null,
                        0, textTagEffect, "tp_" + textTagEffect, new[] { labelName });
                }
            }

            if (eDef.ConnectionAssignments != null)
            {
                for (int j = 0; j < eDef.ConnectionAssignments.Length; j++)
                {
                    LabelDefinition label = eDef.ConnectionAssignments[j];
                    if (label.Hidden)
                    {
                        continue;
                    }
                    // The link type is lower-cased into the key, so Action gives
                    // event_effect_TagLink_action. Action links show the label's active name
                    // instead of its pretty name.
                    string connType = label.TagLinkType.ToString().ToLower();
                    string textTagEffect = $"event_effect_TagLink_{connType}";
                    if (showResult && LocalizationEngine.HasKey("result_" + textTagEffect))
                    {
                        textTagEffect = "result_" + textTagEffect;
                    }
                    string labelName = label.GetPrettyName();
                    if (label.TagLinkType == TagLinkType.Action)
                    {
                        labelName = label.GetActiveName();
                    }
                    AddEffect(infoUI, selectionResult, showResult, SpritesHandler.Instance.GetGeneralIcon("connection"), null, null,
                        0, textTagEffect, "tp_" + textTagEffect, new[] { labelName });
                }
            }
        }

        // A list that ends up empty still gets a Nothing row.
        if (infoUI.feedbackListUI.Count == 0)
        {
            AddNothingItem(infoUI);
        }
        infoUI.RefreshFitters();
        if (!showResult && TEST_RESULT_EVENT_TEXT)
        {
            // The second pass has showResult true, so it cannot recurse again; it runs without
            // showResultInChoice or a prediction.
            SetEffects(effects, selectionResult, true, eDef, true);
        }
    }

    public static bool VERBOSE_SELECTION_RESULT;

    Ref<OhTooltip> _tooltip;
    Ref<ActivateAgepedia> _agepedia;
    Ref<InfoContainerUI> _infoContainerUI;
    
    private void AddEffect(InfoContainerUI infoUI, EventEffect eventEffect, SelectionResult selectionResult, bool showResult)
    {
        // The sign is dropped and only the magnitude is shown.
        int effectValue = Mathf.Abs(eventEffect.GetEffectValueUI(showResult));

        Sprite effectSprite = GetEffectIcon(eventEffect);
        Sprite innerSprite = this.GetInnerIcon(eventEffect);
        // For Unknown and ResourceRemove, the effect-type icon and the inner icon swap places.
        if (eventEffect.EffectType == EffectType.Unknown || eventEffect.EffectType == EffectType.ResourceRemove)
        {
            Sprite inner = innerSprite;
            innerSprite = effectSprite;
            effectSprite = inner;
        }

        GameElementDefinition relatedDef = this.GetRelatedDef(eventEffect);
        string locKey = showResult ? eventEffect.ResultKey : eventEffect.TargetedKey;
        string tpKey = eventEffect.TooltipKey;
        // In the agepedia, a merge source that is not merged in selection only uses its _merged
        // key for both text and tooltip, when that key exists.
        if (isAgepedia && eventEffect.IsMergeSource && !eventEffect.IsMergedInSelectionOnly && Cat.Localization.LocalizationEngine.HasKey($"{locKey}_merged"))
        {
            locKey = locKey + "_merged";
            tpKey = locKey;
        }

        string[] tpParams = eventEffect.TooltipParams;
        if (showResult)
        {
            // In result mode these two types replace their first tooltip parameter with the
            // targets text.
            if (eventEffect.EffectType == EffectType.Unknown || eventEffect.EffectType == EffectType.ResourceRemove)
            {
                //string instead of int
                tpParams[0] = selectionResult.TargetsText;
            }
        }

        // Preview rows of such a merge source use the merged parameters instead.
        if (!showResult && eventEffect.IsMergeSource && !eventEffect.IsMergedInSelectionOnly && eventEffect.MergedTooltipParams != null)
        {
            tpParams = eventEffect.MergedTooltipParams;
        }

        this.AddEffect(infoUI, selectionResult, showResult, effectSprite, innerSprite, relatedDef, effectValue, locKey, tpKey, tpParams, eventEffect.ChancePerTarget);
    }

    private void AddEffect(InfoContainerUI infoUI, SelectionResult selectionResult, bool showResult, Sprite effectSprite, Sprite innerSprite, GameElementDefinition relatedDef, int effectValue, string locKey, string tpKey, string[] tpParams = null, float chance = 1f)
    {
        // The targets text is always parameter 0, and the effect's own parameters follow from
        // index 1.
        List<string> locPars = new List<string>();
        locPars.Add(selectionResult.TargetsText);
        if (tpParams != null) locPars.AddRange(tpParams);
        // Suffixes are added in a fixed order. _chance is added whenever chance is below 1,
        // without checking that the key exists. _N is added only for a plural selection and only
        // when that key exists. For example, chance 0.5 on a plural selection gives X_chance_N if
        // defined, otherwise X_chance.
        if (chance < 1)
        {
            locKey = locKey + "_chance";
        }

        if (selectionResult.IsPlural && LocalizationEngine.HasKey(locKey + "_N"))
        {
            locKey = locKey + "_N";
        }

        Debug.Log("effect " + locKey + " pars [" + ListUtilities.ToJoinedString(locPars, "", "", ", ") + "] " + LocalizationEngine.GetText(locKey, locPars.ToArray()));
        // Result rows have no tooltip; preview tooltips use the same parameters as the text.
        LocKey tooltip = showResult ? LocKey.EMPTY() : new LocKey(tpKey, locPars.ToArray());
        GameElementFeedback feedback
            = new GameElementFeedback(effectSprite, new ToggledInt(false, effectValue), new LocKey(locKey, locPars.ToArray())
                , tooltip)
        ;

        // Showing a result marks the related definition as encountered.
        if (showResult && relatedDef != null)
        {
            relatedDef.SetEncountered();
        }

        feedback.innerSprite = innerSprite;
        infoUI.AddItem(feedback, false);
    }

    /// <summary>
    /// Maps special-state and cure effect types to the definition they concern. The direct casts
    /// throw InvalidCastException if an effect of that type is another class.
    /// </summary>
    private GameElementDefinition GetRelatedDef(EventEffect eventEffect)
    {
        if (eventEffect.EffectType == EffectType.BuildingSS)
        {
            if (eventEffect is SpecialStateTerrainEffect terrain)
            {
                return terrain.bssDef;
            }

            return ((SpecialStateBuildingEffect)eventEffect).bssDef;
        }

        if (eventEffect.EffectType == EffectType.BuildingSSCure)
        {
            if (eventEffect is RemoveAllBSSEventEffect removeAll)
            {
                return removeAll.def;
            }

            return ((CureBSSBuildingEffect)eventEffect).curedBSSDef;
        }

        if (eventEffect.EffectType == EffectType.CreatureSS)
        {
            return ((SpecialStateCreatureEffect)eventEffect).cssDefinition;
        }

        if (eventEffect.EffectType == EffectType.PipSS || eventEffect.EffectType == EffectType.PipSSMinus || eventEffect.EffectType == EffectType.PipSSPlus)
        {
            return ((SpecialStatePipoEffect)eventEffect).cssDef;
        }
        
        if (eventEffect.EffectType == EffectType.PipSSCure )
        {
            if (eventEffect is RemoveAllCSSEventEffect removeAll)
            {
                return removeAll.def;
            }

            return ((CureCSSPipoEffect)eventEffect).curedCSSDef;
        }
        return null;
    }

    /// <summary>
    /// Picks the icon of the state, cured state or resource an effect concerns; a missing state
    /// icon is logged and returned as null.
    /// </summary>
    private Sprite GetInnerIcon(EventEffect eventEffect)
    {
        switch (eventEffect.EffectType)
        {
            case EffectType.BuildingSS:
                Sprite sprite;
                if (eventEffect is SpecialStateBuildingEffect buildEffect)
                {
                    sprite = buildEffect.bssDef?.Icon;
                }
                else
                {
                    SpecialStateTerrainEffect terrainEffect = eventEffect as SpecialStateTerrainEffect;
                    sprite = terrainEffect?.bssDef?.Icon;
                }

                if (sprite == null)
                {
                    Cat.Debug.Log("No icon for ss");
                }

                return sprite;
            case EffectType.BuildingSSCure:
                Sprite sprite2;
                if (eventEffect is CureBSSBuildingEffect cureBuildingEffect)
                {
                    sprite2 = cureBuildingEffect.curedBSSDef?.Icon;
                }
                else
                {
                    RemoveAllBSSEventEffect removeAllEffect = eventEffect as RemoveAllBSSEventEffect;
                    sprite2 = removeAllEffect?.def?.Icon;
                }

                if (sprite2 == null)
                {
                    Cat.Debug.Log("No icon for ss");
                }

                return sprite2;
            case EffectType.CreatureSS:
                Sprite sprite3 = (eventEffect as SpecialStateCreatureEffect).cssDefinition.Icon;
                if (sprite3 == null)
                {
                    Cat.Debug.Log("No icon for ss " + (eventEffect as SpecialStateCreatureEffect).cssDefinition.name);
                }

                return sprite3;
            case EffectType.PipSS:
            case EffectType.PipSSPlus:
            case EffectType.PipSSMinus:
                Sprite sprite4 = (eventEffect as SpecialStatePipoEffect).cssDef?.Icon;
                if (sprite4 == null)
                {
                    Cat.Debug.Log("No icon for ss " + (eventEffect as SpecialStatePipoEffect).cssDef?.name);
                }

                return sprite4;
            case EffectType.PipSSCure:
                Sprite sprite5;
                if (eventEffect is CureCSSPipoEffect curePipEffect)
                {
                    sprite5 = curePipEffect.curedCSSDef?.Icon;
                }
                else
                {
                    RemoveAllCSSEventEffect removeAllEffect = eventEffect as RemoveAllCSSEventEffect;
                    sprite5 = removeAllEffect?.def?.Icon;
                }

                if (sprite5 == null)
                {
                    Cat.Debug.Log("No icon for ss");
                }

                return sprite5;
            case EffectType.ResourceAdd:
            {
                ResourceAtPipoEffect resourceEffect = (ResourceAtPipoEffect) eventEffect;
                // Trading effects use the first available resource type's icon, so they need at
                // least one available type.
                if (resourceEffect.tradingResources)
                {
                    return resourceEffect.AvailableResTypes[0].SpecificIcon;
                }

                return resourceEffect.resourceFilters.Icon;
            }
            case EffectType.ResourceRemove:
            {
                ResourceAtPipoEffect resourceEffect = (ResourceAtPipoEffect)eventEffect;
                if (resourceEffect.tradingResources)
                {
                    return resourceEffect.AvailableResTypes[0].SpecificIcon;
                }

                return resourceEffect.resourceFilters.Icon;
            }
            default:
                return null;
        }
    }

    private Sprite GetEffectIcon(EventEffect eventEffect)
    {
        // Scale effects pass their ScaleDef, so the icon can depend on the scale; other effects
        // pass null.
        ScaleDefinition scaleDef = null;
        if (eventEffect.IsScaleEffect)
        {
            scaleDef = (eventEffect as IRiseScaleEffect).ScaleDef;
        }

        Sprite sprite = SpritesHandler.Instance.GetEffectTypeIcon(eventEffect.EffectType, scaleDef);
        if (sprite == null)
        {
            Debug.LogWarning($"No effect sprite for {eventEffect.EffectType}");
        }

        return sprite;
    }

    private Sprite GetSelectionIcon(EventEffect eventEffect)
    {
        // Uses the selection-type sprite, replaced by the affected scale gem's sprite for scale
        // effects.
        Sprite sprite = SpritesHandler.Instance.GetGameDefinitionSprite(eventEffect.SelectionType);
        if (eventEffect.IsScaleEffect)
        {
            sprite = ((IRiseScaleEffect) eventEffect).AffectedScaleGem.sprite;
        }
        return sprite;
    }
}
