namespace Valreren.Domain.TechnicalServices.ActionsGeneral
{
    public enum ActionOperatorTags
    {
        Equals,
        NotEqual,
        IsFalse,
        IsTrue
    };
    public enum ActionTags
    {
        EmailNotificationOptionEnabled,
        ActionCategory,
        IsNewAlarm,
        IsWithdrawnAlarm,
        IsAlarmCategoryChanged,
        ItemDescription,        
        AlarmDescription,
        AppName,
        ContainerAlarmCount,
        ContainerID,
        FromDomain,
        GeneratedBy,
        InstallationName,
        NotificationType,
        AlarmGroup,
        IsSpecialReefer,
        AnyUnackedSystemAlarm,
        AnyUnackedNormalReeferAlarm,
        AnyUnackedSpecialReeferAlarm,
        ContainerDataPoint_,
        OperandIsDemo,

        // The names the alarm and settings brokers ask by; each stands for the tag above with the
        // same meaning, so both names give the same value and the same text.
        Alarm = IsNewAlarm,
        AlarmAckd = IsWithdrawnAlarm,
        AlarmCatChanged = IsAlarmCategoryChanged,
        AlarmPriority = ActionCategory,
        AlarmText = AlarmDescription,
        AlarmOwner = ItemDescription,
        AlarmSource = GeneratedBy,
        EventType = NotificationType,
        ContainerId = ContainerID,
        NoOfAlarms = ContainerAlarmCount,
        AnySystemAlarms = AnyUnackedSystemAlarm,
        AnyNormalReeferAlarms = AnyUnackedNormalReeferAlarm,
        AnySpecialReeferAlarms = AnyUnackedSpecialReeferAlarm,
        RcmData = ContainerDataPoint_,
        OperandHospitalName = InstallationName,
        OperandProgramName = AppName
    };

    public enum ActionTypeTags
    {
        EmailNotification,
        DigitalOutputAlarmSet,
        DigitalOutputAlarmReset,
        DigitalOutputAlarmSoftSet
    };

    public enum IOtypeTags
    {
        DigitalInput,
        DigitalOutput,

        // Other names of the same two types, used by the digital I/O driver and broker.
        DI = DigitalInput,
        DO = DigitalOutput,
        Input = DigitalInput,
        Output = DigitalOutput
    };

    public enum OperandTypeEnum
    {
        /// <summary>
        /// Undefined comes first, so a default OperandTypeEnum is Undefined. Such an operand starts
        /// as null and rejects every set.
        /// </summary>
        Undefined,
        Boolean,
        Numeric,
        DateTime,
        String
    };

}
