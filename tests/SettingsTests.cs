/*
 * Checks the settings window's buttons and back key, and the feedback mail. `Open` resets the host
 * and shows the window. Input goes through the host's touch, tap and key calls, with engine time
 * advanced so the slide animations finish before state is read. The mail test runs a one-session
 * SMTP server on loopback. It presents a self-signed certificate that the test adds to the current
 * user's root store for the run and removes in `finally`.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    private static SettingWindow Open()
    {
        TestHost.Reset();
        SettingWindow window = SettingWindow.GetInstance();
        window.Show();
        return window;
    }

    [Fact]
    public void SettingsButtonsDoTheirJobsAndCancelHides()
    {
        SettingWindow window = Open();
        // One second lets the window slide in before its buttons are tapped.
        EngineHost.Run(1f);
        string root = window.name + "/";
        // Tapping the title does nothing, and the window stays shown.
        TestHost.Tap(root + "Title");
        EngineHost.Run(1f);
        Assert.True(window.gameObject.activeSelf);
        Vector3 knob = TestHost.Find(root + "Sound/Button").transform.position;
        // Dragging the sound knob 60 units left turns sound off.
        TestHost.Touch(knob, TouchPhase.Began);
        TestHost.Touch(knob + new Vector3(-30, 0, 0), TouchPhase.Moved);
        TestHost.Touch(knob + new Vector3(-60, 0, 0), TouchPhase.Ended);
        Assert.True(SoundManager.closeSound);
        bool notify = UserInformation.receiveNotification;
        TestHost.Tap(root + "Notification/Touch");
        Assert.NotEqual(notify, UserInformation.receiveNotification);
        // Tapping the sound row turns it back on.
        TestHost.Tap(root + "Sound/Touch");
        Assert.False(SoundManager.closeSound);

        // Rate marks the game as rated, and Help opens the notices window titled HELP.
        TestHost.Tap(root + "Rate");
        Assert.Equal(1, PlayerPrefControler.haveRated);
        TestHost.Tap(root + "Help");
        Assert.Equal("HELP", NoticesWindow.GetInstance().title.text);
        TestHost.Tap("NoticesWindow(Clone)/CloseButton");
        TestHost.Tap(root + "Email");
        // Rate, Help and Email open their links and mail draft through the host, which logs them
        // to `Output`.
        string output = TestHost.Output.ToString();
        Assert.Contains("store/apps/details?id=com.lantevan.zet", output);
        Assert.Contains("OpenURL: http://content.example/ZEO/Cover.htm", output);
        Assert.Contains("mailto:feedback@support.example?subject=Feedback%20Of%20Zombie%20Storm&body=Country%3A%20", output);

        // The button is named "Cancle" in the prefab, and it slides the window out and deactivates
        // it.
        TestHost.Tap(root + "Cancle");
        EngineHost.Run(1f);
        Assert.False(window.gameObject.activeSelf);
    }

    [Fact]
    public void BackKeyHidesOnlyOnceTheWindowHasArrived()
    {
        SettingWindow window = Open();
        // After one frame the window is still arriving, and Escape is ignored. After a second, the
        // window sits at y 0.
        EngineHost.Step();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.Equal(0, window.transform.position.y, 3);
        // Once in place, Escape hides it.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.False(window.gameObject.activeSelf);

        // Hidden by the mask outside the panel or by Cancel, the window no longer takes the key.
        window.Show();
        EngineHost.Run(1f);
        // A touch at (440, 290) lands on the mask outside the panel and hides the window.
        TestHost.Touch(new Vector3(440, 290, 0), TouchPhase.Began);
        TestHost.Touch(new Vector3(440, 290, 0), TouchPhase.Ended);
        EngineHost.Run(1f);
        Assert.False(window.gameObject.activeSelf);
        window.Show();
        EngineHost.Step();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.Equal(0, window.transform.position.y, 3);
        TestHost.Tap(window.name + "/Cancle");
        EngineHost.Run(1f);
        // After Cancel, Escape must not reach the hidden window, so no back sound is logged.
        TestHost.Output.Clear();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.DoesNotContain("[Sound] back", TestHost.Output.ToString());
    }

    [Fact]
    public void SendmailMailsTheLogOverTlsAndRetriesAfterAFailure()
    {
        TestHost.Reset();
        Log.Normal("feedback log line");
        // Sets the feedback id that the mail's user line reads.
        GameGlobal.FeedbackId = 12345;
        var req = new CertificateRequest("CN=127.0.0.1", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var san = new SubjectAlternativeNameBuilder();
        san.AddIpAddress(IPAddress.Loopback);
        req.CertificateExtensions.Add(san.Build());
        // Export and reload as PKCS#12 keep the private key with the certificate for the server's
        // TLS handshake. The store gets a copy holding only the public certificate.
        X509Certificate2 cert = X509CertificateLoader.LoadPkcs12(req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1)).Export(X509ContentType.Pfx), null);
        X509Certificate2 trusted = X509CertificateLoader.LoadCertificate(cert.RawData);
        var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.Add(trusted);
        // Port 0 lets the OS pick a free port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            Environment.SetEnvironmentVariable("SMTP_HOST", "127.0.0.1");
            // Nothing listens on port 1, so the send fails with an `SmtpException`.
            Environment.SetEnvironmentVariable("SMTP_PORT", "1");
            Assert.Throws<SmtpException>(() => StaticData.Sendmail());

            Environment.SetEnvironmentVariable("SMTP_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            // The server runs on a pool thread while `Sendmail` blocks on the calling thread.
            Task<string> mail = Task.Run(() => Sink(listener, cert));
            StaticData.Sendmail();
            Assert.True(mail.Wait(10000));
            Assert.Contains("User ID: yyydyqe", mail.Result);
            // The log file travels as a base64 attachment, and no `logmail.txt` copy is left
            // beside it.
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(Log.logPath)), mail.Result);
            Assert.False(File.Exists(Log.logPath.Replace("log.txt", "logmail.txt")));
        }
        finally
        {
            listener.Stop();
            store.Remove(trusted);
        }
    }

    // One SMTP session that takes the mail only after STARTTLS.
    private static string Sink(TcpListener listener, X509Certificate2 cert)
    {
        using TcpClient client = listener.AcceptTcpClient();
        // `s` and `r` are swapped for TLS ones after STARTTLS. `Say` writes through whichever
        // stream is current.
        Stream s = client.GetStream();
        var r = new StreamReader(s);
        var data = new StringBuilder();
        void Say(string line) => s.Write(Encoding.ASCII.GetBytes(line + "\r\n"));
        Say("220 sink");
        for (string line; (line = r.ReadLine()) != null;)
        {
            if (line.StartsWith("EHLO"))
            {
                // Before TLS, EHLO offers STARTTLS, and afterwards it offers nothing.
                Say(s is SslStream ? "250 sink" : "250-sink\r\n250 STARTTLS");
            }
            else if (line == "STARTTLS")
            {
                Say("220 go");
                // A new reader is needed because the old one reads the plain stream under the TLS
                // layer.
                s = new SslStream(s);
                ((SslStream)s).AuthenticateAsServer(cert);
                r = new StreamReader(s);
            }
            else if (line == "DATA")
            {
                Say("354 go");
                // Body lines are gathered up to the lone "." line, then the session ends with the
                // body returned.
                for (string d; (d = r.ReadLine()) != "."; )
                {
                    data.AppendLine(d);
                }
                Say("250 ok");
                return data.ToString();
            }
            else
            {
                // Any other command is refused until TLS is on, so a mail sent in clear never
                // reaches DATA.
                Say(s is SslStream ? "250 ok" : "530 STARTTLS first");
            }
        }
        // Null when the client closes before DATA.
        return null;
    }
}
