/*
 * Carries one reefer container's data for a client, with activity time, identity, location,
 * attributes and carrier details as settable properties.
 */
using System;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages
{
    /// <summary>
    /// Transfer von Reefer-Containerdaten.
    /// </summary>
    public class ReeferDataMessage : IReeferDataMessage
    {
        public Guid ClientId { get; set; }
        public DateTime TimeOfActivity { get; set; }
        /// <summary>
        /// Implemented explicitly, so Ident can only be read or set through an IReeferMessage
        /// reference, not through a ReeferDataMessage variable.
        /// </summary>
        IIdent IReeferMessage.Ident { get; set; }
        public ILocation Location { get; set; }
        public IAttributes Attributes { get; set; }
        public ICarrierInfo CarrierInfo { get; set; }
    }
}
