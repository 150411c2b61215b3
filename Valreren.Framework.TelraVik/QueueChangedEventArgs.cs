/*
 * Immutable snapshot of one node's telegram queue counters, handed to event handlers. Every value
 * is set once in the constructor and exposed only through getters.
 */
using System;

namespace Valreren.Framework.TelraVik
{
    /// <summary>
    /// Structure to contain all queue state information that needs to be broadcast.
    /// </summary>
    public class QueueChangedEventArgs : EventArgs
    {
        private readonly byte m_NodeId;
        private readonly int m_Outstanding;
        private readonly int m_WaitingToSend;
        private readonly int m_TotalTelegrams;	
        private readonly int m_NoOfCanceledTelegrams;
        private readonly int m_NoOfTelegramsResent;


        /// <summary>
        /// Counts are stored exactly as given, with no range or consistency checks, so keeping
        /// totals, outstanding and waiting figures coherent is up to the caller.
        /// </summary>
        public QueueChangedEventArgs(byte nodeId, int outstanding, int waiting, int total, int canceled, int resent)
        {
            m_NodeId = nodeId;
            m_Outstanding = outstanding;
            m_WaitingToSend = waiting;
            m_TotalTelegrams=total;		
            m_NoOfCanceledTelegrams = canceled;
            m_NoOfTelegramsResent = resent;
        }

        public Byte Node
        {
            get { return m_NodeId; }
        }

        public int Outstanding
        {
            get { return m_Outstanding; }
        }

        public int Waiting
        {
            get { return m_WaitingToSend; }
        }

        public int TotalTelegrams
        {
            get { return m_TotalTelegrams; }
        }

        public int NoOfCanceledTelegrams
        {
            get { return m_NoOfCanceledTelegrams; }
        }


        public int NoOfTelegramsResent
        {
            get { return m_NoOfTelegramsResent; }
        }
    }
}
