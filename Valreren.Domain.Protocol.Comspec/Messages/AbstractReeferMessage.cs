/*
 * Base for reefer messages that decodes the common header from the raw bytes: a 14-character ASCII
 * timestamp at offset 0 and a 14-byte Ident at offset 14. The XmlInclude attributes name the
 * command subclasses so XmlSerializer can handle them through the base type.
 */
using System;
using System.Linq;
using System.Text;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.Comspec.Messages.Fragments;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Xml.Serialization;
using System.Diagnostics.Contracts;

namespace Valreren.Domain.Protocol.Comspec.Messages
{
    [Serializable()]
    [XmlInclude(typeof(ReloadAllReeferDataCommand))]
    [XmlInclude(typeof(ReeferDataCommand))]
    [XmlInclude(typeof(ReeferKeyChangeCommand))]
    [XmlInclude(typeof(ReeferMonitorRequestCommand))]
    [XmlInclude(typeof(ReeferMonitorCommand))]
    [XmlInclude(typeof(ReeferDeleteCommand))]
    public abstract class AbstractReeferMessage : AbstractData, IReeferMessage, IPlanningInterfaceMessage
	{
		#region Constructors
		protected AbstractReeferMessage(byte[] rawData)
		{
			this.RawData = rawData;
			ClientId = new Guid();
			// Ident gets a copy made by ToArray, so later edits through Ident don't change
			// RawData; a RawData shorter than 28 bytes gives a shorter Ident.
			Ident = new Ident(this.RawData.Skip(14).Take(14).ToArray());
			// A header whose trimmed text isn't 14 characters yields DateTime.MinValue, while 14
			// characters that aren't a valid date throw.
			TimeOfActivity = TimeStamp.ToDateTime(Encoding.ASCII.GetString(this.RawData.Take(14).ToArray()));
		}
		#endregion
		#region IReeferMessage Members

		public Guid ClientId { get; set; }

		public DateTime TimeOfActivity {get;set;}

		public IIdent Ident { get; set; }

		#endregion
	}

    public abstract class AbstractReeferCommand : AbstractReeferMessage, IReeferMessage, IPlanningInterfaceMessage
    {
        protected AbstractReeferCommand(byte[] rawData)
            : base(rawData)
        {
        }
    }




}
