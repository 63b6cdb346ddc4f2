public class TraitDefinition : GameElementDefinition
{
    public LabelDefinition LabelDef;
}
