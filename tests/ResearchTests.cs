using System.Linq;
using UnityEngine;
using Xunit;

public class ResearchTests : GameTest
{
    /// <summary>
    /// Each call makes a definition whose job starts locked. With supported set, it also registers
    /// a research node, so "noPath" stays without a research path.
    /// </summary>
    static BuildingDefinition Building(string name, bool locked = false, bool supported = true)
    {
        var d = ScriptableObject.CreateInstance<BuildingDefinition>();
        (d.name, d.locked, d.jobDefinition) = (name, locked, ScriptableObject.CreateInstance<JobDefinition>());
        // The job starts locked so that choosing the building can be seen to unlock it.
        d.jobDefinition.locked = true;
        if (supported)
            Game.I.researchHandler.nodes.Add(new ResearchBuildingNode { buildingDef = d });
        return d;
    }

    static BuildingResearchContainer Container(int id, params BuildingDefinition[] defs)
    {
        var c = new BuildingResearchContainer(id, defs.ToList());
        Game.I.researchHandler.containers.Add(c);
        return c;
    }

    [Fact]
    public void ChoiceFallsBackFollowsItsDefinitionAndSurvivesSaveAndLoad()
    {
        StartGame();
        BuildingDefinition later = Building("later", true), noPath = Building("noPath", supported: false), farm = Building("farm");
        BuildingDefinition wall = Building("wall"), unbuildable = Building("unbuildable");
        unbuildable.CantBeBuilt = true;
        BuildingResearchContainer c = Container(1, later, noPath, farm, unbuildable);
        c.nextContainer = Container(2, wall);

        // Index 1 is "noPath", which has no research node, so the choice falls forward to "farm"
        // at index 2.
        c.SelectChoice(1);

        Assert.Equal((farm, 2, farm.ID), (c.ChosenDefinition, c.ChosenIndex, c.ChosenDefID));
        Assert.True(farm.IsEncountered() && farm.jobDefinition.IsUnlocked());
        // A container holding a single definition picks it without an explicit choice.
        Assert.Same(wall, c.nextContainer.ChosenDefinition);
        // "unbuildable" is CantBeBuilt and is left out of the listing, so the count is 3.
        Assert.Equal("ID 1 - N3: {later, noPath, farm} Chosen farm", c.ToString());
        // The chosen index is worked out from the chosen definition. Unlocking "later" moves it
        // from 2 to 3 while the choice stays "farm".
        later.locked = false;
        Assert.Equal(3, c.ChosenIndex);

        var data = new SaveGameData();
        data.Initialise(Game.I);
        // The save round trip runs as a coroutine, so frames must pass before the choices are
        // checked again.
        Game.I.StartCoroutine(data.Test(Game.I));
        RunFrames(3);
        Assert.Equal((farm, wall), (c.ChosenDefinition, c.nextContainer.ChosenDefinition));
    }

    [Fact]
    public void NothingSelectableOutOfRangeLoadingAndOldLogic()
    {
        StartGame();
        BuildingDefinition noPath = Building("noPath", supported: false), needsMill = Building("needsMill"), mill = Building("mill");
        needsMill.prerequisites.Add(mill);
        BuildingResearchContainer c = Container(1, noPath, needsMill);
        c.nextContainer = Container(2, Building("farm"));

        // "noPath" has no node, and the prerequisite "mill" sits in no container. Nothing is
        // selectable, so the index stays 0.
        c.SelectChoice(1);
        Assert.Equal((0, false), (c.ChosenIndex, needsMill.IsEncountered()));

        // Once "mill" sits in a container, the prerequisite can be met. While loading, the choice
        // does not make the next container choose.
        Container(3, mill);
        c.SelectChoice(1, isLoading: true);
        Assert.Equal((needsMill, false), (c.ChosenDefinition, c.nextContainer.AlreadyChosen));

        // Index 3 is out of range for two definitions, so the index and the definition ID both
        // reset to 0.
        c.SelectChoice(3);
        Assert.Equal((0, 0), (c.ChosenIndex, c.ChosenDefID));

        // This flag is static and shared by every test, so the finally block must restore it.
        BuildingResearchContainer.USE_NEW_CONTAINER_LOGIC = false;
        try
        {
            c.SelectChoice(2, isLoading: true);
            Assert.Equal(2, Game.I.researchHandler.containerSelectionChoices[1]);
            Assert.Equal(new[] { needsMill }, c.GetAllDefinitions());
        }
        finally
        {
            BuildingResearchContainer.USE_NEW_CONTAINER_LOGIC = true;
        }
    }

    [Fact]
    public void HiddenPathListsASharedOutputOnce()
    {
        StartGame();
        GameElementDefinition grain = ScriptableObject.CreateInstance<ResourceType>(), flour = ScriptableObject.CreateInstance<ResourceType>();
        // The output of "locked" must not be listed, and grain, made by both "field" and "mill",
        // must appear once.
        BuildingDefinition field = Building("field"), mill = Building("mill"), locked = Building("locked", true);
        field.outputs.Add(grain);
        mill.outputs.AddRange(new[] { grain, flour });
        locked.outputs.Add(ScriptableObject.CreateInstance<ResourceType>());
        var ui = new GameObject("HiddenPath").AddComponent<HiddenPathUI>();
        ui.productionsUI = new GameObject("List").AddComponent<GameDefListUI>();

        ui.AssignContainer(Container(1, field, locked, mill));

        Assert.Equal(new[] { grain, flour }, ui.productionsUI.definitions);
    }
}
