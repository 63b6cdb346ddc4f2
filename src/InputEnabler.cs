/// <summary>
/// Which input layer is open on top; input reaches a layer only when none above it is open.
/// </summary>
public class InputEnabler
{
    public enum InputLayer
    {
        GAME
    }

    public static InputEnabler Instance = new InputEnabler();

    public InputLayer highestOpenLayer = InputLayer.GAME;

    public bool CanInteractInGame => CanInteract(InputLayer.GAME);

    public bool CanInteract(InputLayer layer) => layer >= highestOpenLayer;

    public InputLayer CurrentOpenHighestLayer() => highestOpenLayer;
}
