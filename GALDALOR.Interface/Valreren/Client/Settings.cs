/*
 * Gives the interface one shared set of settings; each property reads and writes a named entry
 * through the PersistentSettings base, with a default when nothing is stored.
 * SetSettingsFromValreren takes the settings text sent by valreren, turns each known
 * "<element>Key=Value</element>" line into a property assignment, and counts the lines it used.
 * The count is then checked against the number of keys it knows. ZipPassword is the only property
 * kept in a field rather than through Set.
 */
using System;
using System.Linq;
using SELTEVIA.Util.Configuration;
using SELTEVIA.Util.Logging;

namespace GALDALOR.Interface.Valreren.Client
{
	public sealed class Settings : PersistentSettings
	{
		/// <summary>
		/// with no zip-password transfer of data fails at drydock (wrong password is accepted).
		/// </summary>
		private string m_zipPassword = "<zip-password>";

		/// <summary>
		/// The single instance, created once by the static constructor when the class is first
		/// used; the constructor is private, so callers reach the settings only through Instance.
		/// </summary>
		private static readonly Settings m_instace;

		static Settings()
		{
			m_instace = new Settings();
		}

		/// <summary>
		/// The base is given the common application data folder rather than a per-user folder.
		/// </summary>
		private Settings() : base(Environment.SpecialFolder.CommonApplicationData)
		{
			
		}

		public static Settings Instance
		{
			get { return m_instace; }
		}
		/// <summary>
		/// Each property below reads its value with Get under a fixed key, passing the default
		/// shown, and writes it back with Set under the same key.
		/// </summary>
		public int FastOutQueueSendTimeMin
		{
			get { return Get("FastOutQueueSendTimeSeconds", 2); }
			set { Set("FastOutQueueSendTimeSeconds", value); }
		}
		public int SlowOutQueueSendTimeMin
		{
			get { return Get("SlowOutQueueSendTimeMin", 1); }
			set { Set("SlowOutQueueSendTimeMin", value); }
		}
		public bool LogLocale
		{
			get { return Get("LogLocale", true); }
			set { Set("LogLocale", value); }
		}
		public bool SendMail
		{
			get { return Get("SendMail", true); }
			set { Set("SendMail", value); }
		}
		public bool SendWeb
		{
			get { return Get("SendWeb", false); }
			set { Set("SendWeb", value); }
		}
		public string LocaleLogPath
		{
			get { return Get("LocaleLogPath", @"c:\GALDALOR\Valreren6Logs"); }
			set { Set("LocaleLogPath", value); }
		}
		public string WebServiceAddress
		{
			get { return Get("WebServiceAddress", @"http://devgms.example/GALDALOR.Interface/WebServices"); }
			set { Set("WebServiceAddress", value); }
		}
		public string ServerAdress
		{
			get { return Get("ServerAdress", "localhost"); }
			set { Set("ServerAdress", value); }
		}
		public int ServerPort
		{
			get { return Get("ServerPort", 6294); }
			set { Set("ServerPort", value); }
		}
		/// <summary>
		/// The number of milliseconds to wait after an event before sending an updated cntr file.
		/// </summary>
		public int EventMaxTimeMs
		{
			get { return Get("EventMaxTimeMs", 3000); } // 3 seconds.
			set { Set("EventMaxTimeMs", value); }
		}
		public int ContainerUpdateIntervalMin
		{
			get
			{
				return Get("ContainerUpdateIntervalMin", 60); // 60 minutes.
			}
			set { Set("ContainerUpdateIntervalMin", value); }
		}
        public string ZipPassword
        {
            // Held in memory only; it is not written through Set, so it reverts to the field's
            // initial value on every start unless valreren sends EncryptionPW again.
            get { return m_zipPassword; }
	        set { m_zipPassword = value; }
        }

		public string SiteId
		{
			get { return Get("SiteId", "Unknown"); }
			set { Set("SiteId", value); }
		}
		///////////////////////////////////////////////////////////////////////////////////
		#region Mail
		public string MailServerAddress
		{
			get { return Get("MailServerAddress", "pasmtp.tele.dk"); }
			set { Set("MailServerAddress", value); } 
		}
		public string MailSender
		{
			get { return Get("MailSender", "sysop@sender.example"); }
			set { Set("MailSender", value); }
		}
		public string MailReceiver
		{
			get { return Get("MailReceiver", "dev@receiver.example"); }
			set { Set("MailReceiver", value); }
		}
		public int MailServerPort
		{
			get { return Get("MailServerPort", 25); }
			set { Set("MailServerPort", value); }
		}
		public string MailServerUserName
		{
			get { return Get("MailServerUsername", ""); }
			set { Set("MailServerUsername", value); }
		}
		public string MailServerPassword
		{
			get { return Get("MailServerPassword", ""); }
			set { Set("MailServerPassword", value); }
		}
		public string MailServerDomain
		{
			get { return Get("MailServerDomain", ""); }
			set { Set("MailServerDomain", value); }
		}
		#endregion Mail

		///////////////////////////////////////////////////////////////////////////////////
		#region Alarms
		public bool GALDALORSendingStoppedAlarmEnabled
		{
			get { return Get("GALDALORSendingStoppedAlarmEnabled", false); }
			set { Set("GALDALORSendingStoppedAlarmEnabled", value); }
		}

		public int GALDALORSendingStoppedAlarmDelayHours
		{
			get { return Get("GALDALORSendingStoppedAlarmDelayHours", 25); }
			set { Set("GALDALORSendingStoppedAlarmDelayHours", value); }
		}
		#endregion Alarms

		/// <summary>
		/// Applies each "&lt;element&gt;Key=Value&lt;/element&gt;" line from the valreren settings
		/// text and persists it. Lines without "&lt;element&gt;" are skipped and unknown keys are
		/// ignored.
		/// </summary>
		public void SetSettingsFromValreren(string settingsResponse)
		{
			ILog logger = LogManager.GetLogger("Settings");

			// Equals the number of keys the switch below recognises, so a response that sends each
			// of them exactly once gives a count of 19.
			const int exspectedLines = 19;

			// Fix CR - LF issue for unix systems
			string replacedString = settingsResponse.Replace("\r", "");
			// A null settingsResponse throws a NullReferenceException at the Replace call before
			// any line is read.
			string[] lines = replacedString.Split('\n');
			int filledLines = 0;

			// Loop through each line in IF_Settings_with_Defaults.xml
			foreach (string line in lines)
			{
				// Trim with us: <element>MailServerName=mail.example</element>
				if (line.Trim().StartsWith("<element>"))
				{
					// For example, "  <element>MailServerPort=25</element>" becomes
					// "MailServerPort=25", which splits into "MailServerPort" and "25".
					var settingsLine = line.Trim().Replace("<element>", "").Replace("</element>", "").Trim();
					// Only the first '=' separates key and value, so a value may itself contain
					// '='.
					var splitted = settingsLine.Split(new[] { '=' }, 2);

					if (splitted.Count() == 2)
					{
						// Keys are matched exactly and case-sensitively; an unknown key matches no
						// case, so it is neither applied nor counted.
						switch (splitted[0])
						{
							case "SendLogDataInterval_Minutes":
								// The valreren log-data interval goes to the slow queue and the
								// event-data interval to the fast one; int.Parse throws on a
								// non-numeric value, stopping the loop, while settings already
								// assigned keep their new values.
								SlowOutQueueSendTimeMin = int.Parse(splitted[1]);
								filledLines++;
								break;

							case "SendEventDataInterval_Minutes":
								FastOutQueueSendTimeMin = int.Parse(splitted[1]);
								filledLines++;
								break;

							case "VALRERENLogInterval_Minutes":
								ContainerUpdateIntervalMin = int.Parse(splitted[1]);
								filledLines++;
								break;

							case "LogToLocalFolder":
								// Booleans are true only for the text "true" in any letter case,
								// so "True" gives true and "yes" or "1" gives false.
								LogLocale = splitted[1].ToLower() == "true";
								filledLines++;
								break;

							case "SendLogsByEmail":
								SendMail = splitted[1].ToLower() == "true";
								filledLines++;
								break;

							case "SendLogsByWebService":
								SendWeb = splitted[1].ToLower() == "true";
								filledLines++;
								break;

							case "LocalFolderPath":
								LocaleLogPath = splitted[1];
								filledLines++;
								break;

							case "SiteID":
								// An empty SiteID is stored as "-unknown-", which is not the
								// "Unknown" default the getter returns when no value was ever set;
								// both branches count the line.
								if (!string.IsNullOrEmpty(splitted[1]))
								{
									SiteId = splitted[1];
									filledLines++;
									break;
								}
								SiteId = "-unknown-";
								filledLines++;
								break;

							case "EncryptionPW":
								// Counted like the others, although the value is not persisted.
								ZipPassword = splitted[1];
								filledLines++;
								break;

							case "WebServiceAddress":
								WebServiceAddress = splitted[1];
								filledLines++;
								break;

							case "MailServerName":
								MailServerAddress = splitted[1];
								filledLines++;
								break;

							case "MailServerPort":
								MailServerPort = int.Parse(splitted[1]);
								filledLines++;
								break;

							case "MailReceiverAddress":
								MailReceiver = splitted[1];
								filledLines++;
								break;

							case "MailSenderAddress":
								MailSender = splitted[1];
								filledLines++;
								break;

							case "MailServerUsername":
								MailServerUserName = splitted[1];
								filledLines++;
								break;

							case "MailServerPassword":
								MailServerPassword = splitted[1];
								filledLines++;
								break;

							case "MailServerDomain":
								MailServerDomain = splitted[1];
								filledLines++;
								break;

							case "GALDALORSendingStoppedAlarmEnabled":
								GALDALORSendingStoppedAlarmEnabled = splitted[1].ToLower() == "true";
								filledLines++;
								break;

							// A duplicated key is applied again, so its last value wins, and it is
							// counted again, which can push the count above 19.
							case "GALDALORSendingStoppedAlarmDelayHours":
								GALDALORSendingStoppedAlarmDelayHours = int.Parse(splitted[1]);
								filledLines++;
								break;
						}
					}
					else
					{
						// Only reached when a line has no '=' at all; the exception ends
						// processing, and keys applied from earlier lines stay set.
						throw new ArgumentException(string.Format("Exspected array size wrong (exspected 2, but got {0} from line: {1}", splitted.Count(), line));
					}
				}
			}
			//since the XML file will change frequently it is good to check if the info flowing between Valreren and IF are in synch with the XML file parsed.
			if (filledLines != exspectedLines)
			{
				logger.Warning(string.Format("Valreren settings found, dosen't match exspected no. {0}/{1}", filledLines, exspectedLines));
			}
		}
	}
}
