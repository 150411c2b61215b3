/*
 * Carries only a client id and a time of activity. Unlike the other reefer messages here, it has
 * no container Ident.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages
{
    using System;
    using Protocol.IMessages;

    public class ReloadAllReeferDataMessage : IReloadAllReeferDataMessage
    {
        Guid _clientId;
        DateTime _timeOfActivity;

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
    }
}
