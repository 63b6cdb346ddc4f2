/// <summary>
/// Sends error reports as feedback mail.
/// </summary>
public class BugReportHandler
{
    public void SendErrorReport(string subject, bool automatic)
    {
        MailHelper.I.StartCoroutine(MailHelper.I.SendMailCO(subject, automatic));
    }
}
