using System;
using System.Collections.Generic;

namespace Valreren.Framework.Business.Interfaces
{
    [Serializable]
    public abstract class EnumWrapper<T> where T : IConvertible
    {
        /// <summary>
        /// One name table per closed generic type T, shared by every instance and subclass using
        /// that T.
        /// </summary>
        static Dictionary<int, string> m_All = null;

        protected EnumWrapper(int value)
        {
            Initialize();
            EnsureName(value);

            m_Value = value;
        }

        private static void Initialize()
        {
            // Built once on first use; later calls keep any names added by EnsureName or SetName.
            if (m_All == null)
            {
                m_All = new Dictionary<int, string>();
                Type t = typeof(T);

                // A non-enum T leaves the table empty, so names come only from EnsureName and
                // SetName.
                if (t.IsEnum)
                {
                    System.Reflection.FieldInfo[] fields = t.GetFields();

                    List<string> list = new List<string>();
                    foreach (System.Reflection.FieldInfo fi in fields)
                    {
                        // Skips the special value__ field that every enum type carries.
                        if (!fi.IsSpecialName)
                        {
                            // This cast assumes an int-backed enum; another underlying type would
                            // fail the unboxing.
                            int rawValue = (int)fi.GetRawConstantValue();
                            // Underscores become spaces, so a member named High_Alarm shows as
                            // "High Alarm". A value named again further down (an alias) keeps its
                            // first name.
                            if (!m_All.ContainsKey(rawValue))
                                m_All[rawValue] = fi.Name.Replace('_', ' ');
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Any value without a name gets a placeholder entry, so StringValue can always find it.
        /// </summary>
        private static void EnsureName(int aValue)
        {
            // if they use this function, it means they can't pre-determine
            // what the named values are (presumably because they are not enumed)

            if (!m_All.ContainsKey(aValue))
                m_All[aValue] = "<Unknown_" + aValue + ">";
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the shared table.
        /// </summary>
        public static Dictionary<int, string> GetAll()
        {
            Initialize();
            Dictionary<int, string> theReturn = new Dictionary<int, string>();

            foreach (KeyValuePair<int, string> kvp in m_All)
                theReturn.Add(kvp.Key, kvp.Value);

            return theReturn;
        }

        /// <summary>
        /// This function will set the name of an enumerated option.  It really shouldn't be here,
        /// but because we have to wait until runtime to pull out the text for the string based enums
        /// it's more convenient than the alternative
        /// </summary>
        /// <param name="whichElement">The numerical value of the element to change</param>
        /// <param name="newName">The new name of the element</param>
        public static void SetName(int whichElement, string newName)
        {
            // Only renames values that already exist; an unknown value is not added.
            Initialize();
            if (m_All.ContainsKey(whichElement))
                m_All[whichElement] = newName;
        }
        /// <summary>
        /// This will return the name that's registered with an enumerated value.
        /// </summary>
        /// <param name="value">The enumerated value you wish to learn the name of</param>
        /// <returns>The name of the enumerated value.</returns>
        public static string GetName(int value)
        {
            // Read only: an unknown value is not added, and its text differs from the placeholder
            // EnsureName stores.
            Initialize();
            if (m_All.ContainsKey(value))
                return m_All[value];
            else
                return "Unknown_" + value;
        }

        public static int Count
        {
            get
            {
                Initialize();
                return m_All.Count;
            }
        }

        private int m_Value;
        public virtual int Value
        {
            get { return m_Value; }
            set {
                // The name is registered first, so StringValue never misses the key.
                Initialize();
                EnsureName(value);
                m_Value = value; 
            }
        }
        public virtual string StringValue
        {
            get
            {
                Initialize();
                EnsureName(m_Value);
                return m_All[m_Value];
            }
        }
        

    }

    [Serializable]
    public class AlarmGroup : EnumWrapper<AlarmGroupEnum>
    {
        public AlarmGroup(int group) : base(group) { }
        public AlarmGroup(AlarmGroupEnum group) : base((int)group) { }
    }
}
