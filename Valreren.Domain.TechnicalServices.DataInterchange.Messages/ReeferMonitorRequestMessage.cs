/*
 * Property bag for a reefer monitor request, holding a client id, a time of activity and one
 * container Ident, with no logic. An unassigned Ident stays null.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages
{
    using System;
    using Valreren.Domain.Protocol.IMessages;
    using Fragments;

    public class ReeferMonitorRequestMessage : IReeferMonitorRequestMessage
    {
        private Guid _clientId;
        private DateTime _timeOfActivity;
        private Protocol.IMessages.Fragments.IIdent _ident;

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
    }
}
