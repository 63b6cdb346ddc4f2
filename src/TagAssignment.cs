using System;

[Serializable]
public class TagAssignment
{
    public TraitDefinition Trait;

    public string GetPrettyName_Default() => Trait.GetPrettyName();
}
