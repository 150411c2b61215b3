using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business
{
    /// <summary>
    /// The business layer's names for container and system alarm numbers, each the number of the
    /// alarm of ValrerenContainerAlarms or SystemAlarms that it stands for.
    /// </summary>
    public enum ContainerAlarmEnum
    {
        User_AlarmText = ValrerenContainerAlarms.User_generated_alarm,
        RDC_AlarmText = ValrerenContainerAlarms.User_generated_alarm_from_RDC
    }

    public static class ContComputerAlarmNumbers
    {
        public const int HvacSetpointIsDifferent = (int)ValrerenContainerAlarms.Actual_Expected_Setpoints_Differ;
    }

    public enum SystemAlarm
    {
        PostCleaningGlitch = SystemAlarms.UnusedAlarm_1,
        ContainerCountOver250 = SystemAlarms.Max_No_of_reefer_plugs_exceeded
    }

    public enum SoftwareAlarm
    {
        SystemAlarm = ValrerenContainerAlarms.User_generated_alarm,
        PrintExportJobOverdue = SystemAlarms.Print_Export_job_overdue
    }

    public enum TransferAlarm
    {
        TransferStopped = SystemAlarms.PlanningData_Auto_File_Reading_Has_Stopped
    }

    public enum AlarmSettingsTags
    {
        Type_ImportFolder = SystemAlarms.No_connection_to_Planning_Data_Import_file,
        Type_LogFolder = SystemAlarms.No_connection_to_container_log_files_folder
    }
}
