using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading;
using GALDALOR.Interface.Valreren.Client.DataObjects;
using GALDALOR.Interface.Valreren.Client.ObjectCache;
using GALDALOR.Interface.WebServiceClients;
using Ionic.Zip;
using SELTEVIA.Util.Logging;

namespace GALDALOR.Interface.Valreren.Client
{
  /// <summary>
  /// Delivers the queued VALREREN logs: each is kept in the local log folder when LogLocale is
  /// set, zipped with the zip password and sent to the GALDALOR server by its file web service
  /// (SendWeb) and/or by mail (SendMail).
  /// </summary>
  public class DataHandler : IFileObjectQueue
  {
    private readonly ILog m_log;

    public DataHandler()
    {
      m_log = LogManager.GetLogger(this);
    }

    /// <summary>
    /// Sets the US culture for every thread of the process, so numbers and dates are written
    /// alike everywhere.
    /// </summary>
    public static void SetUSCulture()
    {
      CultureInfo culture = new CultureInfo("en-US");
      CultureInfo.DefaultThreadCurrentCulture = culture;
      Thread.CurrentThread.CurrentCulture = culture;
    }

    public void StartService()
    {
      m_log.Info("Starting data handler");
      DataQueue.Instance.Start(this);
    }

    public void StopService()
    {
      m_log.Info("Stopping data handler");
      DataQueue.Instance.Stop();
    }

    public string GetFilePath()
    {
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Velledex\" + ValrerenInterface.PlugInName);
    }

    public IList<Type> GetQueueObjectTypes()
    {
      return new[] { typeof(QueueObject) };
    }

    public HandleObjectResult HandleObject(object @object)
    {
      QueueObject queueObject = @object as QueueObject;
      if (queueObject == null || queueObject.DataType != QueueDataType.OldFormatValrerenLogFile)
        return HandleObjectResult.ErrorDelete;

      byte[] log = (byte[])queueObject.Data;
      Settings settings = Settings.Instance;
      string fileName = string.Format("VALREREN6_{0}_{1:yyyyMMdd_HHmmss}.log", settings.SiteId, DateTime.UtcNow);

      try
      {
        if (settings.LogLocale)
        {
          Directory.CreateDirectory(settings.LocaleLogPath);
          File.WriteAllBytes(Path.Combine(settings.LocaleLogPath, fileName), log);
        }

        byte[] zip = Zip(fileName, log, settings.ZipPassword);
        if (settings.SendWeb)
        {
          WebServiceClients.Settings.Instance.WebServicesBaseAddress = settings.WebServiceAddress;
          ValrerenFileServiceClient client = new ValrerenFileServiceClient();
          client.UploadLogFile(zip);
          client.Close();
        }
        if (settings.SendMail)
        {
          SendMail(settings, fileName + ".zip", zip);
        }
        m_log.Info(string.Format("Delivered {0}", fileName));
        return HandleObjectResult.Success;
      }
      catch (Exception e)
      {
        m_log.Error(string.Format("Could not deliver {0}", fileName), e);
        return HandleObjectResult.Retry;
      }
    }

    private static byte[] Zip(string entryName, byte[] content, string password)
    {
      using (ZipFile zip = new ZipFile())
      using (MemoryStream stream = new MemoryStream())
      {
        zip.Password = password;
        zip.AddEntry(entryName, content);
        zip.Save(stream);
        return stream.ToArray();
      }
    }

    private static void SendMail(Settings settings, string attachmentName, byte[] attachment)
    {
      using (SmtpClient smtp = new SmtpClient(settings.MailServerAddress, settings.MailServerPort))
      using (MailMessage mail = new MailMessage(settings.MailSender, settings.MailReceiver))
      {
        if (!string.IsNullOrEmpty(settings.MailServerUserName))
          smtp.Credentials = new NetworkCredential(settings.MailServerUserName, settings.MailServerPassword, settings.MailServerDomain);
        mail.Subject = string.Format("VALREREN log from site {0}", settings.SiteId);
        mail.Body = attachmentName;
        mail.Attachments.Add(new Attachment(new MemoryStream(attachment), attachmentName));
        smtp.Send(mail);
      }
    }
  }
}
