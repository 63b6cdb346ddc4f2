using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResearchTests : GameTest
{
    static T Def<T>(string name, bool locked = false) where T : GameElementDefinition
    {
        T d = ScriptableObject.CreateInstance<T>();
        d.name = name;
        d.locked = locked;
        return d;
    }

    static BuildingDefinition Building(string name, bool locked = false, bool supported = true)
    {
        BuildingDefinition d = Def<BuildingDefinition>(name, locked);
        d.jobDefinition = Def<JobDefinition>(name + "_job", true);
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
        BuildingDefinition later = Building("later", locked: true), noPath = Building("noPath", supported: false), farm = Building("farm");
        BuildingDefinition wall = Building("wall"), unbuildable = Building("unbuildable");
        unbuildable.CantBeBuilt = true;
        BuildingResearchContainer next = Container(2, wall);
        BuildingResearchContainer c = Container(1, later, noPath, farm, unbuildable);
        c.nextContainer = next;

        c.SelectChoice(1);

        Assert.Same(farm, c.ChosenDefinition);
        Assert.Equal(2, c.ChosenIndex);
        Assert.Equal(farm.ID, c.ChosenDefID);
        Assert.True(farm.IsEncountered());
        Assert.True(farm.jobDefinition.IsUnlocked());
        Assert.Same(wall, next.ChosenDefinition);
        Assert.Equal("ID 1 - N3: {later, noPath, farm} Chosen farm", c.ToString());

        later.locked = false;
        Assert.Equal(3, c.ChosenIndex);
        Assert.Same(farm, c.CurrentDefinition);

        var data = new SaveGameData();
        data.Initialise(Game.I);
        Game.I.StartCoroutine(data.Test(Game.I));
        RunFrames(3);
        Assert.Same(farm, c.ChosenDefinition);
        Assert.Same(wall, next.ChosenDefinition);
    }

    [Fact]
    public void NothingSelectableOutOfRangeAndOldLogic()
    {
        StartGame();
        BuildingDefinition noPath = Building("noPath", supported: false), farm = Building("farm");
        BuildingDefinition needsMill = Building("needsMill"), mill = Building("mill");
        needsMill.prerequisites.Add(mill);
        BuildingResearchContainer c = Container(1, noPath, needsMill);
        BuildingResearchContainer other = Container(2, farm);

        c.SelectChoice(1);
        Assert.Equal(0, c.ChosenIndex);
        Assert.False(c.AlreadyChosen);
        Assert.False(needsMill.IsEncountered());

        Container(3, mill);
        c.nextContainer = other;
        c.SelectChoice(1, isLoading: true);
        Assert.Same(needsMill, c.ChosenDefinition);
        Assert.False(other.AlreadyChosen);

        c.SelectChoice(3);
        Assert.Equal(0, c.ChosenIndex);
        Assert.Equal(0, c.ChosenDefID);

        BuildingResearchContainer.USE_NEW_CONTAINER_LOGIC = false;
        try
        {
            c.SelectChoice(2);
            Assert.Equal(2, Game.I.researchHandler.containerSelectionChoices[1]);
            Assert.Equal(new[] { needsMill }, c.GetAllDefinitions());
        }
        finally
        {
            BuildingResearchContainer.USE_NEW_CONTAINER_LOGIC = true;
        }

        BuildingResearchContainer locked = Container(4, Building("a", true), Building("b", true));
        Assert.True(locked.AllLocked());
        Assert.False(other.AllLocked());
        Assert.Equal("a", locked.GetFirstDefinition().name);
        Assert.Equal(0, locked.NChoices);
        BuildingDefinition unbuildable = Building("unbuildable");
        unbuildable.CantBeBuilt = true;
        Assert.Empty(new BuildingResearchContainer(5, unbuildable).GetAllDefinitions());
    }

    [Fact]
    public void HiddenPathListsASharedOutputOnce()
    {
        StartGame();
        GameElementDefinition grain = Def<ResourceType>("grain"), flour = Def<ResourceType>("flour");
        BuildingDefinition field = Building("field"), mill = Building("mill"), locked = Building("locked", true);
        field.outputs.Add(grain);
        mill.outputs.AddRange(new[] { grain, flour });
        locked.outputs.Add(Def<ResourceType>("bread"));
        var ui = new GameObject("HiddenPath").AddComponent<HiddenPathUI>();
        ui.productionsUI = new GameObject("List").AddComponent<GameDefListUI>();

        ui.AssignContainer(Container(1, field, locked, mill));

        Assert.Equal(new[] { grain, flour }, ui.productionsUI.definitions);
    }
}
