/*
 * Holds raw telegram byte arrays from a container: one current telegram in ActualValues and
 * earlier ones in HistoricValues. Both start null and are stored as given, with no copy or check.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    public class QuickStatusTelegramsFromContainer
    {
        private byte[] m_ActualValues;
        private List<byte[]> m_HistoricValues;

        public byte[] ActualValues
        {
            get { return m_ActualValues; }
            set { m_ActualValues = value; }
        }

        public List<byte[]> HistoricValues
        {
            get { return m_HistoricValues; }
            set { m_HistoricValues = value; }
        }

    }
}
