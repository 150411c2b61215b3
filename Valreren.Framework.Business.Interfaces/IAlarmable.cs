using System;
using System.Collections.Generic;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// SUMMARY
	/// This interface defines the methods that an object
	/// should implement to support alarming.
	/// </summary>
  public interface IAlarmable
  {
    /// <summary>
    /// Name and Id are declared here and again on IBusinessObject. A single implementation serves
    /// both.
    /// </summary>
    string         Name { get; } // this could be e.g. a container, or a control point or a vessel.
    Guid           Id { get; }   // this could be a key to retrieve the owning object
    int            AckedAlarms { get; }
    int            UnackedAlarms { get; }
    List<Guid>     Alarms { get; }
    /// <summary>
    /// Acknowledged tells the owner which counter to change, AckedAlarms or UnackedAlarms.
    /// </summary>
    void           AlarmAdded(Guid whichAlarm, bool Acknowledged);
    void           AlarmRemoved(Guid whichAlarm, bool Acknowledged);
    void           AlarmAcknowledged();
    void           AlarmDeAcknowledged();
    void           ClearAlarms();
  }


	public enum ErrorState { ValueUnknown, ValueObsolete, OK,
		// Named so by the business layer (Valreren.Business).
		DATA_CURRENT = OK,
		DataPointValid = OK,
		Default = OK,
		Error = ValueUnknown,
		Good = OK,
		HasData = OK,
		Initialized = OK,
		Invalid = ValueUnknown,
		Missing = ValueUnknown,
		NO_DATA = ValueUnknown,
		NeverHadData = ValueUnknown,
		NoData = ValueUnknown,
		NoError = OK,
		None = ValueUnknown,
		Normal = OK,
		NotAvailable = ValueUnknown,
		Obsolete = ValueObsolete,
		Ok = OK,
		OkWithoutCommunication = OK,
		PossiblyModifiedDueToDataCollision = OK,
		Undefined = ValueUnknown,
		Unreliable = ValueUnknown,
		VALID = OK,
		Valid = OK,
		ValidChanged = OK,
		ValidFormatButFalseValue = ValueUnknown,
		// Named so by the RDC and interface parts (ContainerPlanModel, Valreren.Domain.DataInterChange.RDCcommon, Valreren.Domain.DataInterChange.RDCserver, Valreren.Domain.TechnicalServices.DataInterchange.Messages).
		DataOk = OK,
		NoCommunication = ValueUnknown,
		NoteState = OK,
		Unknown = ValueUnknown,
		// Named so by the client (BelnoRen).
		Suspect = 3,
		AccurateData = OK,
		ConsiderableAccurateData = OK,
		Value = OK,
		Warning = ValueObsolete,
	}

}
