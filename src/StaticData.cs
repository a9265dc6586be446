/*
 * Holds process-wide game settings such as language, text names, gun upgrade percentages and map
 * resource paths, along with a few helpers. Feedback leaves the game in one of two ways: SendEmail
 * builds a device report and opens a mailto link in the platform mail app, while Sendmail sends
 * the report over SMTP with a copy of the log file attached. The remaining helpers return a fixed
 * power multiplier per gun category and load the red-point UI prefab.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using com.lantevan.proto;
using System.IO;
using UnityEngine;

public static class StaticData
{
    public static string language = "English";
	
	public static TextNames textSettings = new TextNames();
	
	public static float gunUpgradeAddPercent = 0.2f;
	public static float[] gunUpgradeSpecialAdd = new float[]{2,15,10,5};
	
	public static float gunTecAddPercent = 0.1f;
	
	/// <summary>
	/// Entries are resource paths; some include a region folder and a file name, and others are a
	/// bare name.
	/// </summary>
	public static string[] MAP_PATH = new string[]{"usa_map_zero_Regions/Map_Zero", "Map_City00_Regions/Map_City00", "Map_City01_Regions/Map_City01", "Map_Desert_Regions/Map_Desert", "Map_Forest_Regions/Map_Forest",
"Map_Ice_Zone_00","Map_Ice_Zone_01", "Map_Airport_Regions/map_airport", "Map_Ocean_0_Regions/Map_Ocean","map_russia_glacier", "map_russian_ice", "Map_WasteLand_Regions/Map_Wasteland"};
	
	/// <summary>
	/// 玩家发送email
	/// </summary>
	public static void SendEmail ()
    {
        byte[] bytes = new byte[4];
        IDEncrypt.IDEncrypt.toByteArray(bytes, 0, GameGlobal.FeedbackId, 4);
        string idStr = IDEncrypt.ZBase32Encoder.Encode(bytes);

        // Subject and body are URL-encoded for the mailto link.
        string body = "Country: " + PlatformUtil.country + "\nDevice Model: " + SystemInfo.deviceModel + "\nDevice MemorySize: " + SystemInfo.systemMemorySize + "\nOS: " + SystemInfo.operatingSystem + "\nGameVersion: " + "1.0.7"
        + "\nLanguage: " + Application.systemLanguage + "\n\t\tIf you think our game has any problems or if you experience the game crashing, please add the following file as an attachment and let us know: \"sdcard/android/data/com.lantevan.zet/file/log/zombie_evil2_log.txt\" \n***************PLEASE DON'T DELETE INFO ABOVE*************\n";

        string mailSubject = "Feedback Of Zombie Storm";
        SoundManager.GetInstance().Play("button", 1.0f);
        // OpenURL only hands the link to the platform; nothing here learns whether a mail was
        // actually sent.
        Application.OpenURL("mailto:feedback@support.example?subject=" + Uri.EscapeDataString(mailSubject) + "&body=" + Uri.EscapeDataString(body));		
	}
    public static void Sendmail()
    {
        // The feedback id is written into 4 bytes and encoded as z-base-32, which gives the short
        // text placed after "User ID" in the body.
        byte[] bytes = new byte[4];
        IDEncrypt.IDEncrypt.toByteArray(bytes, 0, GameGlobal.FeedbackId, 4);
        string idStr = IDEncrypt.ZBase32Encoder.Encode(bytes);

        MailMessage mailmsg = new MailMessage();
        mailmsg.From = new MailAddress("feedback@support.example", "News");
        mailmsg.To.Add("feedback@support.example");

        mailmsg.Subject = "Feedback Of Zombie Evil 2";
        mailmsg.Body = "User ID: " + idStr + "\nCountry: " + PlatformUtil.country + "\nDevice Model: " + SystemInfo.deviceModel + "\nOS: " + SystemInfo.operatingSystem + "\nGameVersion: " + "1.0.7"
              + "\nLanguage: " + Application.systemLanguage + "\n\t\tIf you think our game has any problems or if you experience the game crashing, please add the following file as an attachment and let us know: \"sdcard/android/data/com.lantevan.zet/file/log/zombie_evil2_log.txt\" \n***************PLEASE DON'T DELETE INFO ABOVE*************\n";
        // CopyTo throws if this log file does not exist, so in that case no mail is sent.
        FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/Log/zombie_evil2_log.txt");
        // The log is copied so the attachment does not hold the live log file open; a copy left by
        // a send that failed before the delete is overwritten.
        fileInfo.CopyTo(Application.persistentDataPath + "/Log/zombie_evil2_logmail.txt", true);
        mailmsg.Attachments.Add(new Attachment(string.Empty + Application.persistentDataPath + "/Log/zombie_evil2_logmail.txt"));
        // Host and port come from the SMTP_HOST and SMTP_PORT environment variables when they are
        // set. A non-numeric port value makes int.Parse throw before anything is sent.
        SmtpClient client = new SmtpClient(Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com");
        client.Port = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587");
        client.Credentials = new NetworkCredential("YOUR_SMTP_USER", "YOUR_SMTP_PASSWORD");
        client.EnableSsl = true;
        // The callback is set on ServicePointManager, so it applies process-wide to later TLS
        // connections and not just this send. It accepts a certificate only when the policy check
        // reports no errors.
        ServicePointManager.ServerCertificateValidationCallback = delegate(System.Object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        };
        // Send blocks until the server responds and throws on failure, so the copied log is
        // deleted only after a successful send.
        // The message is disposed even when the send throws, so the attachment lets go of the copy.
        using (mailmsg)
        {
            client.Send(mailmsg);
        }
        // A fresh FileInfo points at the copy; the original log is left in place.
        fileInfo = new FileInfo(Application.persistentDataPath + "/Log/zombie_evil2_logmail.txt");
        fileInfo.Delete();
    }
	
	/// <summary>
	/// 枪的威力
	/// </summary>
	/// <returns>The gun power.</returns>
	/// <param name="category">Category.</param>
	public static float GetGunPowerConst(GunCategory category)
	{
		// Flame gives 4.5, Ground 3, Laser 2.5 and Machine 1; any other category falls through to
		// the same 1 as Machine_Gun.
		switch (category)
		{
		case GunCategory.Machine_Gun:
			return 1f;
		case GunCategory.Flame_Gun:
			return 4.5f;
		case GunCategory.Ground_Gun:
			return 3f;
		case GunCategory.Laser_Gun:
			return 2.5f;
		}
		return 1f;
	}
	
	public static UnityEngine.Object GetRedPointPrefab()
	{
		return PrefabAssetManager.Load("Local/CommonUI/RedPoint", typeof(UnityEngine.Object),false);
	}
}
