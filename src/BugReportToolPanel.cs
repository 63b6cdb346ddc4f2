public class BugReportToolPanel
{
    /// <summary>
    /// Starts false, and nothing in this class ever sets it.
    /// </summary>
    public bool IsOpen;
}
