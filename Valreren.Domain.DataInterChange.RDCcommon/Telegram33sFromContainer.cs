/*
 * Holds Telegram33info records from a container, each pairing raw telegram bytes with a receive
 * time: the current one in ActualValues and earlier ones in HistoricValues. Every member starts
 * null, or DateTime.MinValue for RXdt, and is stored as given.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    [Serializable]
    public class Telegram33sFromContainer
    {
        private Telegram33info m_ActualValues;
        private List<Telegram33info> m_HistoricValues;

        public Telegram33info ActualValues
        {
            get { return m_ActualValues; }
            set { m_ActualValues = value; }
        }

        public List<Telegram33info> HistoricValues
        {
            get { return m_HistoricValues; }
            set { m_HistoricValues = value; }
        }
    }

    [Serializable]
    public class Telegram33info
    {
        private byte[] m_TheTelegram;
        private DateTime m_RXdt;

        public byte[] TheTelegram
        {
            get { return m_TheTelegram; }
            set { m_TheTelegram = value; }
        }

        public DateTime RXdt
        {
            get { return m_RXdt; }
            set { m_RXdt = value; }
        }
    }
}
