/*
 * Property bag for a reefer change-key message. It carries ClientId and TimeOfActivity plus two
 * container identities, Ident and NewIdent. It stores whatever is assigned, with no checks or
 * logic, and unassigned references stay null.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages
{
    using System;
    using Valreren.Domain.Protocol.IMessages;
    using Fragments;

    public class ReeferChangeKeyMessage : IReeferChangeKeyMessage
    {
        private Guid _clientId;
        private DateTime _timeOfActivity;
        private Protocol.IMessages.Fragments.IIdent _ident;
        private Protocol.IMessages.Fragments.IIdent _newIdent;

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

        /// <summary>
        /// Nothing here ties NewIdent to Ident; either may be null and neither is checked against
        /// the other.
        /// </summary>
        public Protocol.IMessages.Fragments.IIdent NewIdent
        {
            get { return _newIdent; }
            set { _newIdent = value; }
        }

    }
}
