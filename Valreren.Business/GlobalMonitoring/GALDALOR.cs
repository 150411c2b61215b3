/*
 * Collects raw type 17 and type 33 telegrams per container between exports, then builds one XML
 * export of system, master, Danbuss node, container and optional Baplie data, and returns it
 * zipped as bytes. RegisterTelegram17 and RegisterTelegram33s fill the live dictionaries under
 * m_LockObj, folding any earlier entry for the same container into the new entry's history.
 * WriteXMLFile swaps the live dictionaries into the saved fields under the same lock, so telegrams
 * arriving during generation go to fresh dictionaries for the next export.
 * GeneratedGMSfileHasBeenProcessedOK reads those saved snapshots, hands their telegrams per IMEI
 * to LGPRSbroker and clears them, so it only has work after a generation has run. The XML is
 * written under the en-US culture, which is restored afterwards.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Valreren.Business.Broker;
using Valreren.Framework.Business.Interfaces;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Business.Danbuss;
using Valreren.Business.Slaves;
using Valreren.Business.Alarms;
using Valreren.Framework.Utilities;
using RMMPlus.Telegrams;
using Valreren.Domain.DataInterChange.RDCcommon;
using Valreren.Framework.TelraVik;
using LGPRSserver;

namespace GlobalMonitoring
{

    /// <summary>
    /// This class delivers remote monitoring descriptions and encoding/generation of monitoring files to global monitoring server
    /// </summary>
    public class GALDALOR
    {
        /// <summary>
        /// Live telegram 17 collection keyed by container ID; ActualValues holds the newest raw
        /// telegram and HistoricValues the older ones. It is replaced by a new empty dictionary
        /// each time WriteXMLFile takes a snapshot.
        /// </summary>
        private static Dictionary<string, QuickStatusTelegramsFromContainer> m_Telegram17Dictionary = new Dictionary<string, QuickStatusTelegramsFromContainer>();
        /// <summary>
        /// Snapshot taken by WriteXMLFile, read by WriteBinaries while the export is written, and
        /// acknowledged by GeneratedGMSfileHasBeenProcessedOK, which sets it back to null; it is
        /// null before the first export.
        /// </summary>
        private static Dictionary<string, QuickStatusTelegramsFromContainer> m_SavedTelegram17Dictionary = null;

        /// <summary>
        /// Live telegram 33 collection keyed by container ID; entries are Telegram33info values
        /// carrying the raw telegram and its receive time.
        /// </summary>
        private static Dictionary<string, Telegram33sFromContainer> m_Telegram33Dictionary = new Dictionary<string, Telegram33sFromContainer>();
        /// <summary>
        /// Telegram 33 snapshot with the same life cycle as m_SavedTelegram17Dictionary.
        /// </summary>
        private static Dictionary<string, Telegram33sFromContainer> m_SavedTelegram33Dictionary = null;

        /// <summary>
        /// Shared by both Register methods and the dictionary swap in WriteXMLFile, so a
        /// registration cannot interleave with the swap.
        /// </summary>
        private static object m_LockObj = "LockObject";

        /// <summary>
        /// When false, DataPointValid rejects every data point whose last update came through CMN,
        /// so those measurements and diagnostics are left out of the export.
        /// </summary>
        public static bool m_IncludeLGPRSmeasurements = false;

        
        /// <summary>
        /// Baplie file most recently compared against or included; WriteXMLFile compares the latest
        /// imported file with it, and WriteBaplieFileSection writes its name, code page and
        /// content.
        /// </summary>
        private static ImportLog.BaplieFileInfo LastBaplieFileInfo = null;

        /// <summary>
        /// Regsiter T17 for inclusion in Global Monitoring
        /// </summary>
        /// <param name="contID"></param>
        /// <param name="QuickStatusTelegramsForGALDALOR"></param>
        public static void RegisterTelegram17(string contID, QuickStatusTelegramsFromContainer QuickStatusTelegramsForGALDALOR)
        {
            // Holding the lock for the whole merge keeps the read of the old entry and the
            // replacement atomic with respect to WriteXMLFile's swap.
            using (SmartMonitor.Lock(m_LockObj))
            {
                // Overwriting the entry alone would lose the earlier telegram, so its values are
                // carried into the new entry's history first.
                if (m_Telegram17Dictionary.ContainsKey(contID))
                {
                    // Add any previous existing telegram 17 to "history"
                    if (QuickStatusTelegramsForGALDALOR.HistoricValues == null)
                        QuickStatusTelegramsForGALDALOR.HistoricValues = new List<byte[]>();

                    // The replaced entry's actual telegram goes first, then its own history.
                    // Registering A, then B, then C gives B.History = [A], then C.History = [B,
                    // A], so the list runs newest to oldest.
                    QuickStatusTelegramsForGALDALOR.HistoricValues.Add(m_Telegram17Dictionary[contID].ActualValues);

                    if (m_Telegram17Dictionary[contID].HistoricValues != null && m_Telegram17Dictionary[contID].HistoricValues.Count > 0)
                    {
                        foreach (byte[] lastHistoricValue in m_Telegram17Dictionary[contID].HistoricValues)
                            QuickStatusTelegramsForGALDALOR.HistoricValues.Add(lastHistoricValue);
                    }
                }
                // The indexer adds a new key or replaces the existing entry, which now carries the
                // merged history.
                m_Telegram17Dictionary[contID] = QuickStatusTelegramsForGALDALOR; 
            }

        }

        /// <summary>
        /// Same merge as RegisterTelegram17, but for Telegram33info items, so each historic
        /// telegram keeps its own receive time.
        /// </summary>
        public static void RegisterTelegram33s(string contID, Telegram33sFromContainer telegramsForGALDALOR)
        {
            using (SmartMonitor.Lock(m_LockObj))
            {
                if (m_Telegram33Dictionary.ContainsKey(contID))
                {
                    // Add any previous existing telegram 33 to "history"
                    if (telegramsForGALDALOR.HistoricValues == null)
                        telegramsForGALDALOR.HistoricValues = new List<Telegram33info>(); 

                    // The previous actual Telegram33info is appended before the previous history,
                    // giving the same newest-to-oldest order as for telegram 17.
                    telegramsForGALDALOR.HistoricValues.Add(m_Telegram33Dictionary[contID].ActualValues); 

                    if (m_Telegram33Dictionary[contID].HistoricValues != null && m_Telegram33Dictionary[contID].HistoricValues.Count > 0)
                    {
                        foreach (var lastHistoricValue in m_Telegram33Dictionary[contID].HistoricValues)
                            telegramsForGALDALOR.HistoricValues.Add(lastHistoricValue);
                    }
                }
                // Adds or replaces the container's entry under the lock.
                m_Telegram33Dictionary[contID] = telegramsForGALDALOR;
            }
        }


        public static void PersistData()
        {
        }

        /// <summary>
        /// Generates XML file, zips it and returns the zipped file content.
        /// </summary>
        public static byte[]  GenerateGALDALORFile()
        {
            // Stays null when any step fails, because the catch below swallows the exception;
            // callers must treat a null result as "no file produced".
            byte[] zippedFileContent = null;
            // Create empty xml file
            string TempFile = Path.Combine(Path.GetTempPath(), "VALREREN.001");
            // Both files use fixed names in the user temp folder, and the finally block deletes
            // them whether or not generation succeeded.
            string TempZipFile = Path.Combine(Path.GetTempPath(), "VALREREN.001.zip");
            try
            {
                // Besides writing the XML, this call snapshots the telegram dictionaries that
                // GeneratedGMSfileHasBeenProcessedOK later acknowledges.
                WriteXMLFile(TempFile);

                // Zip it anyway
                Valreren.GlobalMonitoring.FileZipper.Zip(TempFile, TempZipFile);

                // Read it to return as byte value
                zippedFileContent = File.ReadAllBytes(TempZipFile);
            }
            catch(Exception)
            {
            }

            finally
            {
                // Runs even after an exception, so no temp file is left behind between exports.
                if (File.Exists(TempFile))
                    File.Delete(TempFile);

                if (File.Exists(TempZipFile))
                    File.Delete(TempZipFile);
            }

            // The returned bytes are the zip archive, not the XML itself.
            return zippedFileContent;
        }

        /// <summary>
        /// Called after the export has been processed. It builds per-IMEI lists from the saved
        /// snapshots: telegram 17 sequence numbers, and whole raw telegram 33 byte arrays. It
        /// passes them to LGPRSbroker and nulls each snapshot, so a second call does nothing until
        /// the next export.
        /// </summary>
        public static void GeneratedGMSfileHasBeenProcessedOK()
        {
            if (m_SavedTelegram17Dictionary != null && m_SavedTelegram17Dictionary.Count > 0)
            {
                // Keyed by the IMEI read from each container's actual telegram; the value lists
                // the sequence numbers of the actual and all historic telegrams.
                Dictionary<string, List<long>> imeiAckWithListOfT17seqs = new Dictionary<string, List<long>>();

                foreach (KeyValuePair<string, QuickStatusTelegramsFromContainer> kvp in m_SavedTelegram17Dictionary)
                {
                    // The IMEI is taken from the actual telegram only; historic telegrams
                    // contribute just their sequence numbers.
                    Telegram_17 t17 = new Telegram_17(kvp.Value.ActualValues);
                    string imei = t17.IMEINumber;

                    List<long> T17seqs = new List<long>();
                    // Actual first, then history: an actual with sequence 12 and history of 11 and
                    // 10 gives [12, 11, 10].
                    T17seqs.Add(t17.SequenceNumber);

                    if (kvp.Value.HistoricValues != null && kvp.Value.HistoricValues.Count > 0)
                    {
                        foreach (byte[] histT17 in kvp.Value.HistoricValues)
                        {
                            t17 = new Telegram_17(histT17);
                            T17seqs.Add(t17.SequenceNumber);
                        }
                    }

                    // When two containers report the same IMEI, the one enumerated first is kept;
                    // later ones are logged and their telegrams are not acknowledged.
                    if (imeiAckWithListOfT17seqs.ContainsKey(imei))
                        LGPRSbroker.Instance.DoCMNlog("GALDALOR.GeneratedGMSfileHasBeenProcessedOK, imei " + imei + " repeated", true);
                    else
                        imeiAckWithListOfT17seqs.Add(imei, T17seqs);
                }
                // Cleared before the broker call, so the same snapshot cannot be acknowledged
                // twice by a repeated call.
                m_SavedTelegram17Dictionary = null;
                LGPRSbroker.Instance.AcknowledgeT17handling(imeiAckWithListOfT17seqs);
            }

            if (m_SavedTelegram33Dictionary != null && m_SavedTelegram33Dictionary.Count > 0)
            {
                // Telegram 33 acknowledgements carry the full raw telegrams rather than sequence
                // numbers.
                Dictionary<string, List<byte[]>> imeiAckWithListOfT33seqs = new Dictionary<string, List<byte[]>>();

                foreach (KeyValuePair<string, Telegram33sFromContainer> kvp in m_SavedTelegram33Dictionary)
                {
                    // Parsed only to read the IMEI; the lists below hold the unparsed bytes.
                    Telegram_33 t33 = new Telegram_33(kvp.Value.ActualValues.TheTelegram);
                    string imei = t33.IMEINumber;

                    List<byte[]> T33seqs = new List<byte[]>();
                    T33seqs.Add(kvp.Value.ActualValues.TheTelegram);

                    if (kvp.Value.HistoricValues != null && kvp.Value.HistoricValues.Count > 0)
                    {
                        foreach (Telegram33info histT33 in kvp.Value.HistoricValues)
                        {
                            T33seqs.Add(histT33.TheTelegram);
                        }
                    }

                    // Duplicate IMEIs are handled as for telegram 17: only the first entry is
                    // acknowledged.
                    if (imeiAckWithListOfT33seqs.ContainsKey(imei))
                        LGPRSbroker.Instance.DoCMNlog("GALDALOR.GeneratedGMSfileHasBeenProcessedOK, imei " + imei + " repeated", true);
                    else
                        imeiAckWithListOfT33seqs.Add(imei, T33seqs);
                }
                // Nulled before acknowledging, matching the telegram 17 branch.
                m_SavedTelegram33Dictionary = null;
                LGPRSbroker.Instance.AcknowledgeT33handling(imeiAckWithListOfT33seqs);
            }
        }

        /// <summary>
        /// Create XML file from the datapoints registered through other components.
        /// </summary>
        private static void WriteXMLFile(string TempFile)
        {
            // Check to see if anything new has turned up since last
            bool bIncludeBaplieFile = false;
            // The latest imported Baplie file is a candidate for inclusion; with no imported file,
            // no Baplie section is written.
            var CandidateBaplieFile = ImportLog.GetLatestBaplieFileImported();
            if (null != CandidateBaplieFile)
            {
                // Once this process has recorded a file, the candidate is compared with that
                // in-memory record. On a change, both the record and
                // ImportLog.LatestBaplieFileSentToGALDALOR are updated.
                if (null != LastBaplieFileInfo)
                {
                    // The file is sent again only when the content differs from the last one
                    // sent. A renamed file with the same bytes is not sent.
                    if (!ArrayComparer.EqualValues(LastBaplieFileInfo.Content, CandidateBaplieFile.Content))
                    {
                        LastBaplieFileInfo = CandidateBaplieFile;
                        bIncludeBaplieFile = true;
                        ImportLog.LatestBaplieFileSentToGALDALOR = LastBaplieFileInfo.Content;
                    }
                }
                else
                {
                    // With no in-memory record, for example on the first export, the comparison
                    // uses the content ImportLog last recorded as sent. This keeps an already sent
                    // file from being sent again. The record is set either way, so later exports
                    // use the in-memory branch.
                    LastBaplieFileInfo = CandidateBaplieFile;
                    if (!ArrayComparer.EqualValues(LastBaplieFileInfo.Content, ImportLog.LatestBaplieFileSentToGALDALOR))
                    {
                        bIncludeBaplieFile = true;
                        ImportLog.LatestBaplieFileSentToGALDALOR = LastBaplieFileInfo.Content;
                    }
                }
            }
            // The culture is switched to en-US because several values are formatted with
            // culture-sensitive ToString calls. Examples are ObjectValue.ToString() in
            // WriteDPNumber and the ':' time separators in the custom date formats. Both cultures
            // are restored in the finally block.
            System.Globalization.CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo savedUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

            // Brokers are fetched once and passed to the section writers, so every section reads
            // from the same instances.
            IReeferContainerBrokerBusiness CBroker = ReeferContainerBroker.Instance;
            
            Valreren.Framework.Business.IBroker.IStatisticsBrokerBusiness SBroker = StatisticsBroker.BusinessInstance;
            Valreren.Framework.Business.IBroker.ISystemSettingsBroker SSBroker = SystemSettingsBroker.BusinessInstance;

            IAlarmBrokerBusiness ABroker = AlarmBroker.BusinessInstance;
            Valreren.Framework.Business.IBroker.IDanbussNodeBroker DBroker = DanbussNodeBroker.ClientInstance;
            // Statistics supply the root attributes and the System section.
            IStatistics Stats = SBroker.GetStatistics();

            // Remove any existing file with same path/name
            if (File.Exists(TempFile))
                File.Delete(TempFile);

            // The live dictionaries become the saved snapshots and registration continues into
            // fresh empty ones. The previous saved reference is replaced, so acknowledgement
            // covers only this export's telegrams. This must happen before WriteContainersSection,
            // because WriteBinaries reads the saved dictionaries.
            using (SmartMonitor.Lock(m_LockObj))
            {
                m_SavedTelegram17Dictionary = m_Telegram17Dictionary;
                m_Telegram17Dictionary = new Dictionary<string, QuickStatusTelegramsFromContainer>();

                m_SavedTelegram33Dictionary = m_Telegram33Dictionary;
                m_Telegram33Dictionary = new Dictionary<string, Telegram33sFromContainer>();
            }

            // Three-space indentation, and an XML declaration is written at the top.
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;
            writerSettings.IndentChars = "   ";
            writerSettings.OmitXmlDeclaration = false;
            
            // The writer is created outside the try, and the finally block closes it once it
            // exists.
            XmlWriter writer = XmlWriter.Create(TempFile, writerSettings);
            try
            {
                // Root element: site name and SiteType always, IMO only for vessels, then PMid and
                // both timestamps as attributes.
                const string MainNode = "GALDALOR_Export_Data";
                writer.WriteStartElement(MainNode);
                writer.WriteAttributeString("Site", Stats.SystemName);
                if (Stats.IsTerminal)
                    writer.WriteAttributeString("SiteType", "Terminal");
                else
                    writer.WriteAttributeString("SiteType", "Vessel");

                if(!Stats.IsTerminal)
                {
                    writer.WriteAttributeString("IMO", Stats.IMONumber);
                }
                writer.WriteAttributeString("PMid", Stats.SystemID);
                writer.WriteStartAttribute("TimeUTC");
                writer.WriteValue(ValrerenTimeHandling.ValrerenTime.UtcNow);
                writer.WriteEndAttribute();
                writer.WriteStartAttribute("TimeLMT");
                writer.WriteValue(ValrerenTimeHandling.ValrerenTime.Now);
                writer.WriteEndAttribute();

                // Sections are written in the fixed order System, RMM_Masters, Danbuss_Nodes,
                // Containers and the optional LastBaplieFileInfo.
                WriteSystemSection(writer, Stats, DBroker);

                WriteRMMMAstersSection(writer, DBroker);

                // Danbuss nodes
                WriteDanbussNodesSection(writer, DBroker);

                // Containers
                WriteContainersSection(writer, CBroker, ABroker, Stats.IsTerminal);
                // Included only when the Baplie comparison above found new content.
                if (bIncludeBaplieFile)
                {
                    WriteBaplieFileSection(writer);
                }
                // Closes the root element opened above.
                writer.WriteEndElement();
            }
            finally
            {
                // The writer must be closed before GenerateGALDALORFile zips the file, so all content is
                // flushed.
                writer.Close();

                // Restores the cultures saved before the switch to en-US, even when writing
                // failed.
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;
                System.Threading.Thread.CurrentThread.CurrentUICulture = savedUICulture;
            }
        }

        /// <summary>
        /// Relies on LastBaplieFileInfo having been set by WriteXMLFile in the same call. It writes
        /// the file name, the encoding's code page number via XmlConvert, and the raw content as
        /// Base64 text.
        /// </summary>
        private static void WriteBaplieFileSection(XmlWriter writer)
        {
            writer.WriteStartElement("LastBaplieFileInfo");
            writer.WriteElementString("FileName", LastBaplieFileInfo.FileName);
            writer.WriteElementString("EncodingCodePage", XmlConvert.ToString(LastBaplieFileInfo.Encoding.CodePage));
            writer.WriteStartElement("Content");
            writer.WriteBase64(LastBaplieFileInfo.Content, 0, LastBaplieFileInfo.Content.Length);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes one Danbuss_Node element per node, skipping nodes whose DanbussNode has IsComPort
        /// or IsRS2LAN set. Unlike Containers, the wrapper element is written even when no node
        /// qualifies.
        /// </summary>
        private static void WriteDanbussNodesSection(XmlWriter writer, Valreren.Framework.Business.IBroker.IDanbussNodeBroker DBroker)
        {
            writer.WriteStartElement("Danbuss_Nodes");
            // Copies the broker's enumeration into a list before iterating.
            List<IDanbussNode> danbussNodes = new List<IDanbussNode>(DBroker.GetAll());
            foreach (IDanbussNode node in danbussNodes)
            {
                if (!((node as DanbussNode).IsComPort || (node as DanbussNode).IsRS2LAN))
                    WriteDanbussNodeSection(writer, node);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Each node gets ID "Network/NodeNumber", separate Net and Node attributes, a Type and a
        /// PortType. For example, network 21, node 5 gives ID "21/5" and PortType LAN.
        /// </summary>
        private static void WriteDanbussNodeSection(XmlWriter writer, IDanbussNode danbussNode)
        {
            DanbussNode node = danbussNode as DanbussNode;
            writer.WriteStartElement("Danbuss_Node");
            writer.WriteAttributeString("ID", node.Network + "/" + node.NodeNumber);
            writer.WriteAttributeString("Net", node.Network.ToString());
            writer.WriteAttributeString("Node", node.NodeNumber.ToString());

            // Only masters are typed; every other node is written as Unknown.
            if (node.IsMaster)
                writer.WriteAttributeString("Type", "Master");
            else
                writer.WriteAttributeString("Type", "Unknown");

            // Networks numbered 20 and above are written as LAN, all lower numbers as COM.
            if (danbussNode.Network >= 20)
                writer.WriteAttributeString("PortType", "LAN");
            else
                writer.WriteAttributeString("PortType", "COM");

            // The stats are reset before being passed by ref, so any field GetDeltaValuesGALDALOR
            // leaves untouched is written with its reset value.
            DanbussNodeStatistics.Stats stats = new DanbussNodeStatistics.Stats();
            stats.Reset();
            bool reset = node.NodeStats.GetDeltaValuesGALDALOR(ref stats);

            // XML names differ from the stats fields, for example dCRCErrors comes from
            // NoOfDataErrors and dIgnored from NoOfNoAnswer.
            WriteNumber(writer, "dTrans", stats.TotalTransmissions);
            WriteNumber(writer, "dRetrans", stats.TotalRetrans);
            WriteNumber(writer, "dRejects", stats.NoOfRejects);
            WriteNumber(writer, "dCRCErrors", stats.NoOfDataErrors);
            WriteNumber(writer, "dLateAnswers", stats.NoOfLateAnswer);
            WriteNumber(writer, "dUnitsDead", stats.NoOfDeadNode);
            WriteNumber(writer, "dIgnored", stats.NoOfNoAnswer);

            // Online is always written, as Y or N.
            if (node.Online)
                WriteIndicator(writer, "Online", "Y");
            else
                WriteIndicator(writer, "Online", "N");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one RMM_Master element per master node, inside an RMM_Masters wrapper.
        /// </summary>
        private static void WriteRMMMAstersSection(XmlWriter writer, Valreren.Framework.Business.IBroker.IDanbussNodeBroker DBroker)
        {
            // One list serves both the counting pass and the writing pass.
            List<IDanbussNode> danbussNodes = new List<IDanbussNode>(DBroker.GetAll());

            // Check to see if at least one master is on-line before opening section
            int NoOfMasters = 0;
            // The count covers every node with IsMaster set, online or not; with zero masters the
            // RMM_Masters element is omitted entirely.
            foreach (IDanbussNode node in danbussNodes)
                if (node.IsMaster)
                    NoOfMasters++;

            if (NoOfMasters > 0)
            {
                writer.WriteStartElement("RMM_Masters");
                foreach (IDanbussNode node in danbussNodes)
                    if (node.IsMaster)
                        WriteRMMMasterSection(writer, node);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Same ID and Net/Node attributes as a Danbuss node, plus Group and Model, Eprom and Flash
        /// texts. The Mode indicator is written only while the master is online.
        /// </summary>
        private static void WriteRMMMasterSection(XmlWriter writer, IDanbussNode master)
        {
            writer.WriteStartElement("RMM_Master");
            writer.WriteAttributeString("ID", master.Network + "/" + master.NodeNumber);
            writer.WriteAttributeString("Net", master.Network.ToString());
            writer.WriteAttributeString("Node", master.NodeNumber.ToString());

            writer.WriteAttributeString("Group", master.MasterGroup.ToString());
            // WriteText writes unconditionally, so these three entries appear even for an offline
            // master.
            WriteText(writer, "Model", master.GetModel());
            WriteText(writer, "Eprom", master.GetEpromDate());
            WriteText(writer, "Flash", master.getFlashDate());

            if (master.Online)
                WriteIndicator(writer, "Mode", master.getMode());

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing at all when there are no containers; otherwise each container gets its
        /// own Container element with the alarms ABroker returns for it.
        /// </summary>
        private static void WriteContainersSection(XmlWriter writer, IReeferContainerBrokerBusiness CBroker,
            Valreren.Business.Broker.IAlarmBrokerBusiness ABroker, bool isTerminal)
        {
            List<IReeferContainer> containers = CBroker.GetContainers();
            if (containers.Count == 0)
                return;

            writer.WriteStartElement("Containers");
            // The foreach converts each IReeferContainer to IReeferContainerBusiness, so every
            // returned container must implement that interface or an InvalidCastException is
            // thrown.
            foreach (IReeferContainerBusiness cont in containers)
            {
                WriteContainerSection(writer, cont, ABroker.GetAllAlarmsForOwner(cont), isTerminal);
            }
            writer.WriteEndElement();
        }


        /// <summary>
        /// Each Container element holds its ID attribute and then Binaries, Measurements,
        /// Diagnostics and Alarms, in that order.
        /// </summary>
        private static void WriteContainerSection(XmlWriter writer, IReeferContainerBusiness Cont,
            List<IAlarmBusiness> alarms, bool isTerminal)
        {
            writer.WriteStartElement("Container");

            writer.WriteAttributeString("ID", Cont.ContainerID);
            WriteBinaries(writer, Cont);
            WriteMeasurements(writer, Cont);
            WriteDiagnostics(writer, Cont, isTerminal);
            WriteAlarms(writer, alarms, Cont);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the saved snapshots, not the live dictionaries, so it shows exactly the telegrams
        /// that GeneratedGMSfileHasBeenProcessedOK will later acknowledge.
        /// </summary>
        private static void WriteBinaries(XmlWriter writer, IReeferContainerBusiness Cont)
        {
            // If these 2 contain nothing, I don't want to open the section at all!
            // - then there is no reason to do all the following lines
            if (m_SavedTelegram17Dictionary.ContainsKey(Cont.ContainerID) == false && 
                m_SavedTelegram33Dictionary.ContainsKey(Cont.ContainerID) == false)
                return;

            // Opened only when at least one snapshot has an entry for this container.
            writer.WriteStartElement("Binaries");



            // Find out who gave us the last update 
            string channel = string.Empty;
            // The channel comes from the last update source of the Rem_LastUpdateSource data
            // point. It is "CMN" or "Bluetooth", and an empty string when the point is missing,
            // invalid or has another source.
            IDataPoint dp = Cont.GetDataPoint(ContainerDataPoint.Rem_LastUpdateSource);
            if (dp != null && dp.State == ErrorState.DataPointValid)
            {
                if (dp.LastUpdateSource == UpdateSource.CMN)
                    channel = "CMN";
                else if (dp.LastUpdateSource == UpdateSource.Bluetooth)
                    channel = "Bluetooth";
            }
            // Uses the string overload, so Channel is written even when empty; the same value is
            // also copied into every Binary element's channel attribute below.
            WriteDPText(writer, "Channel", channel);
            //
            // Telegram17s
            //
            if (m_SavedTelegram17Dictionary.ContainsKey(Cont.ContainerID))
            {
                // The actual telegram is listed first, then the history, so for registrations A,
                // B, C the Binary elements come out as C, B, A.
                QuickStatusTelegramsFromContainer t17s = m_SavedTelegram17Dictionary[Cont.ContainerID];
                // Write most current
                List<byte[]> reverseOrderT17s = new List<byte[]>();
                reverseOrderT17s.Add(t17s.ActualValues);  // the most current one
                // and then all the historic ones if any
                if (t17s.HistoricValues != null && t17s.HistoricValues.Count > 0)
                {
                    foreach (byte[] histVal in t17s.HistoricValues) 
                    {
                        reverseOrderT17s.Add(histVal);
                    }
                }

                foreach (byte[] t17 in reverseOrderT17s)
                {
                    writer.WriteStartElement("Binary");
                    // The type attribute tells the reader how to parse the Base64 payload that
                    // follows.
                    writer.WriteAttributeString("type", string.Empty, "17");
                    writer.WriteAttributeString("encoding", string.Empty, "Base64");
                    writer.WriteAttributeString("channel", string.Empty, channel);
                    writer.WriteBase64(t17, 0, t17.Length);
                    writer.WriteEndElement();
                }

            }

            //
            // Telegram33s
            //
            if (m_SavedTelegram33Dictionary.ContainsKey(Cont.ContainerID))
            {
                // Telegram 33 entries follow the same newest-first order as telegram 17.
                Telegram33sFromContainer t33s = m_SavedTelegram33Dictionary[Cont.ContainerID];
                // Write most current
                List<Telegram33info> reverseOrderT33s = new List<Telegram33info>();
                reverseOrderT33s.Add(t33s.ActualValues);  // the most current one
                // and then all the historic ones if any
                if (t33s.HistoricValues != null && t33s.HistoricValues.Count > 0)
                {
                    foreach (Telegram33info histVal in t33s.HistoricValues) 
                    {
                        reverseOrderT33s.Add(histVal);
                    }
                }

                foreach (Telegram33info t33info in reverseOrderT33s)
                {
                    writer.WriteStartElement("Binary");
                    writer.WriteAttributeString("type", string.Empty, "33");
                    writer.WriteAttributeString("encoding", string.Empty, "Base64");
                    // Uppercase Z is not a .NET date format specifier, so it is written literally
                    // after the RXdt value, which is not converted.
                    writer.WriteAttributeString("rxdt", string.Empty, t33info.RXdt.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                    writer.WriteAttributeString("channel", string.Empty, channel);
                    writer.WriteBase64(t33info.TheTelegram, 0, t33info.TheTelegram.Length);
                    writer.WriteEndElement();
                }
            }

            // Closes Binaries after both telegram groups.
            writer.WriteEndElement();
        }


        /// <summary>
        /// Temp_Manifest is written for every container. The remaining measurements and Defrosting
        /// are only written when the container is not on an extra plug. Each entry is omitted when
        /// DataPointValid rejects its data point, so the element can be empty.
        /// </summary>
        private static void WriteMeasurements(XmlWriter writer, IReeferContainerBusiness Cont)
        {
            writer.WriteStartElement("Measurements");

            // WriteDPTemp is also used below for CO2, O2 and humidity, so all of these become
            // Float elements rounded to one decimal.
            WriteDPTemp(writer, "Temp_Manifest", Cont.GetDataPoint(ContainerDataPoint.Generic_LoadData_Temperature));
            if (!Cont.IsOnExtraPlug)
            {
                WriteDPTemp(writer, "Temp_Supply", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp));
                WriteDPTemp(writer, "Temp_Return", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_ReturnTemp));
                WriteDPTemp(writer, "Temp_Setp", Cont.GetDataPoint(ContainerDataPoint.Generic_Setpoint_Temperature));
                WriteDPTemp(writer, "Temp_USDA1", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_USDA1Temp));
                WriteDPTemp(writer, "Temp_USDA2", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_USDA2Temp));
                WriteDPTemp(writer, "Temp_USDA3", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_USDA3Temp));
                WriteDPTemp(writer, "Temp_USDA4", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_USDA4Temp));
                WriteDPTemp(writer, "CO2", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_CO2));
                WriteDPTemp(writer, "O2", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_O2));
                WriteDPTemp(writer, "Hum", Cont.GetDataPoint(ContainerDataPoint.Generic_Measurement_Humidity));
                // Defrosting is written as Y or N from the data point's bool value.
                WriteDPIndicator(writer, "Defrosting", Cont.GetDataPoint(ContainerDataPoint.Generic_General_Defrosting), "Y", "N");
            }
            writer.WriteEndElement();

        }

        /// <summary>
        /// Most entries are omitted when DataPointValid rejects the data point. OnlineRatio is
        /// always written. EqID and ModemSerial use their own checks instead of DataPointValid.
        /// </summary>
        private static void WriteDiagnostics(XmlWriter writer, IReeferContainerBusiness Cont, bool isTerminal)
        {
            writer.WriteStartElement("Diagnostics");
            WriteDPLocation(writer, "Location", Cont.GetDataPoint(ContainerDataPoint.Generic_LoadData_Location), isTerminal);
            // Passes the raw value from GetDataPointValue rather than the data point, so the
            // validity check is skipped for EqID.
            WriteDPControllerType(writer, "EqID", Cont.GetDataPointValue(ContainerDataPoint.Generic_General_ControllerType));
            WriteDPText(writer, "ContrSW", Cont.GetDataPoint(ContainerDataPoint.Generic_General_ControllerSoftwareVersion));
            WriteDPIndicator(writer, "CommStat", Cont.GetDataPoint(ContainerDataPoint.Communication_CommunicationStatus), "Y", "N");

            
            // Routing becomes an L or H indicator; WriteDPRouting writes nothing when the routing
            // is Undefined.
            WriteDPRouting(writer, "ModemClass", Cont.GetDataPoint(ContainerDataPoint.Generic_Modem_Routing));
            // ModemType and ModemSerial read the same slave modem data point.
            WriteDPModemType(writer, "ModemType", Cont.GetDataPoint(ContainerDataPoint.Generic_Modem_SlaveModem));
            WriteDPNumber(writer, "CurrentNet", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_CurrentMasterNetNo));
            WriteDPNumber(writer, "CurrentMaster", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_CurrentMaster));
            WriteDPNumber(writer, "InvalidCount", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_InvalidCount));
            WriteDPNumber(writer, "NoResponseCount", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_NoResponseCount));
            WriteDPNumber(writer, "MessageCount", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_MessageCount));
            WriteDPNumber(writer, "LoginCount", Cont.GetDataPoint(ContainerDataPoint.Generic_Diagnostic_LoginCount));
            // OnlineRatio comes straight from the container and is written as an int.
            WriteNumber(writer, "OnlineRatio", Cont.GetOnlineRatio());
            // Both contact times use the same literal-Z format as rxdt.
            WriteDPTime(writer, "FirstContactUTC", Cont.GetDataPoint(ContainerDataPoint.Rem_FirstCommunicationDate));
            WriteDPTime(writer, "LastContactUTC", Cont.GetDataPoint(ContainerDataPoint.Rem_LastSignalFromContainer));
            WriteDPModemSerial(writer, "ModemSerial", Cont.GetDataPoint(ContainerDataPoint.Generic_Modem_SlaveModem));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when the list is null or empty. Each alarm becomes an Alarm element with
        /// a Category attribute from the enum name.
        /// </summary>
        private static void WriteAlarms(XmlWriter writer, List<IAlarmBusiness> alarms, IReeferContainerBusiness Cont)
        {
            if (alarms == null || alarms.Count == 0)
                return;

            writer.WriteStartElement("Alarms");
            // The foreach converts each IAlarmBusiness to IAlarm, so every element must implement
            // IAlarm.
            foreach (IAlarm al in alarms)
            {
                writer.WriteStartElement("Alarm");
                writer.WriteAttributeString("Category", al.AlarmCategory.ToString());
                // Containers on an extra plug get a fixed placeholder instead of the alarm text,
                // but their Category is still written.
                if(Cont.IsOnExtraPlug)
                    writer.WriteValue("Alarm text hidden due to license limit");
                else                    
                writer.WriteValue(al.AlarmText);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        // Methods for hiding the access of the datapoints and the processing of the datapoint values
        private static void WriteDPRouting(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            // Valid routing values other than Undefined produce an Indicator: T22 maps to one
            // letter and every other defined type to the other.
            if (DataPointValid(iDataPoint))
            {
                TelegramRoutingType type = (TelegramRoutingType)iDataPoint.ObjectValue;
                if (type != TelegramRoutingType.Undefined) // Invalid (0) not accepted
                {
                    writer.WriteStartElement("Indicator");
                    writer.WriteAttributeString("Name", name);
                    if (type == TelegramRoutingType.T22)
                        writer.WriteString("L"); // "Low"
                    else
                        writer.WriteString("H"); //  "High"
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the slave modem's software version and sub-version, each as two uppercase hex
        /// digits. For example, version 3 with sub-version 10 gives "030A".
        /// </summary>
        private static void WriteDPModemType(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            // Data points that hold anything other than an ISlaveModem are skipped.
            if (DataPointValid(iDataPoint) && iDataPoint.ObjectValue is ISlaveModem)
            {
                ISlaveModem slaveModem = iDataPoint.ObjectValue as ISlaveModem;
                string swStr = slaveModem.RCDSoftwareVersion.ToString("X2") + slaveModem.RCDSoftwareSubVersion.ToString("X2");
                writer.WriteStartElement("Text");
                writer.WriteAttributeString("Name", name);
                writer.WriteString(swStr);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// This overload writes unconditionally; it serves values already computed or checked by
        /// the caller, such as Channel, Location and EqID.
        /// </summary>
        private static void WriteDPText(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement("Text");
            writer.WriteAttributeString("Name", name);
            writer.WriteString(value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Skipped when DataPointValid fails; otherwise ObjectValue is cast to string, so the data
        /// point must hold a string.
        /// </summary>
        private static void WriteDPText(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            if (DataPointValid(iDataPoint))
            {
                writer.WriteStartElement("Text");
                writer.WriteAttributeString("Name", name);
                writer.WriteString((string)iDataPoint.ObjectValue);
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// ObjectValue.ToString() runs under the en-US culture set by WriteXMLFile, which fixes the
        /// decimal separator for non-integer values.
        /// </summary>
        private static void WriteDPNumber(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            if (DataPointValid(iDataPoint))
            {
                writer.WriteStartElement("Number");
                writer.WriteAttributeString("Name", name);
                writer.WriteString(iDataPoint.ObjectValue.ToString());
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// ObjectValue must be a DateTime; it is formatted with the same literal-Z pattern used for
        /// rxdt.
        /// </summary>
        private static void WriteDPTime(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            if (DataPointValid(iDataPoint))
            {
                writer.WriteStartElement("Time");
                writer.WriteAttributeString("Name", name);
                 DateTime value = (DateTime)iDataPoint.ObjectValue;
                writer.WriteValue(value.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                writer.WriteEndElement();
            }
        }
        /// <summary>
        /// ObjectValue must be a bool; the caller chooses the text for true and false.
        /// </summary>
        private static void WriteDPIndicator(XmlWriter writer, string name, IDataPoint iDataPoint, string CharWhenTrue, string CharWhenFalse)
        {
            if (DataPointValid(iDataPoint))
            {
                writer.WriteStartElement("Indicator");
                writer.WriteAttributeString("Name", name);
                if ((bool)iDataPoint.ObjectValue)
                    writer.WriteValue(CharWhenTrue);
                else
                    writer.WriteValue(CharWhenFalse);
                writer.WriteEndElement();
            }
        }


        /// <summary>
        /// Rounds with Math.Round's default to-even mode and formats with XmlConvert, which does
        /// not depend on culture. For example, 4.36 gives "4.4" and -18.04 gives "-18".
        /// </summary>
        private static void WriteDPTemp(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            if (DataPointValid(iDataPoint))
            {
                writer.WriteStartElement("Float");
                writer.WriteAttributeString("Name", name);
                // Round one digit
                double newValue = Math.Round((double)iDataPoint.ObjectValue, 1);
                string tempString = XmlConvert.ToString(newValue);

                writer.WriteString(tempString);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// True only for a non-null point in the DataPointValid state whose last update did not
        /// come from CMN, unless m_IncludeLGPRSmeasurements is set. A valid point updated via
        /// Bluetooth always passes; a valid CMN point passes only with the flag.
        /// </summary>
        private static bool DataPointValid(IDataPoint iDataPoint)
        {
            bool isValid = false;
            if (iDataPoint != null)
            {
                isValid = (iDataPoint.State == ErrorState.DataPointValid && 
                    (m_IncludeLGPRSmeasurements || (iDataPoint.LastUpdateSource != UpdateSource.CMN)));
            }
            return isValid;
        }


        // GALDALOR structure methods
        private static void WriteSystemSection(XmlWriter writer, IStatistics Stats, Valreren.Framework.Business.IBroker.IDanbussNodeBroker DBroker)
        {
            // Holds runtime figures, version texts, the master count, the optional CMN status and
            // optional copied crash data.
            writer.WriteStartElement("System");

            // The cast truncates, so 49.9 running hours is written as 49.
            WriteNumber(writer, "HoursSinceRestart", (int)Stats.RunningHours.TotalHours);

            // VALREREN_FullVersion below is wrapped in a try, so a failure to read the entry
            // assembly only drops that one entry.
            WriteText(writer, "VALREREN_Version", Utilities.SubWCVersion.LatestRevision);
            try {
            WriteText(writer, "VALREREN_FullVersion", System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(4));
            }
            catch{}

            // Minutes is the minutes component of the TimeSpan, in the range 0 to 59, so a last
            // poll round of 75 minutes is written as 15.
            WriteNumber(writer, "PollRounds", Stats.PollRoundsCompleted);
            WriteNumber(writer, "LastPollRound", Stats.DurationOfLastPollRound.Minutes);
            WriteNumber(writer, "ContsImported", Stats.NoOfContainersInLastImport);

            // Counted again from a fresh GetAll, independently of WriteRMMMAstersSection.
            int noOfMasters = 0;
            foreach (IDanbussNode node in DBroker.GetAll())
                if (node.IsMaster)
                    noOfMasters++;

            WriteNumber(writer, "NoOfMasters", noOfMasters);


            // CMN_status is written only when LGPRS is enabled and a node exists.
            if (LGPRSbroker.Instance.IsEnabled)
            {
                ILGPRSnode CMN_Node = LGPRSbroker.Instance.GetLGPRSnode();
                if (CMN_Node != null)
                    WriteText(writer, "CMN_status", CMN_Node.LGPRSstatus.ToString());
            }

            // Insert the contents of a previously found buggy .net framework file!
            string TempFile = @"C:\LastException";
            // When the file exists it must hold XML. Its nodes are copied as children of System
            // with whitespace ignored. Nothing here deletes the file, so it appears in every
            // export while it exists.
            if (File.Exists(TempFile))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                XmlReader crashWriter = XmlReader.Create(TempFile, settings);
                writer.WriteNode(crashWriter, false);
                crashWriter.Close();
            }
            // Regardless of whether the crash file i present or not the write end element is needed.
            writer.WriteEndElement();
        }


        /// <summary>
        /// Writes a Text element with a Name attribute and the value as content, with no validity
        /// check.
        /// </summary>
        private static void WriteText(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement("Text");
            writer.WriteAttributeString("Name", name);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same element shape as WriteText, but named Indicator, for single-letter states such as
        /// Y/N.
        /// </summary>
        private static void WriteIndicator(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement("Indicator");
            writer.WriteAttributeString("Name", name);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an int as a Number element; XmlWriter formats it without culture dependence.
        /// </summary>
        private static void WriteNumber(XmlWriter writer, string name, int value)
        {
            writer.WriteStartElement("Number");
            writer.WriteAttributeString("Name", name);
            writer.WriteValue(value);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Only checks the data point for null, not DataPointValid, so a serial can be written even
        /// from an invalid or CMN-updated point. The serial is accepted only when it is exactly 9
        /// characters with a dash in the fifth position; anything else is dropped.
        /// </summary>
        private static void WriteDPModemSerial(XmlWriter writer, string name, IDataPoint iDataPoint)
        {
            if (iDataPoint != null)
            {
                ISlaveModem slaveModem = iDataPoint.ObjectValue as ISlaveModem;
                string serialStr = slaveModem != null ? slaveModem.SerialAsString : null;

                if (serialStr != null && serialStr.Length == 9 && serialStr[4] == '-')
                { // The serial string has to be in proper locations, otherwise some bug or something else influences the serial!
                    writer.WriteStartElement("Text");
                    writer.WriteAttributeString("Name", name);
                    writer.WriteString(serialStr);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Terminals write the location text through the DataPointValid check. Vessels reformat
        /// ValueString without that check: "E0" becomes empty, and an all-digit value of five or
        /// more characters becomes bay/row/tier form. For example, "123456" gives "B12R34T56" and
        /// "12345" gives "B1R23T45".
        /// </summary>
        private static void WriteDPLocation(XmlWriter writer, string name, IDataPoint iDataPoint, bool isTerminal)
        {
            if (isTerminal)
            {
                WriteDPText(writer, "Location", iDataPoint);
            }
            else
            {
                IDataPoint DpValue = iDataPoint;
                if (null != DpValue)
                {
                    string LocValue = DpValue.ValueString;
                    if (LocValue == "E0")
                        LocValue = "";
                    // An empty string passes the all-digits test but fails the length test, so it
                    // is written as an empty Location text.
                    if (LocValue.All(aChar => char.IsDigit(aChar)) && LocValue.Length >= 5)
                    {
                        string outputValue = "B";
                        // The last four digits are split into row and tier pairs; everything
                        // before them is the bay.
                        outputValue = outputValue + LocValue.Substring(0, LocValue.Length - 4);
                        outputValue = outputValue + "R" + LocValue.Substring(LocValue.Length - 4, 2);
                        outputValue = outputValue + "T" + LocValue.Substring(LocValue.Length - 2, 2);
                        WriteDPText(writer, name, outputValue);
                    }
                    else
                    { // Hopefully a valid ASCII plug number
                        // Values that are not purely digits, or are shorter than five characters,
                        // are written unchanged.
                        WriteDPText(writer, name, LocValue);
                    }
                }
            }
        }
        /// <summary>
        /// Converts the raw controller type value to bytes with
        /// ControllerSequenceHandler_Login.GetBytesFromType and writes them as uppercase hex pairs.
        /// For example, bytes 0x01 and 0xAB give "01AB". Nothing is written when the value or the
        /// byte array is null.
        /// </summary>
        private static void WriteDPControllerType(XmlWriter writer, string name, object ControllerType)
        {
            if (ControllerType != null)
            {
                byte[] ContRawData = ControllerSequenceHandler_Login.GetBytesFromType((ReeferControllerType) ControllerType);
                if (ContRawData != null)
                {
                    string TempStr = "";
                    for (int Index = 0; Index < ContRawData.Length; Index++)
                        TempStr += ContRawData[Index].ToString("X2");

                    WriteDPText(writer, name, TempStr);
                }
            }
        }

    }
}
