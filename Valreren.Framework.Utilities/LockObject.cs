/*
 * Labels a lock target: an object whose only state is a name, returned by ToString, so a lock can
 * be identified by that name.
 */
using System;


namespace Valreren.Framework.Utilities
{
    [Serializable]
    public class LockObject
    {
        public LockObject()
        {
            m_Name = "";
        }

        public LockObject(string name)
        {
            m_Name = name;
        }

        private string m_Name = "";
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return m_Name;
        }


    }
}
