/*
 * Stands in for RcEventLogBroker when RcEventLogBroker.GetInstance sees OptionControl.IsSYSALIX
 * set, so callers get the same IRcEventLogBroker surface without any storage, file access or
 * startup work. Every member is stateless, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Valreren.Utilities;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Business.IBroker;


namespace Valreren.Business.Broker
{
    /// <summary>
    /// No-op broker used in the IsSYSALIX configuration. Submitted events are discarded, and every
    /// query returns an empty list or null.
    /// </summary>
    public class RcEventLogBrokerDummy : IRcEventLogBroker
    {
        #region IRcEventLogBroker Members

        public void RcSubmitEvent(RcGeneralEvent oEvent)
        {
        }

        /// <summary>
        /// Callers must handle null here, since no event is ever recorded.
        /// </summary>
        public RcGeneralEvent GetLatestEvent()
        {
            return null;
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// A new empty list is built on each call, so a caller changing it affects no other caller.
        /// </summary>
        public List<RcGeneralEvent> GetFullRcEventLog(bool NewestNNOnly, int NoOfLogsToFetch, int BackTo_ID)
        {
            return new List<RcGeneralEvent>();
        }

        public List<RcGeneralEvent> GetContainerEventLog(string contID, bool currentLog, string historicLogName, int backTo_ID)
        {
            return new List<RcGeneralEvent>();
        }
         
        public List<string> GetArchivedEventFileNames(string contID)
        {
            return new List<string>();
        }

        /// <summary>
        /// Return a location info as a string for the event
        /// </summary>
        public string GetLocationForEvent(IReeferContainer cont)
        {
            // Returns null for every input, including a null container, where the real broker
            // returns String.Empty or "(location unknown)".
            return null;
        }
         
        #endregion

        #region IBroker<IRcEventLog> Members

        public IEnumerable<IRcEventLog> GetAll()
        {
            return new List<IRcEventLog>();

        }

        public IRcEventLog GetByID(Guid id)
        {
            return null;
        }

        #endregion

        #region IBroker Members

        /// <summary>
        /// Returns null rather than an empty collection, unlike GetAll, so a foreach over the
        /// result throws NullReferenceException.
        /// </summary>
        public IEnumerable GetAllAsUnknown()
        {
            return null;
        }

        public void PersistToFile()
        {
        }

        #endregion

        #region IBrokerBase Members

        /// <summary>
        /// Because this does nothing, the "Data Engine started" event that the real broker submits
        /// at this point is never produced.
        /// </summary>
        public void AllBrokersCreated()
        {
        }

        public void OnShutDown()
        {
        }

        public void TestSetup()
        {
        }

        #endregion

        #region ICommandable Members

        public bool ReadyForClientConnect
        {
            get
            {
                // Always reports not ready for client connections, and the setter discards any
                // value assigned.
                return false;
            }
            set
            {
            }
        }

        public CommandResult PerformCommand(CommandRequest commandRequest)
        {
            throw new NotImplementedException();
        }

        public CommandResult CancelCommand(Guid commandHandle)
        {
            throw new NotImplementedException();
        }

        public CommandResult PollActionState(Guid commandHandle)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
