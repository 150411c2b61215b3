/*
 * Defines three event-argument classes: one carries a reefer container, one a container count, and
 * one a container plus the name of a changed field. Each stores its constructor arguments in
 * private fields and exposes them only through read-only properties, so a handler cannot change
 * the values after the sender builds the args.
 */
using System;
using Valreren.Framework.Business.Interfaces;

namespace BelnoRen.Views
{
    public class ContainerEventArgs : EventArgs
    {
        private IReeferContainer m_Container;
        
        public ContainerEventArgs (IReeferContainer container)
        {
            m_Container = container;

        }
        public IReeferContainer Container
        {
            get { return m_Container; }
        }
    }


    public class TotalContainerEventArgs : EventArgs
    {
        private int m_TotalContainers;
        public TotalContainerEventArgs(int totalContainers)
        {
            m_TotalContainers = totalContainers;
        }
        public int TotalContainers
        {
            get { return m_TotalContainers; }
        }
    }

    public class EventChangeContainerItemEventArgs : EventArgs
    {
        private IReeferContainer m_Container;
        private string m_FieldName = "";
        public EventChangeContainerItemEventArgs(IReeferContainer container, string fieldName)
        {
            m_Container = container;
            m_FieldName = fieldName;
        }

        /// <summary>
        /// Leaves m_FieldName at its field initializer, so FieldName is never null when this
        /// overload is used.
        /// </summary>
        public EventChangeContainerItemEventArgs(IReeferContainer container)
        {
            m_Container = container;
        }

        public IReeferContainer Container
        {
            get { return m_Container; }
        }

        public string FieldName
        {
            get { return m_FieldName; }
        }
    }
}
