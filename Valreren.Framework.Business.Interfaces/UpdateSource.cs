namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// The source of the last update of a data point
	/// </summary>
	public enum UpdateSource
	{
		/// <summary>
		/// Values are explicit, so reordering members keeps stored numbers meaningful.
		/// </summary>
		System = 0,
		Powerline = 1,
		RDCuser = 2,
		RDCrmmPlus = 3,
		CMN = 4,
		User = 5,
		LoadData = 6,
		ExternalSystem = 7,
		Fourpole = 8,
		// Named so by the business layer (Valreren.Business); a name of a meaning above is that member, and the
		// member after it keeps its number.
		Bluetooth = 9,
		ClientTransaction,
		Danbuss,
		DockLink,
		Ems,
		EvanGuiChange,
		FourPole = Fourpole,
		GPRS = 16,
		ImportBooking,
		Init,
		Interface,
		Internal,
		Local,
		Master,
		Nodebus,
		None,
		NotImportant,
		Operator,
		PCS,
		PLS,
		PlanningData = LoadData,
		PowerLine = Powerline,
		RDC = 31,
		RDCPlus,
		RDCPlusInact,
		RDCPlusLoRa,
		RDC_GOOD,
		RDCinact,
		RFC,
		RMMPlus,
		RdcRmmPlus = RDCrmmPlus,
		RdcUser = RDCuser,
		ReeferContainerBroker = 41,
		RemoteMobileNetwork = CMN,
		SQL = 43,
		Steel3OptionConfiguration,
		SystemLoad,
		// Named so by the RDC and interface parts (ContainerPlanModel, Valreren.Domain.DataInterChange.RDCcommon, Valreren.Domain.DataInterChange.RDCserver, Valreren.Domain.TechnicalServices.DataInterchange.Messages).
		LiveXmlFileFromMaster = 46,
		Manual,
		PCT,
		RDCserver,
		U,
		// Named so by the client (BelnoRen): a set point written by the monitor's remote operation, or by
		// its demo form.
		RemoteOperation,
		DemoRO,
		External = ExternalSystem,
		Export = ExternalSystem,
	}
}
