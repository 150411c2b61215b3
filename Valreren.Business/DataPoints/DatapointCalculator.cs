/*
 * Derives one container datapoint from one or two operand datapoints. Each instance subscribes to
 * its operands' update and obsolete events and recomputes on every event. The result is written
 * back through the owning container's UpdateDatapointValue. A static registry holds at most one
 * calculator per container and result pair. CheckAll recomputes every registered calculator, and
 * StopCalculationForOwner disposes all of a container's calculators.
 */
using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Slaves;
using Valreren.Foundation;
using Valreren.Framework.Utilities;

namespace Valreren.Business.DataPoints
{
    public class DatapointCalculator : IDisposable
    {
        private IDataPoint m_Operand1;
        private IDataPoint m_Operand2;
        private ContainerDataPoint m_ResultDP;
        private ReeferContainer m_Container;
        private DatapointCalculationTypes m_CalcType;
        /// <summary>
        /// Registry of active calculators, guarded by locking the list object itself.
        /// </summary>
        private static readonly List<DatapointCalculator> m_AllDatapointCalculators = new List<DatapointCalculator>();

        public DatapointCalculator(IDataPoint operand1 ,IDataPoint operand2 ,ContainerDataPoint resultDP ,ReeferContainer cont , DatapointCalculationTypes calcType)
        {
            InitDatapointCalculator(operand1, operand2, resultDP, cont, calcType);
        }


        /// <summary>
        /// If operand1 or cont is null, nothing is stored, subscribed or registered, so the
        /// instance stays inert and its Dispose does nothing.
        /// </summary>
        private void InitDatapointCalculator(IDataPoint operand1, IDataPoint operand2, ContainerDataPoint resultDP, ReeferContainer cont , DatapointCalculationTypes calcType)
        {
            if (operand1 == null || cont == null)
                return; // dont activate this unit before we have known our datapoints and owner

            m_Operand1 = operand1;
            m_Operand2 = operand2;
            m_ResultDP = resultDP;
            m_Container = cont;
            m_CalcType = calcType;

            // listen to events on the operands
            m_Operand1.DataPointValueUpdated += OperandValueChanged;
            m_Operand1.DataPointObsoleted += OperandObsoleted;

            // operand2 is optional: the difference calculation returns without writing when it is
            // missing, while the freshness and obsolete calculations work from operand1 alone.
            if (operand2 != null)
            {
                m_Operand2.DataPointValueUpdated += OperandValueChanged;
                m_Operand2.DataPointObsoleted += OperandObsoleted;
            }

            // At most one registered calculator per container and result datapoint. An older one
            // for the same result is dropped from the list and disposed, so its operand
            // subscriptions end.
            using (SmartMonitor.Lock(m_AllDatapointCalculators))
            {
                // remove old stale calculator instances that match us
                DatapointCalculator matchingCalculator = null;
                // The match uses reference equality on both the result datapoint and the
                // container.
                foreach (DatapointCalculator dpc in m_AllDatapointCalculators)
                {
                    if (m_ResultDP == dpc.m_ResultDP && m_Container == dpc.m_Container)
                    {
                        // match found
                        matchingCalculator = dpc;
                        break;
                    }
                }

                if (matchingCalculator != null)
                {
                    m_AllDatapointCalculators.Remove(matchingCalculator);
                    matchingCalculator.Dispose();
                }

                // add to list of all operational DPcalculators
                m_AllDatapointCalculators.Add(this);
            }
        }


        /// <summary>
        /// Holds the list lock while each CheckNow takes its own instance lock, so locks are taken
        /// list first, then instance.
        /// </summary>
        public static void CheckAll()
        {
            using (SmartMonitor.Lock(m_AllDatapointCalculators))
            {
                foreach (DatapointCalculator dpc in m_AllDatapointCalculators)
                {
                    dpc.CheckNow();
                }
            }
        }

        /// <summary>
        /// Both operand events trigger a full recomputation; the event arguments are not used.
        /// </summary>
        private void OperandValueChanged(object sender, DataPointValueUpdatedEventArgs e)
        {
            CheckNow();
        }

        private void OperandObsoleted(object sender, EventArgs e)
        {
            CheckNow();
        }

        /// <summary>
        /// Runs under this instance's lock, so recomputations from different operand events do not
        /// interleave. After Dispose the operands are null, the casts fail, and it returns without
        /// writing.
        /// </summary>
        private void CheckNow()
        {
            using (SmartMonitor.Lock(this))
            {
                DataPoint<double> dp1, dp2;
                switch (m_CalcType)
                {
                    case DatapointCalculationTypes.DifferenceBetween2datapoints:
                        // DP 1 - DP 2 
                        dp1 = m_Operand1 as DataPoint<double>;
                        dp2 = m_Operand2 as DataPoint<double>;

                        if (dp1 == null || dp2 == null)
                            return; // error

                        // These defaults mean that if either operand is Undefined, the result is
                        // still written, as NaN with state Undefined.
                        double calculatedVal = double.NaN;
                        ErrorState state = ErrorState.Undefined;

                        if (dp1.State == ErrorState.Good && dp2.State == ErrorState.Good)
                        {
                            double val1 = dp1.ObjectValue;
                            double val2 = dp2.ObjectValue;
                            calculatedVal = val1 - val2;
                            state = ErrorState.Good;
                        }
                        else if (dp1.State != ErrorState.Undefined && dp2.State != ErrorState.Undefined)
                        {
                            // downgrade truth only if one of the values is bad

                            double val1 = dp1.ObjectValue;
                            double val2 = dp2.ObjectValue;
                            calculatedVal = val1 - val2;
                            state = ErrorState.Obsolete;
                        }

                        m_Container.UpdateDatapointValue(m_ResultDP, calculatedVal, UpdateSource.Internal, true, state, DoubleTime.Now);
                        break;

                    case DatapointCalculationTypes.DatapointIsFreshPCT:
                    case DatapointCalculationTypes.DatapointIsFreshRDC:
                        // DP 1 and DP 2 are expected Fresh from RDC or PCT
                        dp1 = m_Operand1 as DataPoint<double>;
                        dp2 = m_Operand2 as DataPoint<double>;

                        if (dp1 == null)
                            return; // error

                        // Fresh needs Good state plus a source that fits the type: PCT accepts SQL
                        // or PCS, and RDC accepts Danbuss, GPRS or RMMPlus. Example: an RDC
                        // calculation with dp1 Good from SQL yields false.
                        bool isFresh = (dp1.State == ErrorState.Good);

                        if (isFresh)
                        {
                            if (m_CalcType == DatapointCalculationTypes.DatapointIsFreshPCT)
                                isFresh = (dp1.LastUpdateSource == UpdateSource.SQL || dp1.LastUpdateSource == UpdateSource.PCS);
                            else
                                isFresh = (dp1.LastUpdateSource == UpdateSource.Danbuss || dp1.LastUpdateSource == UpdateSource.GPRS || dp1.LastUpdateSource == UpdateSource.RMMPlus);
                        }

                        // The state written comes from dp1, or from dp2 when dp1 was fresh and dp2
                        // exists; when dp1 is not fresh, dp2 is never examined.
                        ErrorState dpstate = dp1.State;

                        if (isFresh && dp2 != null)
                        {
                            isFresh = (dp2.State == ErrorState.Good);

                            if (isFresh)
                            {
                                if (m_CalcType == DatapointCalculationTypes.DatapointIsFreshPCT)
                                    isFresh = (dp2.LastUpdateSource == UpdateSource.SQL || dp2.LastUpdateSource == UpdateSource.PCS);
                                else
                                    isFresh = (dp2.LastUpdateSource == UpdateSource.Danbuss || dp2.LastUpdateSource == UpdateSource.GPRS || dp2.LastUpdateSource == UpdateSource.RMMPlus);
                            }
                            dpstate = dp2.State;
                        }


                        m_Container.UpdateDatapointValue(m_ResultDP ,isFresh, UpdateSource.Internal, true, dpstate, DoubleTime.Now);
                        break;

                    // The value is true if either operand is Obsolete, and it is always written
                    // with state Good.
                    case DatapointCalculationTypes.ObsoleteDecision:
                        // obsolete true if either operand is obsolete
                        dp1 = m_Operand1 as DataPoint<double>;
                        dp2 = m_Operand2 as DataPoint<double>;

                        if (dp1 == null) return; // error

                        bool isObsolete = (dp1.State == ErrorState.Obsolete);
                        if (!isObsolete && dp2 != null)
                            isObsolete = (dp2.State == ErrorState.Obsolete);

                        m_Container.UpdateDatapointValue(m_ResultDP, isObsolete, UpdateSource.Internal, false, ErrorState.Good, DoubleTime.Now);
                        break;
                }
            }
        }

        // remove all calculators for the owner
        public static void StopCalculationForOwner(ReeferContainer cont)
        {
            using (SmartMonitor.Lock(m_AllDatapointCalculators))
            {
                // Matches are collected first and removed in a second loop, because removing from
                // a List inside its own foreach throws InvalidOperationException.
                List<DatapointCalculator> spentCalculators = new List<DatapointCalculator>();

                foreach (DatapointCalculator dpc in m_AllDatapointCalculators)
                {
                    if (dpc.m_Container == cont)
                        spentCalculators.Add(dpc);
                }
                // now remove them
                foreach (DatapointCalculator dpc in spentCalculators)
                {
                    m_AllDatapointCalculators.Remove(dpc);
                    // Dispose unsubscribes the operand handlers, so the operands' events no longer
                    // hold references to these calculators.
                    dpc.Dispose();
                }
            }
        }

        /// <summary>
        /// Unsubscribes from both operands and clears the references; it does not remove the
        /// instance from the registry, which the static methods do before disposing. A second call
        /// finds the fields null and does nothing.
        /// </summary>
        public void Dispose()
        {
            using (SmartMonitor.Lock(this))
            {
                if (m_Operand1 != null)
                {
                    m_Operand1.DataPointValueUpdated -= OperandValueChanged;
                    m_Operand1.DataPointObsoleted -= OperandObsoleted;
                    m_Operand1 = null;
                }

                if (m_Operand2 != null)
                {
                    m_Operand2.DataPointValueUpdated -= OperandValueChanged;
                    m_Operand2.DataPointObsoleted -= OperandObsoleted;
                    m_Operand2 = null;
                }

                m_Container = null;
            }
        }
        /// <summary>
        /// Counts registered calculators only, so inert instances built with a null operand1 or
        /// container are not included.
        /// </summary>
        public static int CalculatorsCount()
        {
            return m_AllDatapointCalculators.Count;
        }
    }
}
