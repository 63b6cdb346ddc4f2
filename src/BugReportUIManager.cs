/// <summary>
/// The bug report tool; input goes to it while its panel is open.
/// </summary>
public class BugReportUIManager
{
    public static BugReportUIManager Instance = new BugReportUIManager();

    public BugReportToolPanel ToolPanel = new BugReportToolPanel();
}
