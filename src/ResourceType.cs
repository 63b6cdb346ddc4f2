using UnityEngine;

public class ResourceType : GameElementDefinition
{
    /// <summary>
    /// Holds both SpecificIcon and sprite; nothing here chooses between them.
    /// </summary>
    public Sprite SpecificIcon;
    public Sprite sprite;
}
