// Stand-in for VALREREN's data service (the OData endpoint "http://{host}:{port}/ValrerenDataService"
// that the GALDALOR plug-in reads; the real one is a service of the server, not in the first
// commit). Mono's System.Data.Services cannot host a data service, so this answers the OData (Atom)
// requests of the plug-in's client itself, on loopback, and each from the DataEngine's brokers over
// .NET Remoting: SystemData, and the service operations AnnounceConnected, GenerateValrerenEvent,
// GetGALDALORConfigurationString, GenerateAndRetrieveOldFormatLog, GetLastEventID, GetEventsSince and
// GetLastImportedPlanningDataFile. Only the settings the server holds no value for (site ID, zip
// password, sending-stopped alarm) come from its settings file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Services.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using ALVITIA.Valreren6.Business.LoadData;
using Castle.DynamicProxy;
using GALDALOR.Interface.Valreren.Client.Valreren6Service;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.IBroker;
using Valreren.Framework.Business.Interfaces;
using Valreren.Interceptors;

namespace ValrerenDataService
{
    public class ValrerenDataServiceStandIn : IDisposable
    {
        static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        static readonly XNamespace D = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        static readonly XNamespace M = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        readonly HttpListener m_listener = new HttpListener();
        readonly string m_root;
        readonly string m_server;
        readonly string m_settings;

        /// <param name="port">Loopback port to listen on.</param>
        /// <param name="server">The DataEngine's remoting address, e.g. "tcp://127.0.0.1:9500/".</param>
        /// <param name="settings">The plug-in's settings that the server holds no value for: "&lt;element&gt;Key=Value&lt;/element&gt;" lines.</param>
        public ValrerenDataServiceStandIn(int port, string server, string settings)
        {
            m_root = string.Format("http://127.0.0.1:{0}/ValrerenDataService/", port);
            m_server = server;
            m_settings = settings;
            if (ChannelServices.GetChannel("tcp") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            // The server's objects arrive as Castle proxies: the client's interceptor, as BelnoRen's config sets it.
            if (CastleInterceptorBase.Instance == null)
                CastleInterceptorBase.Instance = (IInterceptor)Activator.CreateInstance(typeof(NotifyPropertyChangedInterceptor), true);
            m_listener.Prefixes.Add(m_root);
            // The plug-in's default server address.
            m_listener.Prefixes.Add(m_root.Replace("127.0.0.1", "localhost"));
            m_listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "Valreren data service stand-in" }.Start();
        }

        // Stop first: Mono's Close alone leaves IsListening true.
        public void Dispose() { m_listener.Stop(); m_listener.Close(); }

        T Broker<T>(string name) => (T)Activator.GetObject(typeof(T), m_server + name + ".rem");

        void Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = m_listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.Substring(new Uri(m_root).AbsolutePath.Length).Trim('/');
                int paren = path.IndexOf('(');
                string resource = paren < 0 ? path : path.Substring(0, paren);
                Action handedOn = null;
                XElement body = Dispatch(resource, context.Request.QueryString, ref handedOn);
                if (body == null)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "utf-8", "yes") + body.ToString(SaveOptions.DisableFormatting));
                    response.ContentType = (body.Name == Atom + "feed" ? "application/atom+xml" : "application/xml") + ";charset=utf-8";
                    response.Headers["DataServiceVersion"] = "1.0;";
                    response.ContentLength64 = bytes.Length;
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                    handedOn?.Invoke();
                }
            }
            catch (Exception e)
            {
                // A request still in hand when the stand-in is disposed goes with its response.
                if (!m_listener.IsListening)
                    return;
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            response.Close();
        }

        /// <summary>The answer to a request; <paramref name="handedOn"/> is what is done once it is sent.</summary>
        XElement Dispatch(string resource, System.Collections.Specialized.NameValueCollection query, ref Action handedOn)
        {
            IRcEventLogBroker events = Broker<IRcEventLogBroker>("RcEventLogBroker");
            switch (resource)
            {
                case "SystemData":
                    IStatisticsBroker statistics = Broker<IStatisticsBroker>("StatisticsBroker");
                    IStatistics stats = statistics.GetAll().First();
                    LoadDataStatus import = stats.LoadDataStatus;
                    return Feed(resource, new[] { new SystemData_E { ID = 1, CurrentTime_UTC = statistics.GetServerTime().UTC, InstallationName = stats.SystemName,
                        ImoNo = stats.IMONumber, IsTerminal = stats.IsTerminal, ValrerenVersion = statistics.GetVersionString(), NoOfContainers = stats.NoOfContainers,
                        RunningHours = (long)stats.RunningHours.TotalHours, DurationOfLastPollRound_Minutes = (long)stats.DurationOfLastPollRound.TotalMinutes,
                        PollRoundsCompleted = stats.PollRoundsCompleted, ImportTime_UTC = stats.TimeOfLastImport.UTC, ImportContsCreated = import.Imported,
                        ImportContsUpdated = import.Updated, ImportContsDeleted = import.Removed, ImportContsAvoided = import.NotImported, ImportContsRejected = import.Rejected,
                        ImportStrictnessUsed = import.Strictness.ToString(), ImportLocationRequirementsUsed = import.LocationRequirement.ToString(),
                        ImportBadSetpointResultsUsed = import.BadSetpointResult.ToString(), ImportCurrentStatus = import.CurrentStatus, ImportJobStatus = import.JobStatus.ToString(),
                        ImportFailureDescription = import.Failure.ToString(), ImportFileName = import.FileName } });
                case "GetEventsSince":
                    long since = (long)Literal(query["lastEventId"]);
                    // The log is read newest first, back to the given event (or all of it when that is gone).
                    return Feed(resource, events.GetFullRcEventLog(false, 0, (int)since).Where(e => e.EventID > since).Reverse().Select(e => new Event_E
                        { ID = e.EventID, TimeUTC = e.UTC, Type = e.RcEventType.ToString(), Description = e.RcEventDescription, ItemDescription = e.RcItemDescription,
                          Trigger = e.RcEventTrigger.ToString(), TriggerID = e.TriggerID, Scope = e.RcEventScope.ToString() }));
                case "GetLastEventID": return Primitive(resource, (long)(events.GetLatestEvent()?.EventID ?? RcEventLogStorage.DummyEventID));
                case "AnnounceConnected": return Primitive(resource, true);
                case "GenerateValrerenEvent":
                    string plugIn = (string)Literal(query["plugInName"]);
                    events.RcSubmitEvent(new RcGeneralEvent(RcGeneralEvent.RcEventTypes.Export, (string)Literal(query["description"]), (string)Literal(query["status"]), "", "",
                        RcGeneralEvent.RcEventScopes.System, Guid.Empty, plugIn, "", RcGeneralEvent.RcEventTriggers.External, plugIn));
                    // The log numbers the event when it writes it: the answer is the latest number it has.
                    return Primitive(resource, (long)(events.GetLatestEvent()?.EventID ?? RcEventLogStorage.DummyEventID));
                case "GetGALDALORConfigurationString": return Primitive(resource, Configuration());
                case "GenerateAndRetrieveOldFormatLog":
                    // The server has one GALDALOR file for the hourly and the provoked ("testing") log; it lets go of
                    // the telegrams in it once the file is handed on.
                    ISystemSettingsBroker settings = Broker<ISystemSettingsBroker>("SystemSettingsBroker");
                    byte[] file = settings.GenerateAndRetrieveGALDALORFileNow() ?? throw new InvalidOperationException("The server made no GALDALOR file");
                    handedOn = settings.RetrievedGALDALORFileHasBeenProcessedOK;
                    return Primitive(resource, file);
                case "GetLastImportedPlanningDataFile":
                    // Where Valreren.Business ImportLog keeps the planning file last put into a GALDALOR file.
                    IFileServerBroker files = Broker<IFileServerBroker>("FileServerBroker");
                    string planningFile = Path.Combine("LoadDataImportLogs", "LatestBaplieFileSentToGALDALOR.edi");
                    return Primitive(resource, files.FileExists(planningFile) ? files.ReadFile(planningFile) : null, typeof(byte[]));
                default: return null;
            }
        }

        /// <summary>The server's plug-in and mail server settings, then the stand-in's own.</summary>
        string Configuration()
        {
            ISystemSettings settings = Broker<ISystemSettingsBroker>("SystemSettingsBroker").GetAll().First();
            IGMSPlugInParams plugIn = settings.GALDALORPlugInParams;
            IMailServerParams mail = settings.MailServerParams;
            // The sender as VALREREN Setup shows it: the system name made an address name, at the sender domain.
            string systemName = Broker<IStatisticsBroker>("StatisticsBroker").GetAll().First().SystemName;
            string sender = Regex.Replace(systemName.Trim().ToLower().Replace(' ', '.').Trim('.'), @"[^\w.]", "") + "@" + mail.MailSenderDomain;
            object[] values =
            {
                "SendLogDataInterval_Minutes", plugIn.SendLogDataInterval_Minutes, "SendEventDataInterval_Minutes", plugIn.SendEventDataInterval_Minutes,
                "VALRERENLogInterval_Minutes", plugIn.VALRERENLogInterval_Minutes, "LogToLocalFolder", plugIn.LogToLocalFolder, "SendLogsByEmail", plugIn.SendLogsByEmail,
                "SendLogsByWebService", plugIn.SendLogsByWebService, "LocalFolderPath", plugIn.LocalFolderPath, "WebServiceAddress", plugIn.WebServiceAddress,
                "MailReceiverAddress", plugIn.MailReceiverAddress, "MailServerName", mail.MailServerName, "MailServerPort", mail.MailServerPort,
                "MailSenderAddress", sender, "MailServerUsername", mail.MailUsername, "MailServerPassword", mail.MailPassword, "MailServerDomain", mail.MailDomain,
            };
            StringBuilder lines = new StringBuilder();
            for (int i = 0; i < values.Length; i += 2)
                lines.AppendFormat(CultureInfo.InvariantCulture, "<element>{0}={1}</element>\r\n", values[i], values[i + 1]);
            return lines.Append(m_settings).ToString();
        }

        /// <summary>A URI literal: 'text', 5L, true/false.</summary>
        static object Literal(string literal)
        {
            if (literal.StartsWith("'")) return literal.Substring(1, literal.Length - 2).Replace("''", "'");
            if (literal.EndsWith("L")) return long.Parse(literal.TrimEnd('L'), CultureInfo.InvariantCulture);
            return bool.Parse(literal);
        }

        XElement Feed<T>(string name, IEnumerable<T> entities)
        {
            XElement feed = new XElement(Atom + "feed", new XAttribute(XNamespace.Xml + "base", m_root),
                new XAttribute(XNamespace.Xmlns + "d", D), new XAttribute(XNamespace.Xmlns + "m", M),
                new XElement(Atom + "title", new XAttribute("type", "text"), name), new XElement(Atom + "id", m_root + name),
                new XElement(Atom + "updated", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)));
            foreach (T entity in entities)
            {
                string key = typeof(T).GetCustomAttribute<DataServiceKeyAttribute>().KeyNames[0];
                object keyValue = typeof(T).GetProperty(key).GetValue(entity);
                string id = string.Format("{0}{1}({2})", m_root, typeof(T).Name, keyValue is string ? "'" + keyValue + "'" : Convert.ToString(keyValue, CultureInfo.InvariantCulture) + "L");
                feed.Add(new XElement(Atom + "entry",
                    new XElement(Atom + "id", id), new XElement(Atom + "title", new XAttribute("type", "text")),
                    new XElement(Atom + "updated", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                    new XElement(Atom + "author", new XElement(Atom + "name")),
                    new XElement(Atom + "category", new XAttribute("term", typeof(T).FullName), new XAttribute("scheme", "http://schemas.microsoft.com/ado/2007/08/dataservices/scheme")),
                    new XElement(Atom + "content", new XAttribute("type", "application/xml"),
                        new XElement(M + "properties", typeof(T).GetProperties().Select(p => Property(p.Name, p.PropertyType, p.GetValue(entity)))))));
            }
            return feed;
        }

        static XElement Primitive(string name, object value, Type type = null)
        {
            XElement e = Property(name, type ?? value.GetType(), value);
            e.Add(new XAttribute(XNamespace.Xmlns + "d", D), new XAttribute(XNamespace.Xmlns + "m", M));
            return e;
        }

        static XElement Property(string name, Type type, object value)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            string edm = t == typeof(string) ? null : t == typeof(long) ? "Edm.Int64" : t == typeof(int) ? "Edm.Int32" : t == typeof(double) ? "Edm.Double"
                : t == typeof(bool) ? "Edm.Boolean" : t == typeof(DateTime) ? "Edm.DateTime" : t == typeof(byte[]) ? "Edm.Binary" : null;
            XElement e = new XElement(D + name);
            if (edm != null) e.Add(new XAttribute(M + "type", edm));
            if (value == null) e.Add(new XAttribute(M + "null", "true"));
            else if (value is DateTime) e.Add(XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Unspecified));
            else if (value is byte[]) e.Add(Convert.ToBase64String((byte[])value));
            else if (value is bool) e.Add((bool)value ? "true" : "false");
            else e.Add(Convert.ToString(value, CultureInfo.InvariantCulture));
            return e;
        }
    }

    static class Program
    {
        /// <summary>
        /// ValrerenDataService [port [settings file]]: serves until Enter is pressed or the process ends; the DataEngine's
        /// remoting address is the DataEngineAddress setting of its config file.
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 6294;
            string settingsFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IF_Settings_with_Defaults.xml");
            string server = ConfigurationManager.AppSettings["DataEngineAddress"];
            using (new ValrerenDataServiceStandIn(port, server, File.ReadAllText(settingsFile)))
            {
                Console.WriteLine("VALREREN data service stand-in on http://127.0.0.1:{0}/ValrerenDataService, DataEngine at {1}", port, server);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
