using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Valreren.Domain.TechnicalServices.UserTasksCommon
{
    public class TaskEnums
    {
        #region basic task task info

        /// <summary>
        /// When should the tasks be performed
        /// </summary>
        public enum TaskPriorities
        {
            Low,
            Normal,
            High
        }

        /// <summary>
        /// State in the task life cycle
        /// </summary>
        public enum TaskStates
        {
            Draft,
            Scheduled,
            InAction,
            Passed,
            PassedRecurrence
        }

        /// <summary>
        /// time scheduling mode of this task
        /// </summary>
        public enum TaskTimings
        {
            Urgent,
            Soon,
            Timed,
            Recurrence
        }

        /// <summary>
        /// The action to be made on the container
        /// by the local controller (MTC)
        /// </summary>
        public enum TaskActionTypes
        {
            ChangeTempSetpoint,
            RetrieveLogFiles,
            UploadControllerSW,
            StartPTI,
            VisitForInspection,
            VisitForDataCollection
        }
        #endregion

        #region container task
        /// <summary>
        /// The state of this task
        /// </summary>
        public enum ContainerTaskStates
        {
            Scheduled,
            NotPerformed,
            Completed,
            Failed
        }
        #endregion

        /// <summary>
        /// Display text goes through the translator, so the English literals act as lookup keys and
        /// renaming one breaks existing translations.
        /// </summary>
        public static string GetTaskActionTypesDisplayName(TaskActionTypes typ)
        {
            switch (typ)
            {
                case TaskActionTypes.ChangeTempSetpoint:
                    return Translation.Translator.Translate("Change temperature setpoint");
                case TaskActionTypes.RetrieveLogFiles:
                    return Translation.Translator.Translate("Retrieve Log files");
                case TaskActionTypes.UploadControllerSW:
                    return Translation.Translator.Translate("Upload Controller Software");
                case TaskActionTypes.StartPTI:
                    return Translation.Translator.Translate("Start PTI");
                case TaskActionTypes.VisitForDataCollection:
                    return Translation.Translator.Translate("Visit for data collection");
                case TaskActionTypes.VisitForInspection:
                    return Translation.Translator.Translate("Visit for visual inspection");
                default:
                    // Any TaskActionTypes value added later must get a case here, or showing it
                    // throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Represents one task that should be performed
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserTask
    {
        /// <summary>
        /// unique task id
        /// </summary>
        [DataMember]
        private readonly string m_TaskID;

        /// <summary>
        /// Enum fields start at their first member, so a new task is a Draft with Urgent timing,
        /// ChangeTempSetpoint action and Low priority until set.
        /// </summary>
        private TaskEnums.TaskStates m_TaskState;
        private TaskEnums.TaskTimings m_TaskTiming;
        private TaskEnums.TaskActionTypes m_TaskActionType;
        private string m_TaskParameter;
        private TaskEnums.TaskPriorities m_TaskPriority;
        private TimeSpan m_RecurrenceInterval;

        /// <summary>
        /// The constructor always creates these three groups, but the setters accept null, and
        /// IsDue then fails on AutoContainersGroup.
        /// </summary>
        private UserTaskContainerGroup m_AutoContainersGroup;
        private UserTaskContainerGroup m_RdcContainersGroup;
        private UserTaskContainerGroup m_ManualContainersGroup;

        /// <summary>
        /// additional info on how and why this task should be performed
        /// </summary>
        private string m_TaskDescription;

        /// <summary>
        /// Read-only and set only by the constructor, so the ID cannot change once a task exists.
        /// </summary>
        public string TaskID { get { return m_TaskID; } }

        [DataMember]
        public TaskEnums.TaskStates TaskState
        {
            set { m_TaskState = value; }
            get { return m_TaskState; }
        }

        /// <summary>
        /// time scheduling mode of this task
        /// </summary>
        [DataMember]
        public TaskEnums.TaskTimings TaskTiming
        {
            set { m_TaskTiming = value; }
            get { return m_TaskTiming; }
        }

        /// <summary>
        /// The action to be made on the container
        /// by the local controller (MTC)
        /// </summary>
        [DataMember]
        public TaskEnums.TaskActionTypes TaskActionType
        {
            set { m_TaskActionType = value; }
            get { return m_TaskActionType; }
        }

        /// <summary>
        /// Extra information for certain tasks, can be empty.
        /// </summary>
        [DataMember]
        public string TaskParameter
        {
            set { m_TaskParameter = value; }
            get { return m_TaskParameter; }
        }

        /// <summary>
        /// When should the tasks be performed
        /// </summary>
        [DataMember]
        public TaskEnums.TaskPriorities TaskPriority
        {
            set { m_TaskPriority = value; }
            get { return m_TaskPriority; }
        }

        /// <summary>
        /// How often the task should be repeated, 
        /// only valid for tasks with action type <see cref="TaskEnums.TaskActionTypes.RetrieveLogFiles"/>
        /// and timing mode <see cref="TaskEnums.TaskTimings.Recurrence"/>.
        /// </summary>
        [DataMember]
        public TimeSpan RecurrenceInterval
        {
            set { m_RecurrenceInterval = value; }
            get { return m_RecurrenceInterval; }
        }

        #region task assigments
        [DataMember]
        public UserTaskContainerGroup AutoContainersGroup
        {
            set { m_AutoContainersGroup = value; }
            get { return m_AutoContainersGroup; }
        }
        [DataMember]
        public UserTaskContainerGroup RdcContainersGroup
        {
            set { m_RdcContainersGroup = value; }
            get { return m_RdcContainersGroup; }
        }
        [DataMember]
        public UserTaskContainerGroup ManualContainersGroup
        {
            set { m_ManualContainersGroup = value; }
            get { return m_ManualContainersGroup; }
        }
        #endregion task assignments

        [DataMember]
        public string TaskDescription
        {
            set { m_TaskDescription = value; }
            get { return m_TaskDescription; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public UserTask(string taskID)
        {
            // A null or duplicate ID is accepted; uniqueness depends on the caller, such as
            // NextVacantTaskId.
            m_TaskID = taskID;
            m_AutoContainersGroup = new UserTaskContainerGroup();
            m_RdcContainersGroup = new UserTaskContainerGroup();
            m_ManualContainersGroup = new UserTaskContainerGroup();
        }

        /// <summary>
        /// Check if the times for this task have arrived
        /// </summary>
        /// <param name="utc"></param>
        /// <returns></returns>
        public bool IsDue(DateTime utc)
        {
            // Only Scheduled and PassedRecurrence get past this check.
            bool returnValue = TaskState != TaskEnums.TaskStates.Draft &&
                               TaskState != TaskEnums.TaskStates.Passed &&
                               TaskState != TaskEnums.TaskStates.InAction;
            if (!returnValue)
                return false; // not in the right state to send task

            // recurrence tasks
            if (TaskState == TaskEnums.TaskStates.PassedRecurrence)
            {
                // This query has a side effect: a finished recurrence is rearmed to Scheduled but
                // not reported as due, so it can be sent at the earliest on the next call.
                TaskState= TaskEnums.TaskStates.Scheduled;
                return false;
            }

            // soon and urgent tasks
            if (TaskTiming == TaskEnums.TaskTimings.Soon || TaskTiming == TaskEnums.TaskTimings.Urgent)
                return true;

            // timed and recurrence tasks
            if (utc.CompareTo(AutoContainersGroup.EarliestStartTime) >= 0)
                return true;
            // RecurrenceInterval is not applied here, so a rearmed recurrence is due again as soon
            // as utc reaches the same EarliestStartTime.
            return false;
        }
    }

    /// <summary>
    /// A group of containers, can be used for all kind of
    /// container groups for a task
    /// </summary>
    [Serializable]
    public class UserTaskContainerGroup
    {
        /// <summary>
        /// earliest time the task for these containers could be scheduled
        /// </summary>
        private DateTime m_EarliestStartTime;

        /// <summary>
        /// last time the task for these containers could be scheduled
        /// </summary>
        private DateTime m_LatestCompletionTime;

        /// <summary>
        /// the list with all containers for a certain group
        /// </summary>
        public List<string> ContainerIDs = new List<string>();

        /// <summary>
        /// indicates that an Alarm should be raised if the task has failed for containers in these groups.
        /// </summary>
        private bool m_GiveAlarmIfLate;

        /// <summary>
        /// Nothing enforces EarliestStartTime &lt;= LatestCompletionTime.
        /// </summary>
        public DateTime EarliestStartTime
        {
            set { m_EarliestStartTime = value; }
            get { return m_EarliestStartTime; }
        }

        public DateTime LatestCompletionTime
        {
            set { m_LatestCompletionTime = value; }
            get { return m_LatestCompletionTime; }
        }

        /// <summary>
        ///indicates that an Alarm should be raised if the task has failed for containers in these groups.
        /// </summary>
        public bool GiveAlarmIfLate
        {
            set { m_GiveAlarmIfLate = value; }
            get { return m_GiveAlarmIfLate; }
        }
    }

    /// <summary>
    /// a list of user tasks to be served as one serialized object from the server to the clients
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserTaskList
    {
        /// <summary>
        /// Every new list already holds the three demo tasks, so a freshly constructed list is
        /// never empty.
        /// </summary>
        [DataMember]
        private List<UserTask> m_UserTasks = new List<UserTask>();



        // DEMO ONLY
        private int m_LastUsedNewTaskId = 0;
        public UserTaskList()
        {
            // Uses NextVacantTaskId, so the demo tasks take IDs "1" to "3" and the next ID handed
            // out is "4".
            TemporaryCreateTasksForDemo();
        }

        // This entire method is just for the demo and presentation
        private void TemporaryCreateTasksForDemo()
        {
            // ret log task - passed
            UserTask retLogTaskPassed = new UserTask(NextVacantTaskId);
            // Named as a log retrieval task, but the action set here is ChangeTempSetpoint, with
            // "12.3" as its parameter.
            retLogTaskPassed.TaskActionType = TaskEnums.TaskActionTypes.ChangeTempSetpoint;
            retLogTaskPassed.TaskParameter = "12.3";
            retLogTaskPassed.TaskPriority = TaskEnums.TaskPriorities.Normal;
            retLogTaskPassed.TaskState = TaskEnums.TaskStates.Passed;
            retLogTaskPassed.TaskTiming = TaskEnums.TaskTimings.Timed;

            retLogTaskPassed.AutoContainersGroup.GiveAlarmIfLate = false;
            string[] autoArray = {"DEMO1000201", "DEMO1000204", "DEMO1000207", "DEMO1000210"};
            retLogTaskPassed.AutoContainersGroup.ContainerIDs = new List<string>(autoArray);
            // Times are relative to local DateTime.Now, while IsDue takes a value named utc, so
            // the demo offsets shift by the local UTC offset.
            retLogTaskPassed.AutoContainersGroup.EarliestStartTime = DateTime.Now.AddHours(-25.0);
            // Start 25 hours ago and end 24 hours ago, so the window is already over; the Passed
            // state also keeps IsDue false.
            retLogTaskPassed.AutoContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(-24.0);

            retLogTaskPassed.RdcContainersGroup.GiveAlarmIfLate = false;
            string[] rdcArray = { "DEMO1000202", "DEMO1000204", "DEMO1000208", "DEMO1000211" };
            retLogTaskPassed.RdcContainersGroup.ContainerIDs = new List<string>(rdcArray);
            retLogTaskPassed.RdcContainersGroup.EarliestStartTime = DateTime.Now.AddHours(-25.0);
            retLogTaskPassed.RdcContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(-22.0);

            AddUserTask(retLogTaskPassed);


            // recurring task
            UserTask recurrenceTask = new UserTask(NextVacantTaskId);
            recurrenceTask.TaskActionType = TaskEnums.TaskActionTypes.RetrieveLogFiles;
            recurrenceTask.TaskPriority = TaskEnums.TaskPriorities.Normal;
            recurrenceTask.TaskState = TaskEnums.TaskStates.Scheduled;
            recurrenceTask.TaskTiming = TaskEnums.TaskTimings.Recurrence;
            // Twelve hours, the only demo task that sets an interval, matching the
            // RetrieveLogFiles and Recurrence pairing the property comment requires.
            recurrenceTask.RecurrenceInterval = new TimeSpan(12, 0, 0);

            recurrenceTask.AutoContainersGroup.GiveAlarmIfLate = false;
            string[] autoArray2 = { "DEMO1000301", "DEMO1000304", "DEMO1000307", "DEMO1000310" };
            recurrenceTask.AutoContainersGroup.ContainerIDs = new List<string>(autoArray2);
            // Start 3 hours ago, so IsDue returns true for this Scheduled task at construction
            // time.
            recurrenceTask.AutoContainersGroup.EarliestStartTime = DateTime.Now.AddHours(-3.0);
            recurrenceTask.AutoContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(-2.0);

            recurrenceTask.RdcContainersGroup.GiveAlarmIfLate = false;
            string[] rdcArray2 = { "DEMO1000302", "DEMO1000304", "DEMO1000308", "DEMO1000311" };
            recurrenceTask.RdcContainersGroup.ContainerIDs = new List<string>(rdcArray2);
            recurrenceTask.RdcContainersGroup.EarliestStartTime = DateTime.Now.AddHours(-4.0);
            recurrenceTask.RdcContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(-1.0);
            AddUserTask(recurrenceTask);

            // change setpoint task
            UserTask chSetpointTask = new UserTask(NextVacantTaskId);
            chSetpointTask.TaskActionType = TaskEnums.TaskActionTypes.ChangeTempSetpoint;
            // The parameter is text, so the setpoint value is never checked for format or range
            // here.
            chSetpointTask.TaskParameter = "-21.0";
            chSetpointTask.TaskPriority = TaskEnums.TaskPriorities.High;
            chSetpointTask.TaskState = TaskEnums.TaskStates.Scheduled;
            chSetpointTask.TaskTiming = TaskEnums.TaskTimings.Timed;

            chSetpointTask.AutoContainersGroup.GiveAlarmIfLate = false;
            string[] autoArray3 = { "DEMO1000401", "DEMO1000404", "DEMO1000407", "DEMO1000410" };
            chSetpointTask.AutoContainersGroup.ContainerIDs = new List<string>(autoArray3);
            // Starts in 1 hour, so this Timed task is not due until then.
            chSetpointTask.AutoContainersGroup.EarliestStartTime = DateTime.Now.AddHours(1.0);
            chSetpointTask.AutoContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(2.0);

            chSetpointTask.RdcContainersGroup.GiveAlarmIfLate = false;
            string[] rdcArray3 = { "DEMO1000402", "DEMO1000404", "DEMO1000408", "DEMO1000411" };
            chSetpointTask.RdcContainersGroup.ContainerIDs = new List<string>(rdcArray3);
            chSetpointTask.RdcContainersGroup.EarliestStartTime = DateTime.Now.AddHours(1.0);
            chSetpointTask.RdcContainersGroup.LatestCompletionTime = DateTime.Now.AddHours(3.0);
            AddUserTask(chSetpointTask);
        }


        public List<UserTask> UserTasks
        {
            get
            {
                // A new list each call: adding or removing entries does not change this list's
                // contents, but the UserTask objects are shared and edits to them do.
                List<UserTask> lst = new List<UserTask>();
                foreach (UserTask task in m_UserTasks)
                {
                    lst.Add(task);
                }
                return lst;
            }
        }

        public string NextVacantTaskId
        {
            get
            {
                // Reading this property consumes an ID, so even a debugger watch or a second read
                // skips a number. Counter starts at 0, so the first ID is "1".
                m_LastUsedNewTaskId++;
                return m_LastUsedNewTaskId.ToString();
            }
        }

        /// <summary>
        /// Add an user task to the list
        /// </summary>
        /// <param name="task"></param>
        public bool AddUserTask(UserTask task)
        {
            // No check for null or a duplicate TaskID; always returns true.
            m_UserTasks.Add(task);
            return true;
        }

        /// <summary>
        /// Update an existing task
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool UpdateUserTask(UserTask task)
        {
            // Always returns false and changes nothing.
            return false;
        }
    }

}
