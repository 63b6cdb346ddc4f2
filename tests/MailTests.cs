using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SmtpStandIn;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0014

public class MailTests : GameTest
{
    // Runs frames until the mail coroutine shows its message, for at most ten seconds.
    static string SendAndWait(Action send)
    {
        string log = CaptureTests.Log(send);
        var clock = Stopwatch.StartNew();
        // The ten-second cap ends the wait if the send never reports back.
        while (!log.Contains("[Message]") && clock.Elapsed.TotalSeconds < 10)
        {
            Thread.Sleep(10);
            // Output printed during each frame is appended, because the coroutine reports from a
            // later frame.
            log += CaptureTests.Log(Host.RunFrame);
        }
        return log;
    }

    [Fact]
    public void AutomaticMailReachesTheServerWithSubjectAndAttachment()
    {
        // Port 0 makes the system pick a free port. The listener is stopped so the local server
        // can bind to that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        using LocalSmtpServer server = LocalSmtpServer.Start(port);
        // Only the local server's own certificate passes. The callback is cleared in finally so
        // later tests get default validation back.
        ServicePointManager.ServerCertificateValidationCallback = (s, cert, chain, e) =>
            cert != null && cert.GetCertHashString() == server.Certificate.GetCertHashString();
        try
        {
            StartGame();
            GConfig.I.mailPort = port;
            string file = Path.Combine(dataPath, "player.log");
            File.WriteAllText(file, "last lines of the log");

            string log = SendAndWait(() => MailHelper.I.StartCoroutine(MailHelper.I.SendMailCO("Feedback: camera", true, file)));

            Assert.Contains("[Message] Mail sent", log);
            string mail = Assert.Single(server.Messages);
            Assert.Contains("Subject: Feedback: camera", mail);
            Assert.Contains("Version " + VersionChecker.I.VersionText, mail);
            Assert.Contains("SteamName " + Game.I.playerGameDetails.personaName, mail);
            // The attached log is expected base64-encoded in the message body.
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(file)), mail);
        }
        finally
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    [Fact]
    public void ErrorReportsShowTheFailureOrOpenTheMailClient()
    {
        StartGame();

        string log = SendAndWait(() => Game.I.bugReportHandler.SendErrorReport("Crash", true));
        // No server is listening in this test, so the send reports failure.
        Assert.Contains("[Message] The mail could not be sent", log);

        log = CaptureTests.Log(() => Game.I.bugReportHandler.SendErrorReport("Crash: a+b c", false));
        Assert.Contains("[Application] OpenURL mailto:feedback@studio.example?subject=Crash%3A%20a%2Bb%20c&body=Please%20Enter%20your%20message%20here%0A", log);
        // Spaces and plus signs must be percent-encoded. A bare + in a mail link would be read as
        // a space.
        Assert.DoesNotContain("+", log.Substring(log.IndexOf("mailto:")));
    }
}
