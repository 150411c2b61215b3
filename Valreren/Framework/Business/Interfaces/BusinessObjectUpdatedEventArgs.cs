using System;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// Event args used when a remote object is changed. 
    /// Wraps the original args
    /// </summary>
    [Serializable]
    public class BusinessObjectUpdatedEventArgs : EventArgs
    {
        private string brokerMethod_;
        private EventArgs args_;

        public BusinessObjectUpdatedEventArgs(string brokerMethod, EventArgs args)
        {
            this.brokerMethod_ = brokerMethod;
            args_ = args;
        }

        /// <summary>
        /// business object event args being wrapped
        /// </summary>
        public EventArgs Args
        {
            get { return args_; }
        }

        /// <summary>
        /// name of method of broker that raised the Updated event
        /// </summary>
        public string BrokerMethod
        {
            get { return this.brokerMethod_; }
        }
    }
}
