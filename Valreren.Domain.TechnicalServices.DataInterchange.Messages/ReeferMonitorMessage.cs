/*
 * Property bag for a reefer monitor message that combines a container Ident with an attributes
 * fragment and an extended attributes fragment. The Attributes and ExtAttributes classes in
 * Fragments build such fragments from an IReeferContainer, but this message builds nothing itself.
 * A caller must create and assign each part. Unassigned references stay null and unassigned
 * DateTime fields stay at DateTime.MinValue.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages
{
    using System;
    using Valreren.Domain.Protocol.IMessages;
    using Fragments;

    public class ReeferMonitorMessage : IReeferMonitorMessage
    {
        private Guid _clientId;
        private DateTime _timeOfActivity;
        private Protocol.IMessages.Fragments.IIdent _ident;
        private Protocol.IMessages.Fragments.IAttributes _attributes;
        private Protocol.IMessages.Fragments.IExtAttributes _extAttributes;
        private DateTime _firstCommunication;
        private DateTime _lastCommunication;

        public Guid ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        public DateTime TimeOfActivity
        {
            get { return _timeOfActivity; }
            set { _timeOfActivity = value; }
        }

        public Protocol.IMessages.Fragments.IIdent Ident
        {
            get { return _ident; }
            set { _ident = value; }
        }

        public Protocol.IMessages.Fragments.IAttributes Attributes
        {
            get { return _attributes; }
            set { _attributes = value; }
        }

        public Protocol.IMessages.Fragments.IExtAttributes ExtAttributes
        {
            get { return _extAttributes; }
            set { _extAttributes = value; }
        }

        /// <summary>
        /// FirstCommunication and LastCommunication are set independently, and no order between the
        /// two is enforced.
        /// </summary>
        public DateTime FirstCommunication
        {
            get { return _firstCommunication; }
            set { _firstCommunication = value; }
        }

        public DateTime LastCommunication
        {
            get { return _lastCommunication; }
            set { _lastCommunication = value; }
        }
    }
}
