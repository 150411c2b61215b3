using System;
using System.IO;
using System.Net.Mail;
using ValrerenTimeHandling;

namespace Valreren.Foundation.EmailSending
{
    /// <summary>
    /// Sends mail over SMTP or into a pickup folder. Every outcome is returned as readable text
    /// rather than thrown.
    /// </summary>
    public class Emailsender
    {
        private static int m_FirstMailsCount = 0;
        private static string m_LogFilePath = string.Empty;
        private readonly string m_SMPTaddress;
        private readonly SmtpClient m_client;

        /// <summary>
        ///     Creates an instance of EmailSender.
        /// </summary>
        /// <param name="SMPTaddress">The STMP server or pickup directory address</param>
        /// <param name="enableSsl">
        ///     If set to TRUE the communication channel to the SMTP server is encrypted with SSL.
        /// </param>
        /// <param name="userName">The username for the SMTP account that email messages are sent from</param>
        /// <param name="password">The password for the SMTP account that email messages are sent from</param>
        /// <param name="domain">Optional parameter.</param>
        /// <param name="port">The STMP port.</param>
        public Emailsender(string SMPTaddress, bool enableSsl, string userName, string password, string domain,
                           int port) : this(SMPTaddress)
        {
            // SSL, credentials and port only matter for network delivery. A pickup-folder sender
            // ignores them.
            if (SmtpDeliveryMethod.Network.Equals(m_client.DeliveryMethod))
            {
                m_client.EnableSsl = enableSsl;

                // With an empty user name the default credentials set by the other constructor
                // stay in use.
                if (string.IsNullOrEmpty(userName) == false)
                {
                    m_client.UseDefaultCredentials = false;
                    // A null password or domain becomes an empty string.
                    m_client.Credentials = new System.Net.NetworkCredential(userName, password ?? "", domain ?? "");
                }

                m_client.Port = port;
            }
        }

        /// <summary>
        ///     Creates an instance of EmailSender.
        /// </summary>
        /// <param name="SMPTaddress">The STMP server or pickup directory address</param>
        public Emailsender(string SMPTaddress)
        {
            m_SMPTaddress = SMPTaddress;

            // An address that names an existing directory switches to pickup delivery. Anything
            // else is taken as an SMTP host name.
            var isDeliveredByPath = Directory.Exists(m_SMPTaddress);

            // Set the method that is used to deliver the email message
            var server = string.Empty;
            if (isDeliveredByPath == false)
            {
                server = m_SMPTaddress;
            }

            // The host stays empty for pickup delivery, because no server is contacted then.
            m_client = new SmtpClient(server);

            // Set the credentials. Mono has no default (Windows logon) credentials and throws here;
            // the client then sends without credentials, which a pickup folder never needs.
            try
            {
                m_client.UseDefaultCredentials = true;
            }
            catch (NotImplementedException)
            {
            }

            // If the delivery method directory exists, the messages are written to it.
            if (isDeliveredByPath)
            {
                m_client.PickupDirectoryLocation = m_SMPTaddress;
                m_client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            }
        }

        public string SendEmailMessage(MailMessage msg)
        {
            try
            {
                // A message without recipients is reported and logged instead of being passed to
                // the client.
                if (msg.To == null || msg.To.Count == 0)
                {
                    var noRecipient = "No recipient email address found";
                    LogEmailProgress("Emailsender", false, noRecipient);
                    return noRecipient;
                }

                m_client.Send(msg);
                var result = "Message was sent at " + ValrerenTime.Now + ".";

                // To reduce the log amount, only the first successful sendings are logged
                if (m_FirstMailsCount < 10)
                {
                    m_FirstMailsCount++;

                    // The counter is static, so it is shared by all instances and stops at 10.
                    // Successes 1 to 9 log their result, the 10th logs this notice, and later ones
                    // log nothing.
                    if (m_FirstMailsCount == 10)
                    {
                        LogEmailProgress("Emailsender", true, "No more successful email sendings are logged");
                    }
                    else
                    {
                        LogEmailProgress("Emailsender", true, result);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Only one level of inner exception is added, separated by a blank line.
                var msg2 = ex.Message;
                if (ex.InnerException != null)
                {
                    msg2 = msg2 + "\r\n\r\n" + ex.InnerException.Message;
                }

                LogEmailProgress("Emailsender", false, msg2);
                return msg2;
            }
        }

        public string SendEmailMessageByStrings(string sendTo, string sendFrom, string sendSubject, string sendMessage)
        {
            try
            {
                // Invalid or empty addresses make this constructor throw, and that error is
                // returned as text.
                var msg = new MailMessage(sendFrom, sendTo, sendSubject, sendMessage);
                return SendEmailMessage(msg);
            }
            catch (Exception ex)
            {
                LogEmailProgress("Emailsender", false, ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Any failure while logging is swallowed, so logging never breaks a send.
        /// </summary>
        public static void LogEmailProgress(string owner, bool success, string message)
        {
            try
            {
                // The path is resolved once per process, so the size check runs only on the first
                // log call.
                if (string.IsNullOrEmpty(m_LogFilePath))
                {
                    m_LogFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Fabrikam");
                    if (Directory.Exists(m_LogFilePath) == false)
                    {
                        Directory.CreateDirectory(m_LogFilePath);
                    }

                    m_LogFilePath = System.IO.Path.Combine(m_LogFilePath, "EmailLog.txt");

                    if (File.Exists(m_LogFilePath))
                    {
                        var fi = new FileInfo(m_LogFilePath);
                        // A log larger than 99999 bytes is deleted, so a 100000-byte file starts
                        // fresh.
                        if (fi.Length > 99999)
                        {
                            File.Delete(m_LogFilePath);
                        }
                    }
                }

                var str = "Failure";
                if (success)
                {
                    str = "Success";
                }

                File.AppendAllText(m_LogFilePath,
                                   DateTime.UtcNow.ToString() + "  " + str + "  " + owner + "  " + message + "\r\n");
            }
            catch
            {
            }
        }
    }
}
