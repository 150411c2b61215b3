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
        ContainerDataPoint_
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
        DigitalOutput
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
