using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Domain.DataInterChange.FileBasedGALDALORData
{
    /// <summary>
    /// Singleton holding the equipment lookup; every public static member routes through one shared
    /// instance built at type initialisation.
    /// </summary>
    public class EquipmentService
    {
        private readonly IDictionary <string, GaldalorReefer > m_GMSdata; // maps container123ID -> GaldalorReefer info (read from embedded xml file)

        // To resolve TypeInfoHexValueString -> HumanReadableControllerType
        public static event EventHandler<GetStringEventArgs > NeedControllerType;

        // access is modified non thread safe:
// ReSharper disable PossiblyImpureMethodCallOnReadonlyVariable
        private Dictionary<string, EquipmentInfo> m_AlreadyReadContainers = new Dictionary<string, EquipmentInfo>(); 
// ReSharper restore PossiblyImpureMethodCallOnReadonlyVariable
        private Random m_Random = new Random();
        /// <summary>
        /// Private so the only instance is the static field; the data file is read once per
        /// process.
        /// </summary>
        private EquipmentService ()
        {
            FileStorageDataSet f = FileStorageDataSet.ReadEmbeddedFromThisDll();
            // The dataset is disposed right after, so only this dictionary copy is kept.
            m_GMSdata = f.GetContainerId2GaldalorReeferDictionary ();
            f.Dispose();
            f = null;
        }
        private void InitEquipmentService ()
        {
        }

        public static void InitTheEquipmentService ()
        {
            m_Instance.InitEquipmentService();
        }
        public static EquipmentInfo GetEquiptmentInfo (string containerId)
        {
            return m_Instance.ReadEquiptmentInfo(containerId, false);
        }
        public static EquipmentInfo GetEquiptmentInfo(string containerId, bool testMode)
        {
            return m_Instance.ReadEquiptmentInfo(containerId, testMode);
        }
        public static void SetEquiptmentInfo (EquipmentInfo containerInfo)
        {
            m_Instance.WriteEquiptmentInfo(containerInfo);
        }

        // only thread safe between get and set: or for readonly access at any time
        private EquipmentInfo ReadEquiptmentInfo(string containerId, bool testMode)
        {

            // A cached entry wins over the test flag: once a container is read in one mode, later
            // calls get that same object.
            if (m_AlreadyReadContainers.ContainsKey(containerId))     // was already read
                return m_AlreadyReadContainers[containerId];
           
            if (testMode)  // fake it
            {
                EquipmentInfo c = new EquipmentInfo(containerId);
                // About 80 of 100 fake entries get full test data; the rest stay in their reset
                // state with no modem expected.
                if (m_Random.Next(100) < 80)          // to test it we are still fine most of the time
                    c.CreateData( EquipmentInfo.CreateDataVariants.TestAllData );
                // Add throws on a duplicate key, so two threads reading the same new container can
                // fail here.
                m_AlreadyReadContainers.Add(containerId, c);
                return c;
            }
            EquipmentInfo containerInfo = new EquipmentInfo (containerId);
            GaldalorReefer galdalorInfo = null;

            // get real data (whatever the real data is, GALDALOR simulated file currently)

            if (m_GMSdata.TryGetValue(containerId, out galdalorInfo) && galdalorInfo != null)
            {
                // Any container present in the data file counts as expecting a modem, even if
                // serial or dates are absent.
                containerInfo.ModemExpected = true;
                if (galdalorInfo.ModemSerial.HasValue)
                    containerInfo.ModemSerial = galdalorInfo.ModemSerial.Value.ToString("D");
                containerInfo.EquipmentHexValue = galdalorInfo.ControllerHexString;       // disambiguate controller types between containers with modems: get human readable controller String here for container controller type:

                // Without a subscriber, or with an empty hex string, ControllerType stays empty.
                if (!String.IsNullOrWhiteSpace(containerInfo.EquipmentHexValue) && NeedControllerType != null)
                {
                    GetStringEventArgs args = new GetStringEventArgs ( containerInfo.EquipmentHexValue);
                    NeedControllerType(this, args);
                    // An empty handler result leaves ControllerType empty.
                    if (!String.IsNullOrWhiteSpace(args.ResultString))
                        containerInfo.ControllerType = args.ResultString;      
                }
                
                containerInfo.ControllerSoftware = galdalorInfo.ControllerSwString;
                containerInfo.LastKnownComm = galdalorInfo.LastModemReportDt.ToShortDateString (); 
            }
            // Containers missing from the data file are cached too, as reset entries with
            // ModemExpected false.
            m_AlreadyReadContainers.Add(containerId, containerInfo);
            return containerInfo;
        }

        private void WriteEquiptmentInfo (EquipmentInfo containerInfo)
        {
        }

       /// <summary>
       /// Initialised with the type, so a failure reading the data file surfaces on first use of
       /// any static member.
       /// </summary>
       private static EquipmentService m_Instance = new EquipmentService ();
    }
}
