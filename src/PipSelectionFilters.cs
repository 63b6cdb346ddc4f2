using System;
using System.Collections.Generic;

/// <summary>
/// The traits a pip must have to be selected.
/// </summary>
[Serializable]
public class PipSelectionFilters
{
    public List<TraitDefinition> traits = new List<TraitDefinition>();
}
