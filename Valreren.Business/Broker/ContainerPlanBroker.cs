namespace Valreren.Business.Broker
{
        using System;
        using System.Collections.Generic;
        using System.IO;
        using System.Linq;

        using Valreren.Business.Interfaces;

        using Valreren.Framework.Business.IBroker;
        using Valreren.Framework.Business.Interfaces;


        using ContainerPlanModel;
        using ContainerPlanModel.Persistence;

    /// <summary>
    /// Singleton remoted broker holding the container plan file, the demo fallback and an in-memory
    /// copy of the last stored plan.
    /// </summary>
    public class ContainerPlanBroker : MarshalByRefObject, IBrokerInitializer, IBrokerBase, IContainerPlanBroker
    {
        /// <summary>
        /// Instance holder
        /// </summary>
        private static ContainerPlanBroker m_Instance = null;

        /// <summary>
        /// path to datafile used for container plan
        /// </summary>
        private string m_FilePath;
        private string m_FilePathDemo;

        public event EventHandler       ContainerPlanUpdated;

        #region Member variables used by interface IBrokerBase and IBrokerInitializer

        /// <summary>
        /// Broker initializer interface - flag true if broker is ready for client connects
        /// </summary>
        private bool                    m_ReadyForClientConnect = false;

        #endregion Member variables used by interface IBrokerBase and IBrokerInitializer


        /// <summary>
        /// Constructor
        /// </summary>
        private ContainerPlanBroker()
        {
          m_Instance = this;
          // Both paths are relative to the executing assembly's folder; the stored plan lives
          // under Data, the demo plan next to the assembly.
          m_FilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Data\ContainerPlan.xml";
          m_FilePathDemo = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\DemoContainerPlan.xml";
        }

        /// <summary>
        /// Static access to this
        /// </summary>
        public static ContainerPlanBroker Instance
        {
            get
            {
                // Not synchronized; two first calls at the same time can each create an instance,
                // and the constructor overwrites m_Instance.
                if (m_Instance == null)
                    m_Instance = new ContainerPlanBroker();
                return m_Instance;
            }
        }

        /// <summary>
        /// Called when the container plan is changed and got a new one. 
        /// </summary>
        private void OnContainerPlanUpdated()
        {
            if (null != ContainerPlanUpdated)
                ContainerPlanUpdated(this, new EventArgs());
        }


        private ContainerPlan m_CachedContainerPlan = null;
        private string m_CachedContainerPlanFileName = "";
        private string FileToUse = null;
        /// <summary>
        /// Get the current container plan.
        /// </summary>
        /// <returns>
        /// Current container plan.
        /// </returns>
        public ContainerPlan GetContainerPlan()
        {
          ContainerPlan plan = null;
          // The file choice is made once and kept until StoreContainerPlan resets it; the demo
          // plan is used only if no stored plan exists and demo mode is on.
          if (string.IsNullOrEmpty(FileToUse))
          {
            if(File.Exists(m_FilePath))
              FileToUse = m_FilePath;
            else if (StatisticsBroker.ClientInstance.DemoMode)
              FileToUse = m_FilePathDemo; 
          }

          // If neither file qualified FileToUse stays null, which is not equal to "", so the block
          // still runs and returns null via File.Exists.
          if (FileToUse != "")
          {
            // Only StoreContainerPlan fills the cache, so plans loaded from disk are reloaded on
            // every call.
            if  (m_CachedContainerPlanFileName == FileToUse)
              plan = m_CachedContainerPlan;
            else if (File.Exists(FileToUse))
            {
              plan = PersistenceManager.Load(FileToUse);
            }
          }
          return plan;
        }

        /// <summary>
        /// Store a container plan.
        /// </summary>
        /// <param name="plan">
        /// The container plan to be stored. Must be valid.
        /// </param>
        public void StoreContainerPlan(ContainerPlan plan)
        {
            // Deleted first, so storing a null plan removes the file and later reads fall back to
            // the demo plan or null.
            if (System.IO.File.Exists(m_FilePath))
            {
              System.IO.File.Delete(m_FilePath);
            }
          if (null != plan)
          {
            PersistenceManager.Save(plan, m_FilePath);
          }
            // The cache is set even when plan is null, so a following read of the same file
            // returns null without touching disk.
            m_CachedContainerPlan = plan;
            m_CachedContainerPlanFileName = m_FilePath; 


          //No matter what, the container plan has been changed, since the file has been rewrote.
          OnContainerPlanUpdated();
          // Cleared after notifying, so the next GetContainerPlan picks the file again.
          FileToUse = null;
        }

        /// <summary>
        /// Gives the remoted broker an unlimited lifetime
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting runtime never collects this broker while the process
            // runs.
            return null;
        }

        /// <summary>
        /// Testsetup MUST have this even if interface is empty.
        /// </summary>
        public void TestSetup()
        {
        }

        #region Implementation of interface IBrokerInitializer

        /// <summary>
        /// Boolean flag that indicates the the broker is ready to accept
        /// connects from clients.
        /// </summary>
        public bool ReadyForClientConnect { get { return m_ReadyForClientConnect; } set { m_ReadyForClientConnect = value; } }

        #endregion Implementation of interface IBrokerInitializer

        #region Implementation of interface IBrokerBase

        /// <remarks>
        /// Thisn method must be implemented to comply with the IBrokerBase interface, however this
        /// broker has no special resources to free and therefore doesn't implement anything about
        /// this issue.
        /// </remarks>
        public void OnShutDown() { }

        /// <summary>
        /// Initialization method called after the broker activation
        /// </summary>
        public void Initialize()
        {
        }

        public System.Collections.IEnumerable GetAllAsUnknown()
        {
            return null;
        }

        public void PersistToFile() { }

        public void AllBrokersCreated()
        {
        }

        #endregion Implementation of interface IBrokerBase
    }
}
