public class PipoEventSelector : EventSelector
{
    /// <summary>
    /// Each selector gets its own filters object, never a shared one.
    /// </summary>
    public PipSelectionFilters pipSelectionFilters = new PipSelectionFilters();
}
