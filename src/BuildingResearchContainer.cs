/*
 * Groups the buildable building definitions that compete for one research slot and tracks which
 * one the player picked. The pick lives in the research handler's dictionaries, keyed by the
 * container id. It is a 1-based position among the currently unlocked definitions, and 0 means
 * nothing is chosen. When USE_NEW_CONTAINER_LOGIC is on it is stored as a definition ID, otherwise
 * as the raw position. SelectChoice checks the pick, falls back to the first usable unlocked
 * definition, unlocks it and passes the requested position on to a linked next container.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Cat;
using Debug = UnityEngine.Debug;

[Serializable]
public class BuildingResearchContainer 
{
    /// <summary>
    /// Key into the research handler's selection dictionaries; containers with the same id share
    /// one choice.
    /// </summary>
    private int id;
    /// <summary>
    /// Holds only definitions that are not CantBeBuilt, in constructor order; under the old logic
    /// SelectChoice shrinks it to the chosen one.
    /// </summary>
    private List<BuildingDefinition> definitions;

    /// <summary>
    /// When set, a SelectChoice that is not loading passes the same requested position to this
    /// container, so chained containers follow one pick.
    /// </summary>
    public BuildingResearchContainer nextContainer;

    public int ChosenIndex 
    {
        get 
        {
            // The stored definition ID is mapped back to its current slot: with unlocked [A(ID 7),
            // B(ID 9)] and stored ID 9, the lookup gives 1 and the getter returns 2. An ID that is
            // no longer unlocked gives 0 and so resolves to the first unlocked definition.
            if(USE_NEW_CONTAINER_LOGIC && ChosenDefID > 0) {
                return IndexOfUnlockedDef(ChosenDefID) + 1;
            }

            int v;
            // The position dictionary is also read under the new logic when no definition ID above
            // zero is stored.
            if(Game.I.researchHandler.containerSelectionChoices.TryGetValue(id, out v)) {
                return v;
            }
            return 0;
        }

        set 
        {
            if(USE_NEW_CONTAINER_LOGIC) {
                // Zero clears both dictionaries, so neither the ID path nor the position path
                // reports a choice.
                if(value == 0) {
                    Game.I.researchHandler.containerSelectionChoices[id] = 0;
                    Game.I.researchHandler.containerSelectionChoices_DefID[id] = 0;
                    return;
                }
                // Converts the 1-based value to a list position; value 2 with unlocked [A, B]
                // selects B.
                int i = value - 1;

                var ulist = GetAllUnlockedDefinitions();
                if(i >= ulist.Count || i < 0) {
                    if(DConfig.I.researchRandomizerVerbose) {
                        Cat.Debug.LogError($"FIX: ACTUAL INDEX WRONG (requested {i} out of {ulist.Count}), revert to 0 then");
                    }

                    Game.I.researchHandler.containerSelectionChoices[id] = 0;
                    Game.I.researchHandler.containerSelectionChoices_DefID[id] = 0;
                    return;
                }
                
                var actualDef = ulist[i];
                // Only the definition ID is stored, so the choice follows its definition when the
                // unlocked set changes; the position dictionary is left as it was.
                Game.I.researchHandler.containerSelectionChoices_DefID[id] = actualDef.ID;
                return;
            }

            Game.I.researchHandler.containerSelectionChoices[id] = value;
        }
    }

    public int IndexOfUnlockedDef(int defID) {
        var ulist = GetAllUnlockedDefinitions();
        for (int i = 0; i < ulist.Count; i++)
        {
            if(ulist[i].ID == defID) return i;
        }
        // A miss returns 0 rather than -1, which callers read as the first unlocked definition.
        Debug.LogError($"Could not find def {defID}");
        return 0;
    }

    public BuildingDefinition ChosenDefinition 
    {
        get {
            var ulist = GetAllUnlockedDefinitions();
            if(ulist.Count == 0) return null;
            // A container that is not chosen (index 0) also lands here and logs, which is why
            // CurrentDefinition checks AlreadyChosen first.
            if((ChosenIndex - 1 < 0) || ChosenIndex - 1 >= ulist.Count) 
            {
                Debug.LogError($"Requesting chosen index {ChosenIndex} (-1 is {ChosenIndex-1}) but we have unlocked {ulist.Count}");
                return null;
            }
            else {
                return ulist[ChosenIndex-1];
            }
        }
    }

    public int ChosenDefID {
        get {
            int v;
            if(Game.I.researchHandler.containerSelectionChoices_DefID.TryGetValue(id, out v)) {
                return v;
            }
            return 0;
        }

        set 
        {
            Game.I.researchHandler.containerSelectionChoices_DefID[id] = value;
        }
    }

    public bool AlreadyChosen {
        get {
            return ChosenIndex > 0;
        }
    }

    public bool IsChoiceToBeChosen() {
        return !AlreadyChosen;
    }
    
    public int Id => id;
    /// <summary>
    /// These read from GetFirstDefinition, so the container must hold at least one non-null
    /// definition.
    /// </summary>
    public int TierIndex => GetFirstDefinition().tierIndex;
    public int SectionIndex => GetFirstDefinition().ResearchSectionIndex;

    public int NeededResearchPoints => GetFirstDefinition().GetNeededResearchPoints();

    public bool IsAnUpgrade() => GetFirstDefinition().IsAnUpgrade();

    public int NChoices => GetAllUnlockedDefinitions().Count;
    public BuildingDefinition CurrentDefinition {
        get {
            if(AlreadyChosen) return ChosenDefinition;
            return GetFirstDefinition();
        }
    }
    
    public void SelectChoice(int index, bool isLoading = false) 
    {
        // Zero or negative is not a request and leaves the stored choice unchanged.
        if(index <= 0) 
        {
            return;
        }

        // This is stored early so the setter already clears an out-of-range request; it is stored
        // again at the end once the final choice is known.
        ChosenIndex = index;
        var actualIndex = index - 1;

        //index of the all unlocked list
        var ulist = GetAllUnlockedDefinitions();

        if(actualIndex >= ulist.Count) {
            Debug.LogError($"[RES CHOICE] Trying to load unlocked index {actualIndex} for container [{definitions.Select(x => x.name).ToJoinedString("", "", ", ")}], but total unlockeds are {ulist.Count}. Forcing NOT CHOSEN.");
            ChosenIndex = 0;
            return;
        }

        if(DConfig.I.researchRandomizerVerbose) {
            Debug.Log($"[RES CHOICE] {(isLoading ? "Loaded" : "Selected")} {actualIndex} for container, i.e. def {ulist[actualIndex].name} out of unlocked ({ulist.Select(x => x.name).ToJoinedString("", "", ", ")}) total defs ({definitions.Select(x => x.name).ToJoinedString("", "", ", ")})"); 
        }

        var choice = ulist[actualIndex];
        // A pick whose path is unsupported or whose prerequisites are not in containers falls back
        // to the first unlocked definition that passes both checks. With unlocked [A, B, C],
        // request 2, B failing and A passing, the result is A.
        if(!Game.I.researchHandler.HasItsPathSupported(choice) || !choice.HasPrerequisiteInContainers()) {
            if(!Game.I.researchHandler.HasItsPathSupported(choice)) {
                Debug.LogError($"[RES CHOICE] WRONG! Trying to load unlocked index {actualIndex} for container with {definitions.Select(x => x.name).ToJoinedString("", "", ", ")}, but its path is not supported. Choose another then!");
            }

            if(!choice.HasPrerequisiteInContainers()) {
                Debug.LogError($"[RES CHOICE] WRONG! Trying to load unlocked index {actualIndex} for container with {definitions.Select(x => x.name).ToJoinedString("", "", ", ")}, PREREQS NOT IN CONTAINERS!");
            }
            

            choice = null;
            for (int i = 0; i < ulist.Count; i++)
            {
                var item = ulist[i];
                if(Game.I.researchHandler.HasItsPathSupported(item) && item.HasPrerequisiteInContainers()) {
                    choice = item;
                    break;
                }
            }
        }

        if(choice == null) {
            Debug.LogError($"[RES CHOICE] Still nothing could be selected! Should not happen! Force as not chosen then.");
            ChosenIndex = 0;
            return;
        }
        
        if(!USE_NEW_CONTAINER_LOGIC) {
            // The old logic collapses the container to the chosen definition, while the position
            // below still uses the unlocked list gathered earlier.
            definitions = new List<BuildingDefinition> { choice };
        }
        if(DConfig.I.researchRandomizerVerbose) {
            // ChosenDefID still reflects the requested position here, not any fallback.
            Debug.LogError($"[RES CHOICE] Container {ToString()} SET TO choice {actualIndex} (def id {ChosenDefID}): {(choice != null ? choice.name : "NULL")}");
        }
        
        if(!isLoading && nextContainer != null) {
            // This forwards the originally requested index, before it is replaced by the
            // fallback's position.
            nextContainer.SelectChoice(index);
        }
        

        if(choice != null) {
            // Works out the final choice's 1-based position; A in the example above gives 1.
            index = ulist.IndexOf(choice) + 1;

            if(choice.jobDefinition != null) 
            {
                // The linked job is unlocked when the building is locked or not yet encountered,
                // and this happens before the building is marked encountered.
                if(choice.IsLocked() || !choice.IsEncountered()) {
                    choice.jobDefinition.DirectUnlock(true);
                }   
            }
            choice.SetEncountered();
        }
        ChosenIndex = index;
    }

    /// <summary>
    /// Prefers the first non-null unlocked definition, then any non-null one, and returns null only
    /// for an empty or all-null list.
    /// </summary>
    public BuildingDefinition GetFirstDefinition() {
        bool found = false;
        BuildingDefinition first = null;
        for (int i = 0; i < definitions.Count; i++)
        {
            var item = definitions[i];
            if(item != null && item.IsUnlocked()) {
                first = item;
                found = true;
                break;
            }
        }

        if(found) {
            return first;
        }

        for (int i = 0; i < definitions.Count; i++)
        {
            var item = definitions[i];
            if(item != null) {
                return item;
            }
        }
        
        return null;
    }

    public List<BuildingDefinition> GetAllDefinitions() {
        // Returns the internal list itself, so the caller's edits change this container.
        return definitions;
    }

    public List<BuildingDefinition> GetAllUnlockedDefinitions() {
        // Every call refills one shared buffer, so a list returned earlier changes when this runs
        // again, including through ChosenIndex.
        unlockedDefs.Clear();
        foreach (var item in definitions)
        {
            if(item.IsUnlocked()) {
                unlockedDefs.Add(item);
            }
        }
        return unlockedDefs;
    }

    public List<BuildingDefinition> unlockedDefs = new List<BuildingDefinition>();

    public BuildingResearchContainer(int id, BuildingDefinition def) {
        this.id = id;
        definitions = new List<BuildingDefinition>();

        // A definition that can't be built leaves the container empty.
        if(def.CantBeBuilt) return;
        
        definitions.Add(def);
    }

    public BuildingResearchContainer(int id, List<BuildingDefinition> defs) {
        this.id = id;
        this.definitions = new List<BuildingDefinition>();

        foreach (var item in defs)
        {
            if(item.CantBeBuilt) continue;
            
            this.definitions.Add(item);
        }
    }

    public override string ToString() {
        var res = $"ID {Id} - N{definitions.Count}: {definitions.Select(x => x != null ? x.name : "NONE").ToJoinedString("{", "}", ", ")}";
        if(AlreadyChosen) {
            res += " Chosen " + ChosenDefinition.name;
        }
        return res;
    }

    public bool AllLocked() {
        // An empty container counts as all locked.
        foreach (var item in definitions)
        {
            if(!item.IsLocked()) return false;
        }
        return true;
    }

    public IEnumerable<GameElementDefinition> GetAllOutputDefinitions() 
    {
        // Lazily yields every output of each unlocked definition in order; outputs shared by
        // several definitions repeat.
        List<BuildingDefinition> ulist = GetAllUnlockedDefinitions();
        for (int iUnlocked = 0; iUnlocked < ulist.Count; iUnlocked++)
        {
            BuildingDefinition definition = ulist[iUnlocked];
            foreach (var item in definition.AllOutputDefinitions)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// This is static and mutable, so changing it switches how every container stores and reads its
    /// choice.
    /// </summary>
    public static bool USE_NEW_CONTAINER_LOGIC = true;
}
