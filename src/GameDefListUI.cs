using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A list of game definitions.
/// </summary>
public class GameDefListUI : GameUIElement
{
    public List<GameElementDefinition> definitions = new List<GameElementDefinition>();

    public void AssignList(IEnumerable<GameElementDefinition> defs)
    {
        definitions = defs.ToList();
    }
}
