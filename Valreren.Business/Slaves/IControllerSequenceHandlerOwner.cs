using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves
{
    /// <summary>
    /// What a controller sequence handler needs from the container it polls: its data points, the
    /// data that survives from one sequence to the next, and its login state.
    /// </summary>
    public interface IControllerSequenceHandlerOwner : IReeferContainer
    {
        bool ContainsKey(ContainerDataPoint cdp);
        TimeSpan GetDataPointAge(ContainerDataPoint cdp);
        void UpdateDatapointValue(ContainerDataPoint cdp, object value, bool noError = false, ErrorState errorState = ErrorState.OK);
        void UpdateDatapointValue(ContainerDataPoint cdp, object value, UpdateSource source, bool obsoletable = false, ErrorState errorState = ErrorState.OK, DoubleTime when = null);

        /// <summary>
        /// Flags and values a handler keeps between sequences, e.g. which telegrams the
        /// controller answers.
        /// </summary>
        Dictionary<string, object> PersistentSequenceData { get; }
        List<Valreren.Business.Slaves.ControllerSpecific.ControllerSequenceHandlerBase.MonitoredByteArray> MonitoredByteArrays { get; }

        int LoginAttempts { get; }
        void GeneratingLoginSequence();
        void ResetLoginSequenceCount();
        bool HandleAsFMM();
        bool IsFourpolePCTenabled();
        bool IsRTESlave();
        bool IsISOTreated();
        void ClearPersistedRDCalarm(int group, int alarmNo);
    }
}
