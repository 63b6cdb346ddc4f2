using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventPanelTests : GameTest
{
    static T Def<T>(string name) where T : GameElementDefinition
    {
        T d = ScriptableObject.CreateInstance<T>();
        d.name = name;
        return d;
    }

    static T Child<T>(Component parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Every event built here targets "Villagers" with Number 1. Rows and tooltips take their
    /// target text from this result.
    /// </summary>
    static EventDefinition Event(string name, out EventLogic logic)
    {
        EventDefinition ev = Def<EventDefinition>(name);
        ev.PotentialSelectionResult = new SelectionResult { Number = 1, TargetsText = "Villagers" };
        ev.EventLogicPrefab = logic = new GameObject(name).AddComponent<EventLogic>();
        return ev;
    }

    /// <summary>
    /// The panel and its InfoContainerUI share one GameObject.
    /// </summary>
    static T Panel<T>(out InfoContainerUI info) where T : Component
    {
        info = new GameObject(typeof(T).Name).AddComponent<InfoContainerUI>();
        return info.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// With keys set, rows are compared by localisation key. Otherwise they are compared by
    /// rendered text.
    /// </summary>
    static string[] Rows(InfoContainerUI info, bool keys = true) => info.feedbackListUI.Select(r => keys ? r.name.key : r.name.Text).ToArray();

    [Fact]
    public void RecapShowsScaleTagAndOptionalEffects()
    {
        StartGame();
        EventDefinition ev = Event("flood", out EventLogic logic);
        ScaleDefinition faith = Def<ScaleDefinition>("faith");
        faith.Icon = new Sprite();
        RiseScaleEffect rise = Child<RiseScaleEffect>(logic);
        // A change of -3 gives a ScaleLower row whose value is the magnitude, 3.
        rise.AddScale(faith, -3, false);
        rise.TooltipParams = new[] { "3" };
        // When the recap is built with false, this optional effect gives no row. With
        // ConsiderOptionalScaleChanges on and true passed, it gives a BuildingDamage chance row.
        EventEffect optional = Child<EventEffect>(logic);
        (optional.EffectType, optional.IsOptional, optional.ChancePerTarget) = (EffectType.BuildingDamage, true, 0.5f);
        ev.TagAssignments = new[] { new TagAssignment { Trait = Def<TraitDefinition>("Brave") } };
        ev.TagAssignments[0].Trait.LabelDef = Def<LabelDefinition>("");
        EffectRecapUI recap = Panel<EffectRecapUI>(out InfoContainerUI info);

        recap.SetEffectsFromEvent(ev, false);

        GameElementFeedback scaleRow = info.feedbackListUI[0];
        Assert.Equal(new[] { "event_effect_ScaleLower", "event_effect_Tag" }, Rows(info));
        Assert.Equal((faith.Icon, 3, "tp_event_effect_ScaleLower"), (scaleRow.sprite, scaleRow.value.value, scaleRow.tooltip.key));
        // The tooltip parameters are the target text followed by the effect's TooltipParams.
        Assert.Equal(new[] { "Villagers", "3" }, scaleRow.tooltip.pars);
        Assert.Equal("Villagers get the tag Brave", info.feedbackListUI[1].name.Text);

        GConfig.I.ConsiderOptionalScaleChanges = true;
        var prediction = new EventPrediction { selectionResults = { new SelectionResult { Number = 2, TargetsText = "Farmers" } } };
        recap.SetEffectsFromEvent(ev, true, prediction: prediction);

        Assert.Equal(new[] { "result_event_effect_ScaleLower", "result_event_effect_BuildingDamage_chance", "result_event_effect_Tag" }, Rows(info));
        // With a prediction, the scale row takes its targets from the prediction ("Farmers") and
        // has an empty tooltip text. The chance row keeps the event's own targets.
        Assert.Equal(("Farmers", "", "Villagers"), (info.feedbackListUI[0].name.pars[0], info.feedbackListUI[0].tooltip.Text, info.feedbackListUI[1].name.pars[0]));
        Assert.Equal("Villagers got the tag Brave", info.feedbackListUI[2].name.Text);
        Assert.NotNull(info.feedbackListUI[1].sprite);

        logic.gameObject.AddComponent<PipoEventSelector>().DefinitionType = GameDefinitionType.PipDefinition;
        Panel<EventSelectorUI>(out InfoContainerUI selectors).SetSelectors(ev);
        Assert.NotNull(Assert.Single(selectors.feedbackListUI).sprite);
    }

    [Fact]
    public void RecapNothingConnectionsMysteryAndTester()
    {
        StartGame();
        EventDefinition ev = Event("calm", out EventLogic logic);
        // EffectType.NONE still yields the single "Nothing" row.
        Child<EventEffect>(logic).EffectType = EffectType.NONE;
        EffectRecapUI recap = Panel<EffectRecapUI>(out InfoContainerUI info);
        recap.SetEffectsFromEvent(ev, false);
        Assert.Equal(new[] { "event_effect_Nothing" }, Rows(info));

        Child<EventEffect>(logic).EffectType = EffectType.Nothing;
        // The hidden connection is left out, so only "befriended" shows. The "Nothing" row is gone
        // once a connection row exists.
        ev.ConnectionAssignments = new[] { Def<LabelDefinition>("befriended"), Def<LabelDefinition>("secret") };
        ev.ConnectionAssignments[1].Hidden = true;
        recap.SetEffectsFromEvent(ev, false);
        Assert.Equal(new[] { "Villagers are linked to befriended" }, Rows(info, false));

        EventChoice choice = Child<EventChoice>(logic);
        // A mystery choice shows one "unknown" row in place of its own effects.
        choice.Mystery = true;
        Child<EventEffect>(choice).EffectType = EffectType.PipDeath;
        recap.SetEffectsFromChoice(choice, false, false, false);
        Assert.Equal(new[] { "event_effect_unknown" }, Rows(info));

        EventDefinition storm = Event("storm", out EventLogic stormLogic);
        Child<EventEffect>(stormLogic).EffectType = EffectType.PipExile;
        var go = new GameObject("Tester");
        // The tester stays inactive until its events and its template child are set. On waking, it
        // makes one active copy per event, in list order, named Effects_ plus the event name.
        go.SetActive(false);
        EffectRecapUI_Tester tester = go.AddComponent<EffectRecapUI_Tester>();
        tester.testEvents = new[] { storm, ev };
        Child<InfoContainerUI>(tester).gameObject.AddComponent<EffectRecapUI>();
        go.SetActive(true);

        EffectRecapUI[] clones = tester.GetComponentsInChildren<EffectRecapUI>(false);
        Assert.Equal(new[] { "Effects_storm", "Effects_calm" }, clones.Select(c => c.name));
        Assert.Equal(new[] { "event_effect_PipExile" }, Rows(clones[0].GetComponent<InfoContainerUI>()));
        // In the tester's copy, calm also lists the PipDeath effect from the choice under its
        // logic, and the connection shows as a TagLink row.
        Assert.Equal(new[] { "event_effect_PipDeath", "event_effect_TagLink_action" }, Rows(clones[1].GetComponent<InfoContainerUI>()));
    }

    [Fact]
    public void ConstraintsWithAndWithoutPipConstraint()
    {
        StartGame();
        EventDefinition ev = Event("raid", out EventLogic logic);
        // requiredMinPips adds its own row, placed before the HasPips constraint's row.
        ev.requiredMinPips = 5;
        TraitDefinition brave = Def<TraitDefinition>("Brave");
        HasPipsEventConstraint pips = Child<HasPipsEventConstraint>(logic);
        (pips.minPips, pips.maxPips) = (2, 4);
        pips.filters.traits.Add(brave);
        Child<EventConstraint>(logic).text = "Needs a well";
        EventConstraint skipped = Child<EventConstraint>(logic);
        (skipped.text, skipped.SkipAgepedia) = ("Skipped", true);
        Child<EventConstraint>(logic);
        logic.gameObject.AddComponent<PipoEventSelector>().pipSelectionFilters.traits.Add(brave);
        EventConstraintsUI ui = Panel<EventConstraintsUI>(out InfoContainerUI info);

        ui.SetConstraints(ev);
        Assert.Equal(3, ui.NConstraints);
        Assert.Equal(new[] { "At least 5 pips", "2 to 4 pips: Brave", "Needs a well" }, Rows(info, false));

        // With the pip constraint gone, the selector's trait filter gives a row that uses the
        // selection Number, 1, as both bounds. No minimum row appears for 4.
        ev.requiredMinPips = 4;
        Object.Destroy(pips.gameObject);
        ui.SetConstraints(ev);
        Assert.Equal(2, ui.NConstraints);
        Assert.Equal(new[] { "Needs a well", "1 to 1 pips: Brave" }, Rows(info, false));
        Assert.Equal("Needs 1 to 1 pips: Brave", info.feedbackListUI[1].tooltip.Text);
    }

    [Fact]
    public void WorkGearShowsWorkersAndGear()
    {
        StartGame();
        WorkGearUI panel = new GameObject("WorkGear").AddComponent<WorkGearUI>();
        panel.nWorkers = Child<TextUI>(panel);
        WorkerUI worker = Child<WorkerUI>(panel);
        worker.iconUI = worker.gameObject.AddComponent<Image>();
        panel.workerUIs = new[] { worker };
        ResourcePopUp gear = Child<ResourcePopUp>(panel), spare = Child<ResourcePopUp>(panel);
        panel.Initialise();
        BuildingDefinition forge = Def<BuildingDefinition>("forge");
        forge.neededWorkersMax = 3;
        forge.WorkerDefinition = Def<GameElementDefinition>("smith");
        forge.WorkerDefinition.Icon = new Sprite();
        forge.nonConsumableResources.Add(new Resource());

        panel.SetBuildingDef(forge);

        // A maximum of three workers shows the count "x3". The one gear resource fills the first
        // popup and leaves the spare hidden.
        Assert.Equal((false, forge.WorkerDefinition.Icon, "x3", forge.nonConsumableResources[0]), (gear.showMax, worker.iconUI.sprite, panel.nWorkers.Text, gear.resource));
        Assert.Equal((true, true, true, false, true), (worker.IsShown(), panel.nWorkers.IsShown(), gear.IsShown(), spare.IsShown(), panel.IsShown()));

        forge.neededWorkersMax = 1;
        forge.nonConsumableResources.Clear();
        panel.SetBuildingDef(forge);
        // A single worker hides the count text, and an empty gear list hides the gear popup.
        Assert.Equal((true, false, false, true), (worker.IsShown(), panel.nWorkers.IsShown(), gear.IsShown(), panel.IsShown()));
        panel.SetBuildingDef(Def<BuildingDefinition>("statue"));
        // A definition with no worker definition hides the worker and the whole panel.
        Assert.Equal((false, false), (worker.IsShown(), panel.IsShown()));
    }

    [Fact]
    public void MarkerBouncesAndRests()
    {
        StartGame();
        GConfig.I.upDownPopUpSpeed = 60f;
        var go = new GameObject("Marker");
        go.transform.position = new Vector3(2f, 3f, 0f);
        WarningPopUp_Simpler marker = go.AddComponent<WarningPopUp_Simpler>();
        (marker.bgUI, marker.arrowUI, marker.iconUI) = (go.AddComponent<Image>(), go.AddComponent<Image>(), go.AddComponent<Image>());
        Vector3 rest = new Vector3(2f, 3f, 0f), offset = new Vector3(2f, 13f, 0f);

        // The marker stays at rest on the first frame and is 10 units up after the second.
        RunFrames(1);
        Assert.Equal(rest, go.transform.position);
        RunFrames(1);
        Assert.Equal(offset, go.transform.position);
        // Hiding disables the marker and its icon and leaves it where it stopped.
        marker.Hide();
        RunFrames(1);
        Assert.Equal((false, false, offset), (marker.enabled, marker.iconUI.enabled, go.transform.position));
        marker.Show();
        // With the bounce off, the next frame after Show puts the marker back at rest.
        marker.upDownAnimEnabled = false;
        RunFrames(1);
        Assert.Equal((true, true, rest), (marker.enabled, marker.iconUI.enabled, go.transform.position));
    }
}
