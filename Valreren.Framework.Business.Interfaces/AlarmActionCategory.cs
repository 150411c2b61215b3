/*
 * Holds an integer action category kept between zero and a process-wide maximum, which starts at 3
 * and can only be raised.
 */
using System;

namespace Valreren.Framework.Business.Interfaces
{
    [Serializable]
    public class AlarmActionCategory
    {
        private static int m_MaxActionCategory = 3;
        public const int MinActionCategory = 0;
        /// <summary>
        /// Static initializers run in textual order, so this takes the starting maximum of 3. It
        /// does not follow later raises of MaxActionCategory.
        /// </summary>
        public static int DefaultActionCategory = m_MaxActionCategory;
        private const int c_DefaultMaxActionCategory = 3;

        public static int MaxActionCategory
        {
            get { return m_MaxActionCategory; }
            // The maximum only grows: with the maximum at 3, setting 2 is ignored and setting 5
            // raises it to 5.
            set { if (value > m_MaxActionCategory) m_MaxActionCategory = value; }
        }

        public AlarmActionCategory(int startCategory)
        {
            // If the start value is out of range, m_Value keeps its initial 0.
            ChangeCategory(startCategory);
        }

        int m_Value = 0;
        public bool ChangeCategory(int newCategory)
        {
            if (newCategory >= MinActionCategory && newCategory <= m_MaxActionCategory)
            {
                m_Value = newCategory;
                return true;
            }

            return false;
        }
        public int Value
        {
            get { return m_Value; }
            // Out-of-range values are dropped silently. Call ChangeCategory to learn whether the
            // change took.
            set { ChangeCategory(value); }
        }
        public override string ToString()
        {
            return m_Value.ToString();
        }


    }
}
