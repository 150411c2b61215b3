using System;

using Valreren.Business.DataPoints;
using Valreren.Business.Broker;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Alarms
{
    /// <summary>
    /// This is the class for configuring alarms, what basic properties an alarm should have.
    /// </summary>

    [Serializable]
    public class AlarmParamsTemplate : System.ICloneable, ICleanable, IAlarmParamsTemplate
    {
        /// <summary>
        /// The alarm ID
        /// </summary>
        private AlarmKey m_ID;
        /// <summary>
        /// The priority of the alarm
        /// </summary>
        private AlarmPriority m_Priority;
        /// <summary>
        /// The category for the alarm action
        /// </summary>
        private AlarmActionCategory m_ActionCategory;
        /// <summary>
        /// The alarm text
        /// </summary>
        private string m_AlarmText;
        /// <summary>
        /// Is the priority of the alarm editable?
        /// </summary>
        private bool m_PriorityEditable;
        /// <summary>
        /// The GALDALOR alarm number.
        /// </summary>
        private int m_GALDALORAlarmNo;
        /// <summary>
        /// The condition string
        /// </summary>
        private string m_Condition;
        /// <summary>
        /// The Makers display number with E or I at the beginning. This is for console display (E.812/I.812).
        /// </summary>
        private string m_MakersDisplayNo;

        /// <summary>
        /// Constructor setting alarm parameters.
        /// </summary>
        /// <param name="id">The ID of the alarm</param>
        /// <param name="priority">The initial priority of the alarm.</param>
        /// <param name="alarmText">The alarm text</param>
        /// <param name="priorityEditable">Is the priority editable after creation ?</param>
        /// <param name="actionCategory">The category for the alarm action</param>
        public AlarmParamsTemplate(AlarmKey id, AlarmPriority priority, string alarmText, bool priorityEditable,
                                   AlarmActionCategory actionCategory, int GALDALORAlarmNo, string makersDisplayNo, string condition = "Unconditional" )
        {
            // Stores the given key, priority and category objects as passed. Clone builds new
            // instances so that copies do not share them.
            m_ID = id;
            m_Priority = priority;
            m_AlarmText = alarmText;
            m_PriorityEditable = priorityEditable;
            m_ActionCategory = actionCategory;
            m_GALDALORAlarmNo = GALDALORAlarmNo;
            m_MakersDisplayNo = makersDisplayNo;
            m_Condition = condition;
        }

        /// <summary>
        /// Builds the key and priority from raw enum and number values. Otherwise this matches the
        /// other constructor.
        /// </summary>
        public AlarmParamsTemplate(AlarmGroupEnum group, int alarmNumber, AlarmPriorityEnum priority,
                                   string alarmText, bool priorityEditable,
                                   AlarmActionCategory actionCategory, int GALDALORAlarmNo, string makersDisplayNo, string condition = "Unconditional")
        {
            m_ID = new AlarmKey(group, alarmNumber);
            m_Priority = new AlarmPriority(priority);
            m_AlarmText = alarmText;
            m_PriorityEditable = priorityEditable;
            m_ActionCategory = actionCategory;
            m_GALDALORAlarmNo = GALDALORAlarmNo;
            m_MakersDisplayNo = makersDisplayNo;
            m_Condition = condition ;
        }

        /// <summary>The identifier of this alarm</summary>
        public AlarmKey ID
        {
            get { return m_ID; }
        }

        /// <summary> The alarm's priority value </summary>
        /// <remarks> Set to NotActive to disable the alarm </remarks>
        public AlarmPriorityEnum PriorityEnum
        {
            get 
            { 
                return m_Priority.EnumValue; 
            }
            // When the priority is not editable, this setter silently ignores the new value.
            set
            {
                if (m_PriorityEditable)
                    m_Priority.ChangePriority(value);

            }
        }

        public AlarmPriority Priority
        {
            get
            {
                return m_Priority;
            }
            set
            {
                // Assigning a priority makes it editable, and assigning null makes it not
                // editable. This overrides the flag given to the constructor.
                m_PriorityEditable = (value != null);
                m_Priority = value;
            }
        }

        public AlarmActionCategory ActionCategory
        {
            get { return m_ActionCategory; }
            set { m_ActionCategory = value; }
        }

        /// <summary>
        /// The Alarm text
        /// </summary>
        public string AlarmText
        {
            get { return m_AlarmText; }
        }

        public int GALDALORAlarmNo
        {
            get { return m_GALDALORAlarmNo; }
            set { m_GALDALORAlarmNo = value; }
        }
        
        /// <summary>
        /// Prefixed E (External) or I (Internal alarm) depending on how it drives the for console display.
        /// </summary>
        public string MakersDisplayNo
        {
            get { return m_MakersDisplayNo; }
            set { m_MakersDisplayNo = value; }
        }

        public string Condition
        {
            get { return m_Condition; }
            set { m_Condition = value; }
        }

        /// <summary>Can the priority of this alarm be changed later?</summary>
        /// <value>True if the priority can be changed</value>
        public bool PriorityEditable
        {
            // Also false while no priority is set, so callers never see an editable priority that
            // is null.
            get { return m_PriorityEditable && m_Priority != null; }
        }

        /// <summary>Should the alarm text be displayed ?</summary>
        public bool AlarmTextEditable
        {
            // Always false, so the alarm text stays as constructed; it has no setter.
            get { return false; }
        }

        #region ICloneable Members

        /// <summary>Return a clone of this AlarmParamsTemplate.</summary>
        /// <returns>A clone of this parameter set.</returns>
        public object Clone()
        {
            // Builds a new key from the group value and alarm number, so the clone never shares
            // the key object. m_ID must be non-null here.
            AlarmKey nid = new AlarmKey(m_ID.Group.Value, m_ID.AlarmNo);
            AlarmPriority np = null;
            // Priority and action category may be null. They are rebuilt from their values only
            // when present, so null stays null in the clone.
            if (m_Priority != null) np = new AlarmPriority(m_Priority.EnumValue);
            AlarmActionCategory action = null;
            if (m_ActionCategory != null) action = new AlarmActionCategory(m_ActionCategory.Value);
            // The editable flag is copied as it is. Passing through the constructor does not
            // re-derive it from the priority.
            AlarmParamsTemplate newParams =  new AlarmParamsTemplate(nid, np, m_AlarmText, m_PriorityEditable, action, m_GALDALORAlarmNo, m_MakersDisplayNo, m_Condition);

            return newParams;
        }

        /// <summary>
        /// Checks if two templates are equal. AlarmTextEditable and PriorityEditable are not compared.
        /// </summary>
        /// <param name="obj">The other object to be compared.</param>
        /// <returns>True, if both objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an AlarmParamsTemplate, including null, compares unequal.
            AlarmParamsTemplate apt = obj as AlarmParamsTemplate;
            if (apt == null) return false;

            bool res = true;

            res = res && m_AlarmText == apt.m_AlarmText;
            // Keys are compared by alarm number and group value, not by reference. A cloned key
            // therefore still matches.
            res = res && m_ID.AlarmNo == apt.m_ID.AlarmNo;
            res = res && m_ID.Group.Value == apt.m_ID.Group.Value;
            res = res && m_GALDALORAlarmNo == apt.m_GALDALORAlarmNo;
            res = res && m_MakersDisplayNo == apt.m_MakersDisplayNo;
            res = res && m_Condition == apt.m_Condition;

            // Two null priorities count as equal. A null priority and a non-null one never do.
            // Action categories below follow the same rule.
            if (m_Priority == null) res = res && apt.m_Priority == null;
            else res = res && apt.m_Priority != null && m_Priority.Value == apt.m_Priority.Value;

            if (m_ActionCategory == null) res = res && apt.m_ActionCategory == null;
            else res = res && apt.m_ActionCategory != null && m_ActionCategory.Value == apt.m_ActionCategory.Value;

            return res;
        }

        #endregion

        #region ICleanable Members

        public bool CleanUp()
        {
            // There is nothing to release, so this always reports false.
            return false;
        }

        #endregion

        #region IAlarmParamsTemplate Members

        public int Group
        {
            get { return m_ID.Group.Value; }
        }

        public int AlarmNo
        {
            get { return m_ID.AlarmNo; }
        }

        /// <summary>The priority of this alarm in its initial state (may be altered later)</summary>
        public int DefaultPriority
        {
            // Reads and writes through the current priority object. Setting it changes that object
            // in place, so it affects every holder of the same instance.
            get { return this.Priority.Value; }
            set { this.Priority.Value = value; }
        }

        #endregion
    }
}
