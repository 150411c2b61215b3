// Stand-in for VALREREN's data service (the OData endpoint "http://{host}:{port}/ValrerenDataService"
// that the GALDALOR plug-in reads; the server side is not in the first commit). Mono's
// System.Data.Services cannot host a data service, so this answers the OData (Atom) requests of
// the plug-in's client itself, on loopback, from the data it holds: the entity sets SystemData,
// Containers, Alarms, RMMMasters, RS2LANs and Events, and the service operations the plug-in calls
// (AnnounceConnected, GenerateValrerenEvent, GetGALDALORConfigurationString,
// GenerateAndRetrieveOldFormatLog, GetLastEventID, GetEventsSince, GetLastImportedPlanningDataFile).
using System;
using System.Collections.Generic;
using System.Data.Services.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using GALDALOR.Interface.Valreren.Client.Valreren6Service;

namespace ValrerenDataService
{
    public class ValrerenDataServiceStandIn : IDisposable
    {
        static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        static readonly XNamespace D = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        static readonly XNamespace M = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        readonly HttpListener m_listener = new HttpListener();
        readonly string m_root;
        readonly string m_configuration;
        readonly DateTime m_started = DateTime.UtcNow;
        readonly object m_lock = new object();
        readonly List<Event_E> m_events = new List<Event_E>();
        readonly SystemData_E m_system;
        readonly List<Container_E> m_containers;
        readonly List<Alarm_E> m_alarms;
        readonly List<RMMMaster_E> m_masters;
        readonly List<RS2LAN_E> m_rs2lans;
        readonly byte[] m_planningFile;

        /// <summary>Plug-ins that announced themselves, with the time of their last announcement.</summary>
        public Dictionary<string, DateTime> Connected { get; } = new Dictionary<string, DateTime>();

        /// <summary>The logs generated, in order: (test log, file).</summary>
        public List<Tuple<bool, byte[]>> GeneratedLogs { get; } = new List<Tuple<bool, byte[]>>();

        /// <param name="port">Loopback port to listen on.</param>
        /// <param name="configuration">The plug-in's settings as set in VALREREN's setup: "&lt;element&gt;Key=Value&lt;/element&gt;" lines.</param>
        public ValrerenDataServiceStandIn(int port, string configuration)
        {
            m_root = string.Format("http://127.0.0.1:{0}/ValrerenDataService/", port);
            m_configuration = configuration;
            m_system = new SystemData_E { ID = 1, InstallationName = "Stand-in terminal", ImoNo = "", IsTerminal = true, ValrerenVersion = "6.5.0.0",
                ImportTime_UTC = m_started.AddHours(-2), ImportContsCreated = 3, ImportFileName = "baplie.edi", ImportCurrentStatus = "Idle", ImportJobStatus = "Done",
                ImportStrictnessUsed = "Normal", ImportLocationRequirementsUsed = "None", ImportBadSetpointResultsUsed = "Reject", ImportFailureDescription = "" };
            m_planningFile = Encoding.ASCII.GetBytes("UNB+UNOA:2+STANDIN'\r\nUNZ+1'\r\n");
            m_masters = new List<RMMMaster_E> { new RMMMaster_E { Name = "RMM-1", NoOfContainers = 3, MasterGroup = 1, Model = "RMM", NetworkNo = 1, NodeNo = 1, Online = true, RunningMode = "Normal", UsersDescription = "Block A", EpromProgramDate = "2012-01-01", FlashProgramDate = "2012-01-01" } };
            m_rs2lans = new List<RS2LAN_E> { new RS2LAN_E { Name = "RS2LAN-1", IP = "127.0.0.1", Port = 11000, NetworkNo = 1, NodeNo = 0, Online = true, NoOfMasters = 1 } };
            m_containers = new List<Container_E>();
            double[] setpoints = { -18.0, 4.0, 13.5 };
            for (int i = 0; i < setpoints.Length; i++)
                m_containers.Add(new Container_E { ContainerID = "VALU" + (1000001 + i), Location = "A0" + (i + 1), Setpoint = setpoints[i], Setpoint_Exp = setpoints[i], Online = true,
                    ControllerID = new byte[] { 0x30, (byte)i }, ControllerSoftwareVersion = "1.0", LastMonitored_Source = "PLS", SlaveModem = "RMM slave", SlaveModemSerial = "S" + i,
                    CurrentMasterNetNo = 1, CurrentMasterNodeNo = 1, FirstLoginUTC = m_started, LoginCount = 1 });
            m_alarms = new List<Alarm_E>
            {
                new Alarm_E { ID = 1, AlarmOwner = "VALU1000002", AlarmGroup = 2, AlarmText = "Supply temperature out of range", AlarmTimeUTC = m_started, IsInAlarm = true, GALDALORAlarmNo = 101, MakersDisplayNo = "AL01" },
                new Alarm_E { ID = 2, AlarmOwner = "System", AlarmGroup = 0, AlarmText = "Planning data import finished with warnings", AlarmTimeUTC = m_started, IsInAlarm = false, GALDALORAlarmNo = 1 },
            };
            AddEvent("VALREREN_Startup", "VALREREN started", "", "System");
            m_listener.Prefixes.Add(m_root);
            m_listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "Valreren data service stand-in" }.Start();
        }

        public void Dispose() { m_listener.Close(); }

        /// <summary>Raises an event in the event list, as VALREREN does.</summary>
        public long AddEvent(string type, string description, string itemDescription, string trigger)
        {
            lock (m_lock)
            {
                long id = m_events.Count == 0 ? 1 : m_events[m_events.Count - 1].ID + 1;
                m_events.Add(new Event_E { ID = id, TimeUTC = DateTime.UtcNow, Type = type, Description = description, ItemDescription = itemDescription, Trigger = trigger, TriggerID = "", Scope = "Site" });
                return id;
            }
        }

        public List<Event_E> Events { get { lock (m_lock) return m_events.ToList(); } }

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
                XElement body = Dispatch(resource, context.Request.QueryString);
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
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            response.Close();
        }

        XElement Dispatch(string resource, System.Collections.Specialized.NameValueCollection query)
        {
            lock (m_lock)
            {
                switch (resource)
                {
                    case "SystemData":
                        m_system.CurrentTime_UTC = DateTime.UtcNow;
                        m_system.RunningHours = (long)(DateTime.UtcNow - m_started).TotalHours;
                        m_system.NoOfContainers = m_containers.Count;
                        return Feed(resource, new[] { m_system });
                    case "Containers":
                        UpdateTemperatures();
                        return Feed(resource, m_containers);
                    case "Alarms": return Feed(resource, m_alarms);
                    case "RMMMasters": return Feed(resource, m_masters);
                    case "RS2LANs": return Feed(resource, m_rs2lans);
                    case "Events": return Feed(resource, m_events);
                    case "GetEventsSince":
                        long since = (long)Literal(query["lastEventId"]);
                        return Feed(resource, m_events.Where(e => e.ID > since));
                    case "GetLastEventID": return Primitive(resource, m_events.Last().ID);
                    case "AnnounceConnected":
                        Connected[(string)Literal(query["plugInName"])] = DateTime.UtcNow;
                        return Primitive(resource, true);
                    case "GenerateValrerenEvent":
                        return Primitive(resource, AddEvent("GALDALOR", (string)Literal(query["description"]), (string)Literal(query["status"]), (string)Literal(query["plugInName"])));
                    case "GetGALDALORConfigurationString": return Primitive(resource, m_configuration);
                    case "GenerateAndRetrieveOldFormatLog":
                        bool testing = (bool)Literal(query["testing"]);
                        byte[] log = GenerateLog(testing);
                        GeneratedLogs.Add(Tuple.Create(testing, log));
                        return Primitive(resource, log);
                    case "GetLastImportedPlanningDataFile": return Primitive(resource, m_planningFile);
                    default: return null;
                }
            }
        }

        /// <summary>Temperatures drift from the ambient 25 °C toward each set point.</summary>
        void UpdateTemperatures()
        {
            double factor = Math.Exp(-(DateTime.UtcNow - m_started).TotalMinutes / 30);
            foreach (Container_E c in m_containers)
            {
                c.Supply = Math.Round(c.Setpoint.Value + (25 - c.Setpoint.Value) * factor, 1);
                c.Return = Math.Round(c.Supply.Value + 1.5, 1);
                c.LastMonitored_Time_UTC = c.LastPollAnswerUTC = DateTime.UtcNow;
            }
        }

        /// <summary>VALREREN's log: the system, then a line a container and a line an alarm.</summary>
        byte[] GenerateLog(bool testing)
        {
            UpdateTemperatures();
            StringBuilder log = new StringBuilder();
            log.AppendFormat(CultureInfo.InvariantCulture, "VALREREN6 LOG;{0};{1};{2:yyyy-MM-dd HH:mm:ss};{3}\r\n", m_system.InstallationName, m_system.ValrerenVersion, DateTime.UtcNow, testing ? "TEST" : "HOURLY");
            foreach (Container_E c in m_containers)
                log.AppendFormat(CultureInfo.InvariantCulture, "CONTAINER;{0};{1};{2};{3};{4};{5}\r\n", c.ContainerID, c.Location, c.Setpoint, c.Supply, c.Return, c.Online == true ? "ONLINE" : "OFFLINE");
            foreach (Alarm_E a in m_alarms)
                log.AppendFormat(CultureInfo.InvariantCulture, "ALARM;{0};{1};{2};{3:yyyy-MM-dd HH:mm:ss};{4}\r\n", a.AlarmOwner, a.GALDALORAlarmNo, a.AlarmText, a.AlarmTimeUTC, a.IsInAlarm ? "ACTIVE" : "CLEARED");
            return Encoding.UTF8.GetBytes(log.ToString());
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

        static XElement Primitive(string name, object value)
        {
            XElement e = Property(name, value.GetType(), value);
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
        /// <summary>ValrerenDataService [port [settings file]]: serves until Enter is pressed or the process ends.</summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 6294;
            string settingsFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IF_Settings_with_Defaults.xml");
            using (new ValrerenDataServiceStandIn(port, File.ReadAllText(settingsFile)))
            {
                Console.WriteLine("VALREREN data service stand-in on http://127.0.0.1:{0}/ValrerenDataService", port);
                if (Console.In.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
