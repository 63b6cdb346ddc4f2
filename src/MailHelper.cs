/*
 * Sends player feedback in one of two ways: by SMTP with files attached, or by opening the system
 * mail client on a prefilled mailto link. In automatic mode SendMailCO builds the message, starts
 * an async send, then polls each frame until HandleSendCompleted raises the shared mailSent flag.
 * It then shows a localized result message and disposes the message and its attachments. In manual
 * mode it opens the link and returns, and the user finishes the send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using UnityEngine;
using Cat.Localization;



public class MailHelper : MonoSingleton<MailHelper>
{
    /// <summary>
    /// Volatile so that the write made in HandleSendCompleted is seen by the polling loop in
    /// WaitForSentCO.
    /// </summary>
    private volatile bool mailSent;

    private MailMessage mail;

    private AsyncCompletedEventArgs lastArgs;


    /// <summary>
    /// In automatic mode the coroutine ends at once if the send could not be started, after
    /// disposing whatever was built; otherwise it lasts until the send completes. In manual mode it
    /// finishes without yielding.
    /// </summary>
    public IEnumerator SendMailCO(string subject, bool automatic, params string[] filesToAttach)
    {
        if (automatic)
        {
            if (!SendMailAutomatic(subject, filesToAttach))
            {
                Dispose();
                yield break;
            }
            yield return WaitForSentCO();
        }
        else
        {
            SendMailManual(subject, filesToAttach);
            // The user will do the sending.
        }
    }

    /// <summary>
    /// Returns false only when building the message or starting SendAsync throws, for example when
    /// an attachment path cannot be opened. True means the send was started, not that it succeeded;
    /// the outcome arrives later through HandleSendCompleted.
    /// </summary>
    bool SendMailAutomatic(string subject, params string[] filesToAttach)
    {
        var sendDone = true;
        try
        {
            mailSent = false;

            mail = new MailMessage();

            mail.From = new MailAddress("feedback@studio.example");
            mail.To.Add("feedback@studio.example");
            mail.Subject = subject;
            mail.Body = "Version " + VersionChecker.I.VersionText+"\n SteamName "+MonoSingleton<Game>.I.playerGameDetails.personaName;

            foreach (var file in filesToAttach)
            {
                mail.Attachments.Add(new System.Net.Mail.Attachment(file));

            }

            SmtpClient smtpServer = new SmtpClient(GConfig.I.mailServer);
            smtpServer.Port = GConfig.I.mailPort;
            smtpServer.Credentials = new System.Net.NetworkCredential("feedback@studio.example", GConfig.I.mailPassword);
            smtpServer.EnableSsl = true;

            smtpServer.UseDefaultCredentials = false;

            // The handler is attached before SendAsync so the completion event cannot fire before
            // anyone is listening.
            smtpServer.SendCompleted += new SendCompletedEventHandler(HandleSendCompleted);

            smtpServer.SendAsync(mail, null);

        }
        catch (Exception ex)
        {
            Debug.LogError("Exception when sending mail: " + ex.Message);
            sendDone = false;
        }
        return sendDone;
    }

    /// <summary>
    /// Disposes each attachment and then the message, which releases the attachment file handles;
    /// it does nothing when no message was built.
    /// </summary>
    void Dispose()
    {
        if (mail != null)
        {
            foreach (var a in mail.Attachments)
            {
                a.Dispose();
            }
            mail.Dispose();
        }
    }

    IEnumerator WaitForSentCO()
    {
        // Checked once per frame; lastArgs is only read after this loop exits, because the handler
        // stores it before it raises the flag.
        while (!mailSent)
            yield return null;

        if (lastArgs.Error != null)
        {
            ShortMessageGUI.AddMessage(LocalizationEngine.GetText("msg_mail_error"),"mail");
            Debug.LogError("Error sending mail: " + lastArgs.Error);
        }
        else
        {
            ShortMessageGUI.AddMessage(LocalizationEngine.GetText("msg_mail_sent"), "mail");
            Debug.Log("Mail sent");
        }


        // Cleaning the mess.
        if (mail != null)
        {
            Dispose();
        }
    }

    void HandleSendCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // The result is stored before the flag, because WaitForSentCO reads it once the flag is
        // set.
        lastArgs = e;
        ((SmtpClient)sender).Dispose();
        mailSent = true;
    }

    /// <summary>
    /// Fills the mail body with a template that holds the device model and the OS, and escapes both
    /// the subject and the body so they fit in a mailto URL.
    /// </summary>
    void SendMailManual(string subject, params string[] filesToAttach)
    {
        string feedbackAddress = "feedback@studio.example";
        subject = MyEscapeURL(subject);
        string body = MyEscapeURL("Please Enter your message here\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: "
                                  + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem
                                  + "\n\n________");
        Application.OpenURL("mailto:" + feedbackAddress
                                      + "?subject=" + subject
                                      + "&body=" + body);

    }

    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
