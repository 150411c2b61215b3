/*
 * Holds one snapshot of container and system monitoring figures as ten integer counters and four
 * boolean flags, plus read-only totals and tests derived from them on each read. The constructor
 * runs ResetAll, so every instance starts with all counters at zero and all flags false. Callers
 * set the stored values through plain properties. Equals compares two snapshots value by value,
 * and Copy produces an independent duplicate, so a previous snapshot can be held and compared
 * against a newer one.
 */
namespace BaseMonitorWpfLibrary
{
    public class ContainerMonitoringStatistics
    {
        #region Fields (14) 

        /// <summary>
        /// Ten counters; each has a matching read/write property, and ResetAll, Equals and Copy
        /// each list them all.
        /// </summary>
        private int _TotalPlanned;
        private int _NoOfContainersWithAlarm;
        private int _NoOfSystemItemsWithAlarm;
        private int _NoOfContainersMissingModem;
        private int _NoOfContainersShouldHaveModem;
        private int _NoOfContainersNoController;
        private int _NoOfObsoleteContainers;
        private int _NoOfRDCmonitoredContainers;
        private int _NoOfPCTmonitoredContainers;
        private int _NoOfForpoleMonitoredContainers;

        /// <summary>
        /// Four flags, handled the same way as the counters in ResetAll, Equals and Copy.
        /// </summary>
        private bool _AnyUnackedContainerAlarm;
        private bool _AnyUnackedSystemAlarm;
        private bool _AnyCriticalMasterAlarm;
        private bool _AnyCriticalPlanningsystemAlarm;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Calls ResetAll so a new instance begins in exactly the state that ResetAll restores
        /// later.
        /// </summary>
        public ContainerMonitoringStatistics()
        {
            ResetAll();
        }

        #endregion Constructors 

        #region Properties (20) 

        public int TotalInBar
        {
            get
            {
                // Sums eight counters, leaving out TotalPlanned and NoOfSystemItemsWithAlarm. For
                // example, with alarm 2, missing modem 1, should have modem 3, no controller 0,
                // obsolete 1, RDC 4, PCT 0 and Forpole 2, the total is 13. Because
                // NoOfMonitoredContainers and NoOfContainersModemAvailable are built from some of
                // the same counters, those counters are not added again here.
                return NoOfContainersWithAlarm +
                       NoOfContainersMissingModem +
                       NoOfContainersShouldHaveModem +
                       NoOfContainersNoController +
                       NoOfObsoleteContainers +
                       NoOfRDCmonitoredContainers +
                       NoOfPCTmonitoredContainers +
                       NoOfForpoleMonitoredContainers;
            }
        }


        public int TotalPlanned
        {
            get { return _TotalPlanned; }
            set { _TotalPlanned = value; }
        }
        public int NoOfContainersWithAlarm
        {
            get { return _NoOfContainersWithAlarm; }
            set { _NoOfContainersWithAlarm = value; }
        }
        public bool AnyUnackedContainerAlarm
        {
            get { return _AnyUnackedContainerAlarm; }
            set { _AnyUnackedContainerAlarm = value; }
        }
        public bool AnyContainerAlarm
        {
            // Derived from the counter rather than stored, so it can't disagree with
            // NoOfContainersWithAlarm.
            get { return NoOfContainersWithAlarm > 0;}
        }
        public int NoOfSystemItemsWithAlarm
        {
            get { return _NoOfSystemItemsWithAlarm; }
            set { _NoOfSystemItemsWithAlarm = value; }
        }
        public bool AnyUnackedSystemAlarm
        {
            get { return _AnyUnackedSystemAlarm; }
            set { _AnyUnackedSystemAlarm = value; }
        }
        public bool AnySystemAlarm
        {
            // Like AnyContainerAlarm, this is true whenever the system item count is positive.
            get { return NoOfSystemItemsWithAlarm >0; }
        }
        public bool AnyCriticalMasterAlarm
        {
            get { return _AnyCriticalMasterAlarm; }
            set { _AnyCriticalMasterAlarm = value; }
        }
        public bool AnyCriticalPlanningsystemAlarm
        {
            get { return _AnyCriticalPlanningsystemAlarm; }
            set { _AnyCriticalPlanningsystemAlarm = value; }
        }
        public bool AnyCriticalAlarm
        {
            // True if either of the two stored critical flags is set.
            get { return AnyCriticalMasterAlarm || AnyCriticalPlanningsystemAlarm; }
        }
        public int NoOfContainersMissingModem
        {
            get { return _NoOfContainersMissingModem; }
            set { _NoOfContainersMissingModem = value; }
        }
        public int NoOfContainersShouldHaveModem
        {
            get { return _NoOfContainersShouldHaveModem; }
            set { _NoOfContainersShouldHaveModem = value; }
        }
        public int NoOfContainersNoController
        {
            get { return _NoOfContainersNoController; }
            set { _NoOfContainersNoController = value; }
        }
        public int NoOfObsoleteContainers
        {
            get { return _NoOfObsoleteContainers; }
            set { _NoOfObsoleteContainers = value; }
        }
        public int NoOfContainersModemAvailable
        {
            // Adds the should-have-modem and no-controller counts. For example, 3 and 0 give 3.
            // Both counts also go into TotalInBar on their own.
            get { return NoOfContainersShouldHaveModem + NoOfContainersNoController; }
        }
        public int NoOfRDCmonitoredContainers
        {
            get { return _NoOfRDCmonitoredContainers; }
            set { _NoOfRDCmonitoredContainers = value; }
        }
        public int NoOfPCTmonitoredContainers
        {
            get { return _NoOfPCTmonitoredContainers; }
            set { _NoOfPCTmonitoredContainers = value; }
        }
        public int NoOfForpoleMonitoredContainers
        {
            get { return _NoOfForpoleMonitoredContainers; }
            set { _NoOfForpoleMonitoredContainers = value; }
        }
        public int NoOfMonitoredContainers
        {
            get
            {
                // Adds the three monitoring-kind counters. For example, RDC 4, PCT 0 and Forpole 2
                // give 6.
                return NoOfRDCmonitoredContainers +
                       NoOfPCTmonitoredContainers +
                       NoOfForpoleMonitoredContainers; 
            }
        }
        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        public void ResetAll()
        {
            // Only stored values are cleared here. The derived properties (TotalInBar,
            // AnyContainerAlarm, AnySystemAlarm, AnyCriticalAlarm, NoOfContainersModemAvailable,
            // NoOfMonitoredContainers) then read as zero or false by themselves.
            TotalPlanned = 0;
            
            NoOfContainersWithAlarm = 0;
            AnyUnackedContainerAlarm = false;

            NoOfSystemItemsWithAlarm = 0;
            AnyUnackedSystemAlarm = false;

            AnyCriticalMasterAlarm = false;
            AnyCriticalPlanningsystemAlarm = false;

            NoOfContainersMissingModem = 0;
            NoOfContainersShouldHaveModem = 0;
            NoOfContainersNoController = 0;
            NoOfObsoleteContainers = 0;

            NoOfRDCmonitoredContainers = 0;
            NoOfPCTmonitoredContainers = 0;
            NoOfForpoleMonitoredContainers = 0;
        }


        /// <summary>
        /// This is an overload taking this type, not an override of object.Equals. Collections and
        /// object.Equals calls therefore still use reference equality.
        /// </summary>
        public bool Equals(ContainerMonitoringStatistics source)
        {
            // Compares all fourteen stored values with short-circuit &&, so the first mismatch
            // ends the check. Derived properties are not compared because they follow from these.
            // The source must not be null, since its members are read directly.
            return TotalPlanned == source.TotalPlanned && 
                NoOfContainersWithAlarm == source.NoOfContainersWithAlarm && 
                AnyUnackedContainerAlarm == source.AnyUnackedContainerAlarm && 

                NoOfSystemItemsWithAlarm == source.NoOfSystemItemsWithAlarm && 
                AnyUnackedSystemAlarm == source.AnyUnackedSystemAlarm && 

                AnyCriticalMasterAlarm == source.AnyCriticalMasterAlarm && 
                AnyCriticalPlanningsystemAlarm == source.AnyCriticalPlanningsystemAlarm && 

                NoOfContainersMissingModem == source.NoOfContainersMissingModem && 
                NoOfContainersShouldHaveModem == source.NoOfContainersShouldHaveModem && 
                NoOfContainersNoController == source.NoOfContainersNoController && 
                NoOfObsoleteContainers == source.NoOfObsoleteContainers && 

                NoOfRDCmonitoredContainers == source.NoOfRDCmonitoredContainers && 
                NoOfPCTmonitoredContainers == source.NoOfPCTmonitoredContainers && 
                NoOfForpoleMonitoredContainers == source.NoOfForpoleMonitoredContainers;
        }


        public ContainerMonitoringStatistics Copy()
        {
            // The new instance is already reset by its constructor, and each stored value is then
            // overwritten below.
            ContainerMonitoringStatistics rc = new ContainerMonitoringStatistics();

            // All values are ints or bools, so the copy shares no state with this instance, and
            // later changes to either one don't affect the other.
            rc.TotalPlanned = TotalPlanned;
            
            rc.NoOfContainersWithAlarm = NoOfContainersWithAlarm;
            rc.AnyUnackedContainerAlarm = AnyUnackedContainerAlarm;

            rc.NoOfSystemItemsWithAlarm = NoOfSystemItemsWithAlarm;
            rc.AnyUnackedSystemAlarm = AnyUnackedSystemAlarm;

            rc.AnyCriticalMasterAlarm = AnyCriticalMasterAlarm;
            rc.AnyCriticalPlanningsystemAlarm = AnyCriticalPlanningsystemAlarm;

            rc.NoOfContainersMissingModem = NoOfContainersMissingModem;
            rc.NoOfContainersShouldHaveModem = NoOfContainersShouldHaveModem;
            rc.NoOfContainersNoController = NoOfContainersNoController;
            rc.NoOfObsoleteContainers = NoOfObsoleteContainers;

            rc.NoOfRDCmonitoredContainers = NoOfRDCmonitoredContainers;
            rc.NoOfPCTmonitoredContainers = NoOfPCTmonitoredContainers;
            rc.NoOfForpoleMonitoredContainers = NoOfForpoleMonitoredContainers;


            // A copy made here returns true from Equals against this instance until one of the two
            // is changed.
            return rc;
        }

        #endregion Methods 
    }
}
