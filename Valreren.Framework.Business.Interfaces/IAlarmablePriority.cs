using System;
using Valreren.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces 
{
    /// <summary>
    /// A simple wrapper around the alarm priority enum that provides a little more context/safety
    /// </summary>
    [Serializable]
    public class AlarmPriority : EnumWrapper<AlarmPriorityEnum>
    {
        /// <summary>
        /// Smallest defined enum value, treated as the highest priority.
        /// </summary>
        static int m_TopPriority;
        /// <summary>
        /// Largest defined enum value, treated as the lowest priority.
        /// </summary>
        static int m_BottomPriority;
        static bool TopBottomCalced = false;

        /// <summary>
        /// Sets up the entry priority - this does bounds checking to make sure the
        /// priority is within legal limits.  If it's too high or low, then it is first and
        /// last avaliable priority, respectively.
        /// </summary>
        /// <param name="startPriority"></param>
        public AlarmPriority(int startPriority) : base(AdjustAlarmPriority(startPriority)) { }
        /// <summary>
        /// Skips the adjustment, so an undefined cast value is accepted as it is.
        /// </summary>
        public AlarmPriority(AlarmPriorityEnum startPriority) : base((int)startPriority) { }
        
        private static void CalcTopAndBottom()
        {
            if (!TopBottomCalced)
            {
                // These start values are swapped on purpose, so the first defined value found sets
                // both bounds.
                m_BottomPriority = Int32.MinValue;
                m_TopPriority = Int32.MaxValue;

                Type t = typeof(AlarmPriorityEnum);
                // Only enum values in the range -1000 to 999 are found; values outside it are
                // never used as bounds.
                for (int count = -1000; count < 1000; count++)
                {
                    if (Enum.IsDefined(t, count))
                    {
                        if (count > m_BottomPriority) m_BottomPriority = count;
                        if (count < m_TopPriority) m_TopPriority = count;
                    }

                }

                // Not synchronized, so two threads may both run the scan; each reaches the same
                // result.
                TopBottomCalced = true;
            }
        }
        /// <summary>
        /// This little gem will 'massage' an out of range priority into a legal value.  If it's higher than the top physical
        /// enum, it will drop it to that value.  If it's lower than the lowest physcal enum, it'll raise it up that far.  If
        /// it's in the legal range, but not a 'real' enum value, it'll drop it to the maximum.
        /// </summary>
        /// <param name="startPriority">The potentially out of range value</param>
        /// <returns>a legal enum value</returns>
        private static int AdjustAlarmPriority(int startPriority)
        {
            // A value below the top gets the top; a defined value inside the range is kept; an
            // undefined one inside the range goes to the top.
            CalcTopAndBottom();

            // go through to see what's up
            if (startPriority < m_TopPriority)
                return m_TopPriority;
            else if (startPriority < m_BottomPriority)
            {
                // Values equal to or above the bottom fall through to m_BottomPriority, which
                // gives the bottom itself.
                if (Enum.IsDefined(typeof(AlarmPriorityEnum), startPriority))
                    return startPriority;
                else
                    return m_TopPriority;
            }
            else
                return m_BottomPriority;
        }

        /// <summary>
        /// Gets you the topmost or lowest priority, respectively.  As these are AlarmPriorities
        /// they want an int value, since the user is free to extend this enum in the system.
        /// </summary>
        public static AlarmPriority TopPriority { get { return new AlarmPriority(m_TopPriority); } }
        /// <summary>
        /// Computes the bounds first if needed, then reads the static field.
        /// </summary>
        public static AlarmPriority BottomPriority { get { CalcTopAndBottom(); return new AlarmPriority(m_BottomPriority); } }

        /// <summary>
        /// To change the value of an enum, or 'Enums', two versions are provided - one for enum types and one
        /// for the underlying int value
        /// </summary>
        /// <param name="newPriority"></param>
        public void ChangePriority(AlarmPriorityEnum newPriority) { ChangePriority((int)newPriority); }
        public void ChangePriority(int newPriority)
        {
            // Always adjusted, so an assigned value is a defined enum value or one of the bounds.
            base.Value = AdjustAlarmPriority(newPriority);
        }

        public override string ToString()
        {
            return StringValue;
        }

        /// <summary>
        /// Overriding parents methods in a useful way - we want to make sure the value never is out of 
        /// bounds, so that we don't have someone assign a junk value to us.
        /// </summary>
        public override int Value
        {
            get { return base.Value;  }
            // Routing through ChangePriority keeps base setter callers from skipping the
            // adjustment.
            set { ChangePriority(value); }
        }
        /// <summary>
        /// A shortcut for those who really only want to work with standard priorities.
        /// </summary>
        public AlarmPriorityEnum EnumValue
        {
            get { return (AlarmPriorityEnum)this.Value; }
            set { ChangePriority(value); }
        }
    }

    [Serializable]
    public class AlarmPriorityTemp : ICloneable, ICleanable, IAlarmPriorityTemp
    {
        string m_OwnerName;
        Guid m_OwnerGuid;
        /// <summary>
        /// The live owner is not serialized; after deserialization only the Guid and name remain.
        /// </summary>
        [NonSerialized]
        IAlarmable m_Owner;
        AlarmKey m_AlarmID;
        string m_AlarmText;
        AlarmPriority m_TempPriority;

        public AlarmPriorityTemp(IAlarmable owner, AlarmPriority tempPriority, AlarmKey theID, string alarmText)
        {
            // Name and Guid are copied so the entry stays identifiable once the owner reference is
            // cleared.
            m_OwnerName = owner.Name;
            m_OwnerGuid = owner.Id;
            m_Owner = owner;
            m_TempPriority = tempPriority;
            m_AlarmID = theID;
            m_AlarmText = alarmText;
        }
        public AlarmPriorityTemp(Guid ownerGuid, string ownerName, int tempPriority, int alarmGroup, int alarmNumber, string alarmText)
        {
            m_OwnerName = ownerName;
            m_OwnerGuid = ownerGuid;
            m_Owner = null;
            // This goes through AdjustAlarmPriority, so out-of-range values are clamped.
            m_TempPriority = new AlarmPriority(tempPriority);
            m_AlarmID = new AlarmKey(alarmGroup, alarmNumber);
            m_AlarmText = alarmText;
        }

        /// <summary>
        /// This will remove the owner pointer/reference object for serialization timeframes, etc
        /// </summary>
        public void ClearOwnerReference()
        {
            m_Owner = null;
        }

        public string OwnerName
        {
            get { return m_OwnerName; }
            set { m_OwnerName = value; }
        }
        public Guid OwnerGUID
        {
            get { return m_OwnerGuid; }
        }

        /// <summary>
        /// Gets or sets the owner; null once the owner reference has been cleared.
        /// </summary>
        public IAlarmable Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }

        public AlarmPriority Priority
        {
            get { return m_TempPriority; }
        }

        public object Clone()
        {
            // Rebuilds from plain values, so the clone has no owner and shares no priority or key
            // object.
            AlarmPriorityTemp newTemp = new AlarmPriorityTemp(m_OwnerGuid, m_OwnerName, m_TempPriority.Value, m_AlarmID.Group.Value, m_AlarmID.AlarmNo, m_AlarmText);
            newTemp.m_Owner = null;
            return newTemp;
        }
        /// <summary>
        /// Clean up is handled by another object
        /// </summary>
        /// <returns></returns>
        public bool CleanUp()
        {
            // Always false, so the parent DictionaryC never removes an entry on its own.
            return false;
        }
        public override bool Equals(object obj)
        {
            AlarmPriorityTemp that = obj as AlarmPriorityTemp;
            if (that == null) return false;
            
            // I should really never reach this, since we should organize into a dictionary
            // of guid --> guid, etc.
            bool theReturn = true;
            // Alarm key and text are not compared; equality means same owner and same priority
            // only.
            theReturn = theReturn && that.m_OwnerGuid == this.m_OwnerGuid;
            theReturn = theReturn && that.m_OwnerName == this.m_OwnerName;
            theReturn = theReturn && that.m_TempPriority.Value == this.m_TempPriority.Value;

            return theReturn;
        }

        public int Group
        {
            get { return m_AlarmID.Group.Value; }
        }

        public int AlarmNo
        {
            get { return m_AlarmID.AlarmNo; }
        }

        public string AlarmText
        {
            get { return m_AlarmText; }
        }

        public int TemporaryPriority
        {
            get { return m_TempPriority.Value;  }
        }
    }
}
