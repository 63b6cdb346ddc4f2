using UnityEngine.UI;

/// <summary>
/// Shows a worker: its definition's icon, a value, and its name and tooltip.
/// </summary>
public class WorkerUI : GameUIElement
{
    public Image iconUI;
    public GameElementDefinition definition;
    public ToggledInt value;
    public LocKey workerName;
    public LocKey tooltip;

    public void Assign(GameElementDefinition def, ToggledInt value, LocKey name, LocKey tooltip)
    {
        definition = def;
        this.value = value;
        workerName = name;
        this.tooltip = tooltip;
        if (iconUI != null)
            iconUI.sprite = def != null ? def.Icon : null;
    }
}
