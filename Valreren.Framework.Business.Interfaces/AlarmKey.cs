/*
 * Identifies an alarm by its group and number. Equals and GetHashCode both use the group's integer
 * value and the number, so keys built from an AlarmGroup, the enum or an int with the same values
 * count as equal.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
    [Serializable]
    public class AlarmKey : ICloneable
    {
        private AlarmGroup m_Group;
        private int m_AlarmNumber;

        public AlarmKey(AlarmGroup group, int alarmNumber)
        {
            // The key keeps this group object itself. Changing its Value later changes this key's
            // equality and hash, even while the key is stored in a dictionary.
            m_Group = group;
            m_AlarmNumber = alarmNumber;
        }
        public AlarmKey(AlarmGroupEnum group, int alarmNumber)
        {
            m_Group = new AlarmGroup(group);
            m_AlarmNumber = alarmNumber;
        }
        public AlarmKey(int group, int alarmNumber)
        {
            // Building an AlarmGroup from an int outside AlarmGroupEnum registers a placeholder
            // name for that value in the shared name table.
            m_Group = new AlarmGroup(group);
            m_AlarmNumber = alarmNumber;
        }

        public AlarmGroup Group
        {
            get { return m_Group; }
        }
        public int AlarmNo
        {
            get { return m_AlarmNumber; }
        }

        public object Clone()
        {
            // The copy gets a new AlarmGroup built from the value, so it shares no group object
            // with the original.
            return new AlarmKey(m_Group.Value, m_AlarmNumber);
        }
        /// <summary>
        /// Compares by group value and alarm number. GetHashCode uses the same fields, so equal keys
        /// match as dictionary or hash-set keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool theReturn = false;
            AlarmKey that = obj as AlarmKey;

            if(that != null)
            {
                theReturn = m_Group.Value == that.m_Group.Value && m_AlarmNumber == that.m_AlarmNumber;
            }

            return theReturn;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: group 2 and number 5 give (2 * 397) ^ 5 = 794 ^ 5 = 799. The unchecked
                // block lets large group values wrap instead of throwing.
                return (m_Group.Value.GetHashCode() * 397) ^ m_AlarmNumber;
            }
        }
    }
}
