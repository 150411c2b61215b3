/*
 * Holds power-line communication statistics and writes them as attributes of a PowerLineData
 * element. It has no child elements and makes no closing call of its own, which matches the true
 * flag. Every field is nullable and starts as null, so a value counts as known only once its
 * setter has run, and a zero count stays distinct from an unset one.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace GALDALOR.Interface.Valreren.Model
{
    public class PowerLineData_Data: ModelBase
    {
        // Attributes
        protected bool? m_IsOnline = null;
        protected int? m_MessageCount = null;
        protected int? m_InvalidCount = null;
        protected int? m_NoResponseCount = null;
        protected int? m_LoginCount = null;
        protected int? m_OnlineRatio = null;
        protected int? m_CurrentMasterNodeNo = null;
        protected int? m_CurrentMasterNetNo = null;
        /// <summary>
        /// The two timestamps are nullable DateTimes. When set, they are stored exactly as given,
        /// with no conversion to UTC in this class.
        /// </summary>
        protected DateTime? m_FirstLoginUTC = null;
        protected DateTime? m_LastPollAnswerUTC = null;

        public bool? IsOnline { get { return m_IsOnline; } set { m_IsOnline = value; } }
        public int? MessageCount { get { return m_MessageCount; } set { m_MessageCount = value; } }
        public int? InvalidCount { get { return m_InvalidCount; } set { m_InvalidCount = value; } }
        public int? NoResponseCount { get { return m_NoResponseCount; } set { m_NoResponseCount = value; } }
        public int? LoginCount { get { return m_LoginCount; } set { m_LoginCount = value; } }
        public int? OnlineRatio { get { return m_OnlineRatio; } set { m_OnlineRatio = value; } }
        /// <summary>
        /// Node number and net number are kept as two separate nullable ints, so either one can be
        /// set without the other.
        /// </summary>
        public int? CurrentMasterNodeNo { get { return m_CurrentMasterNodeNo; } set { m_CurrentMasterNodeNo = value; } }
        public int? CurrentMasterNetNo { get { return m_CurrentMasterNetNo; } set { m_CurrentMasterNetNo = value; } }
        public DateTime? FirstLoginUTC { get { return m_FirstLoginUTC; } set { m_FirstLoginUTC = value; } }
        public DateTime? LastPollAnswerUTC { get { return m_LastPollAnswerUTC; } set { m_LastPollAnswerUTC = value; } }

        public override void WriteXML(XmlWriter w)
        {
            // write all own public properties as attributes
            WritePropertiesAsAttributes(w, "PowerLineData", true);
        }
    }
}
