using Galdalor.Interface.Valreren.Utilities;
using System.Collections.Generic;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    /// <summary>
    /// The poll-round counters are written as attributes, and MasterGroup children follow when
    /// there are any.
    /// </summary>
    public class MasterGroups_Data : ModelBase
    {
        // plugins can only target subclasses of MasterGroup_Data
        internal List<MasterGroup_Data> m_MasterGroups = new List<MasterGroup_Data>();

        /// <summary>
        /// Overall stats about how many rounds of polling the Valreren controller has completed.
        /// This value is resetted upon restart of the Valreren controller
        /// </summary>
        private int m_TotalPollRoundsCompleted;
        public int TotalPollRoundsCompleted
        {
            get { return this.m_TotalPollRoundsCompleted; }
            set { this.m_TotalPollRoundsCompleted = value; }
        }

        /// <summary>
        /// The round of polling that took the longest. Given in seconds
        /// </summary>
        private int m_DurationOfSlowestLastPollRound;
        public int DurationOfSlowestLastPollRound
        {
            get { return this.m_DurationOfSlowestLastPollRound; }
            set { this.m_DurationOfSlowestLastPollRound = value; }
        }

        /// <summary>
        /// The MasterGroups element is always written, so the poll statistics go out even when no
        /// groups are present.
        /// </summary>
        public override void WriteXML(XmlWriter w)
        {
            if (this.m_MasterGroups != null &&  this.m_MasterGroups.Count > 0)
            {
                base.WritePropertiesAsAttributes(w, "MasterGroups", false);

                foreach (MasterGroup_Data masterGroup in this.m_MasterGroups)
                {
                    masterGroup.WriteXML(w);
                }

                w.WriteEndElement();
            }
            else base.WritePropertiesAsAttributes(w, "MasterGroups", true);
            
        }
    }
}
