/*
 * Represents a node with an LGPRS status, the last container seen as a string, and the time since
 * activity, each held in a private field behind a virtual property whose setter carries the
 * Propagate attribute with LGPRSnode as its interface type; a new node starts online.
 */
using System;
using System.Collections.Generic;

using Valreren.Framework.Business;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute()]
    [Valreren.Framework.Business.Interfaces.PrimaryClientInterfaceAttribute(typeof(Valreren.Framework.Business.Interfaces.ILGPRSnode))]
    public class LGPRSnode : BusinessObjectBase<MonitorNode>, ILGPRSnode
    {
        /// <summary>
        /// Hides the base static method and returns an empty list, so this class reports no
        /// involved types of its own.
        /// </summary>
        public static new List<Type> GetTypesInvolved()
        {
            List<System.Type> returnList = new List<System.Type>();

            return returnList;
        }

        private LGPRSstates m_LGPRSstatus;
        public virtual LGPRSstates LGPRSstatus
        {
            get
            {
                return this.m_LGPRSstatus;
            }

            [Propagate(InterfaceType = typeof(LGPRSnode))]  
            set
            {
                m_LGPRSstatus = value;
            }
        }

        private string m_LastContainer = "";
        public virtual string LastContainer
        {
            get
            {
                return m_LastContainer;
            }

            [Propagate(InterfaceType = typeof(LGPRSnode))]
            set
            {
                m_LastContainer = value;
            }
        }

        /// <summary>
        /// Starts at TimeSpan.MaxValue, so a node whose activity was never set reads as idle for
        /// the longest representable time.
        /// </summary>
        private TimeSpan m_TimeSinceActivity = TimeSpan.MaxValue;
        public virtual TimeSpan TimeSinceActivity
        {
            get
            {
                return m_TimeSinceActivity;
            }

            [Propagate(InterfaceType = typeof(LGPRSnode))]
            set
            {
                m_TimeSinceActivity = value;
            }
        }

        public LGPRSnode(string name)
            : base(name)
        {
            this.m_LGPRSstatus = LGPRSstates.online;
        }
    }
}
