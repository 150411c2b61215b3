/*
 * Holds the terminal server's configuration: listening address and port, logging, protocol
 * version, transmission timing, connection limit and message-filtering flags. XmlSerializer reads
 * and writes it as XML through LoadFromStream, SaveToStream and ToString, and DataMember
 * attributes expose the same settings to data-contract serialization. Enums and the IP address
 * also have string forms that check or parse their input on set. The cloning constructor copies
 * through those string forms, so copied values pass the same checks. Equals compares the settings
 * field by field, and CompareTo builds on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
using Valreren.Business.Interfaces;
using Valreren.Domain.Protocol.Comspec;
using Valreren.Foundation.LogHandling;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Configuration
{
    /// <summary>
    /// Holds settings for our TerminalServer
    /// </summary>
    [Serializable]
    [DataContract]
    public class TerminalServerSettings : ITerminalServerSettings, IComparable
    {
        #region Datamembers

        /// <summary>
        /// Stored as given; no range check is made here.
        /// </summary>
        private int _portnumber;

        [DataMember]
        public int Portnumber
        {
            get { return _portnumber; }
            set { _portnumber = value; }
        }

        private string _logName;

        [DataMember]
        public string LogName
        {
            get { return _logName; }
            set { _logName = value; }
        }

        private string _logPath;

        [DataMember]
        public string LogPath
        {
            get { return _logPath; }
            set { _logPath = value; }
        }

        private LogLevel _logLevel;

        [DataMember]
        public LogLevel LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        private bool _useTimerBasedTransmission;

        [DataMember]
        public bool UseTimerBasedTransmission
        {
            get { return _useTimerBasedTransmission; }
            set { _useTimerBasedTransmission = value; }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer off this TimeSpan property, so the string property below
        /// carries the value in XML, while data-contract serialization uses this property.
        /// </summary>
        private TimeSpan _fixedTimeOfTransmission;

        [DataMember]
        [XmlIgnore]
        public TimeSpan FixedTimeOfTransmission
        {
            get { return _fixedTimeOfTransmission; }
            set { _fixedTimeOfTransmission = value; }
        }

        /// <summary>
        /// Written in XmlConvert's ISO 8601 duration form; for example, 2 hours 30 minutes becomes
        /// "PT2H30M" and reads back to the same TimeSpan. A null or empty element yields
        /// TimeSpan.Zero, and malformed text makes XmlConvert throw a FormatException.
        /// </summary>
        [XmlElement("FixedTimeOfTransmission")]
        public string FixedTimeOfTransmissionXml
        {
            get { return XmlConvert.ToString(_fixedTimeOfTransmission); }
            set { _fixedTimeOfTransmission = string.IsNullOrEmpty(value) ? TimeSpan.Zero : XmlConvert.ToTimeSpan(value); }
        }

        private int _transmissionsPerDay;

        [DataMember]
        public int TransmissionsPerDay
        {
            get { return _transmissionsPerDay; }
            set { _transmissionsPerDay = value; }
        }

        private int _delayBetweenMessages;

        [DataMember]
        public int DelayBetweenMessages
        {
            get { return _delayBetweenMessages; }
            set { _delayBetweenMessages = value; }
        }

        private int _daysToKeepLogFiles;

        [DataMember]
        public int DaysToKeepLogFiles
        {
            get { return _daysToKeepLogFiles; }
            set { _daysToKeepLogFiles = value; }
        }

        /// <summary>
        /// Only accepts a value that exactly matches an enum name from LogLevels, so a null, a
        /// different case or a numeric string throws ArgumentException before Enum.Parse runs.
        /// </summary>
        public string LogLevelString
        {
            get { return LogLevel.ToString(); }
            set
            {
                if (!LogLevels.Contains(value))
                    throw new ArgumentException(value + " is not a valid LogLevel.");
                LogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), value);
            }
        }

        /// <summary>
        /// Builds a new array of enum names on each call; it is fixed-size, so calling Add or
        /// Remove on the returned list throws NotSupportedException.
        /// </summary>
        public IList<String> LogLevels
        {
            get { return Enum.GetNames(typeof(LogLevel)); }
        }

        private ProtocolVersion _protocolVersion;

        [DataMember]
        public ProtocolVersion ProtocolVersion
        {
            get { return _protocolVersion; }
            set { _protocolVersion = value; }
        }

        /// <summary>
        /// Checked the same way as LogLevelString, against the exact names in ProtocolVersions.
        /// </summary>
        public string ProtocolVersionString
        {
            get { return ProtocolVersion.ToString(); }
            set
            {
                if (!ProtocolVersions.Contains(value))
                    throw new ArgumentException(value + " is not a valid ProtocolVersion.");
                ProtocolVersion = (ProtocolVersion)Enum.Parse(typeof(ProtocolVersion), value);
            }
        }

        public IList<String> ProtocolVersions
        {
            get { return Enum.GetNames(typeof(ProtocolVersion)); }
        }

        private int _maxTcpConnections;

        [DataMember]
        public int MaxTcpConnections
        {
            get { return _maxTcpConnections; }
            set { _maxTcpConnections = value; }
        }

        private bool _serverEnabled;

        [DataMember]
        public bool ServerEnabled
        {
            get { return _serverEnabled; }
            set { _serverEnabled = value; }
        }

        /// <summary>
        /// The address object is private and reached through GetIPAddress and SetIPAddress, so XML
        /// and data-contract serialization see only the IPAddressString property.
        /// </summary>
        private IPAddress _IPAddress;

        private IPAddress IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }

        public IPAddress GetIPAddress()
        {
            return IPAddress;
        }

        public void SetIPAddress(IPAddress newIP)
        {
            IPAddress = newIP;
        }

        /// <summary>
        /// The serialized form of the address: a null address gives null and back. Any other text
        /// goes through IPAddress.Parse, which throws a FormatException if the text is not a valid
        /// address.
        /// </summary>
        [DataMember]
        public string IPAddressString
        {
            get
            {
                if (IPAddress == null)
                    return null;
                return IPAddress.ToString();
            }
            set
            {
                if (value == null)
                    IPAddress = null;
                else
                    IPAddress = IPAddress.Parse(value);
            }
        }

        private bool _ignoreNonCommPCT;

        [DataMember]
        public bool IgnoreNonCommPCT
        {
            get { return _ignoreNonCommPCT; }
            set { _ignoreNonCommPCT = value; }
        }

        private bool _ignoreNonRMM;

        [DataMember]
        public bool IgnoreNonRMM
        {
            get { return _ignoreNonRMM; }
            set { _ignoreNonRMM = value; }
        }

        private bool _discardEmptyPos;

        [DataMember]
        public bool DiscardEmptyPos
        {
            get { return _discardEmptyPos; }
            set { _discardEmptyPos = value; }
        }

        private bool _stampByUTC;

        [DataMember]
        public bool StampByUTC
        {
            get { return _stampByUTC; }
            set { _stampByUTC = value; }
        }
                
        private bool _sendAlarms;

        [DataMember]
        public bool SendAlarms
        {
            get { return _sendAlarms; }
            set { _sendAlarms = value; }
        }

        #endregion

        /// <summary>
        /// XmlSerializer creates the object with the public parameterless constructor and then runs
        /// the property setters. The string setters therefore check their values during load, and
        /// bad text aborts the load with an exception. The caller keeps ownership of the reader.
        /// </summary>
        public static TerminalServerSettings LoadFromStream(TextReader reader)
        {
            XmlSerializer ser = new XmlSerializer(typeof(TerminalServerSettings), "");

            return (TerminalServerSettings)ser.Deserialize(reader);
        }

        /// <summary>
        /// Writes every public read/write property the serializer can handle, including both the
        /// enum values and their string twins. The caller keeps ownership of the writer.
        /// </summary>
        public static void SaveToStream(TextWriter writer, TerminalServerSettings settings)
        {
            XmlSerializer ser = new XmlSerializer(typeof(TerminalServerSettings));

            ser.Serialize(writer, settings);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TerminalServerSettings()
        {
        }

        /// <summary>
        /// Generates a string that represents <b>this</b> instance of an 
        /// <see cref="TerminalServerSettings">TerminalServerSettings</see>.
        /// That string is suitable for serialization
        /// </summary>
        /// <returns>string that represents <b>this</b></returns>
        public override string ToString()
        {
            // Serializes into memory and reads the text back, so the result is the same XML that
            // SaveToStream produces.
            MemoryStream ms = null;
            StreamWriter sw = null;

            try
            {
                ms = new MemoryStream();
                sw = new StreamWriter(ms);
                SaveToStream(sw, this);
                // The writer must be flushed before reading, or buffered XML would be missing from
                // the result.
                sw.Flush();
                ms.Flush();
                // Rewinds to the start, because writing left the position at the end and ReadToEnd
                // would otherwise return an empty string.
                ms.Position = 0;
                using (StreamReader sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
            finally
            {
                // Finally cleanup for exception and success
                if (null != ms)
                    ms.Close();
                if (null != sw)
                    sw.Close();
            }
        }

        /// <summary>
        /// Certifies whether the argument object holds the 
        /// same settings as this object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument, or an object of another type, fails the cast and is reported as
            // unequal.
            TerminalServerSettings other = obj as TerminalServerSettings;
            if (other == null)
            {
                return false;
            }

            // The address is compared through its string form, so two settings with no address are
            // equal. Members not listed here, such as LogName, do not affect the result.
            return
                DiscardEmptyPos == other.DiscardEmptyPos && IgnoreNonCommPCT == other.IgnoreNonCommPCT && IgnoreNonRMM == other.IgnoreNonRMM && StampByUTC == other.StampByUTC && IPAddressString == other.IPAddressString && LogLevel == other.LogLevel && LogPath == other.LogPath && MaxTcpConnections == other.MaxTcpConnections && Portnumber == other.Portnumber && ProtocolVersion == other.ProtocolVersion && ServerEnabled == other.ServerEnabled && SendAlarms == other.SendAlarms && UseTimerBasedTransmission == other.UseTimerBasedTransmission && FixedTimeOfTransmission == other.FixedTimeOfTransmission && TransmissionsPerDay == other.TransmissionsPerDay && DaysToKeepLogFiles == other.DaysToKeepLogFiles && DelayBetweenMessages == other.DelayBetweenMessages;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            // Returns 0 for equal settings and 1 otherwise, never a negative value, so the result
            // only separates equal from unequal.
            return Equals(obj) ? 0 : 1;
        }

        /// <summary>
        /// cTor to create a new instance by Clone
        /// </summary>
        /// <param name="cloneThis"></param>
        public TerminalServerSettings(ITerminalServerSettings cloneThis)
        {
            // Copying through the string properties re-checks the enum names and parses a new
            // IPAddress from text instead of sharing the source's instance. If a source string is
            // invalid, the constructor throws.
            IPAddressString = cloneThis.IPAddressString;
            LogLevelString = cloneThis.LogLevelString;
            LogName = cloneThis.LogName;
            LogPath = cloneThis.LogPath;
            MaxTcpConnections = cloneThis.MaxTcpConnections;
            Portnumber = cloneThis.Portnumber;
            ProtocolVersionString = cloneThis.ProtocolVersionString;
            ServerEnabled = cloneThis.ServerEnabled;
            IgnoreNonRMM = cloneThis.IgnoreNonRMM;
            IgnoreNonCommPCT = cloneThis.IgnoreNonCommPCT;
            DiscardEmptyPos = cloneThis.DiscardEmptyPos;
            StampByUTC = cloneThis.StampByUTC;
            SendAlarms = cloneThis.SendAlarms;
            UseTimerBasedTransmission = cloneThis.UseTimerBasedTransmission;
            FixedTimeOfTransmission = cloneThis.FixedTimeOfTransmission;
            TransmissionsPerDay = cloneThis.TransmissionsPerDay;
            DaysToKeepLogFiles = cloneThis.DaysToKeepLogFiles;
            DelayBetweenMessages = cloneThis.DelayBetweenMessages;
        }
    }
}
