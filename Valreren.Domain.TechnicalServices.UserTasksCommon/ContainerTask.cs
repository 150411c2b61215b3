using System;

namespace Valreren.Domain.TechnicalServices.UserTasksCommon
{
    /// <summary>
    /// Represents one task that must report back if the container can fulfill the task.
    /// </summary>
    public class ContainerTask
    {
        /// <summary>
        /// Plain state holder with no validation, so nothing keeps the times ordered or ties
        /// RecurrenceInterval to the recurrence timing mode.
        /// </summary>
        private string m_OwnerID;
        private TaskEnums.TaskActionTypes m_ActionType;
        /// <summary>
        /// Uses ContainerTaskStates rather than TaskStates, so a container can end as Failed with a
        /// FailureReason while the owning task moves on through its own life cycle.
        /// </summary>
        private TaskEnums.ContainerTaskStates m_TaskState;
        private TaskEnums.TaskTimings m_TaskTiming;
        /// <summary>
        /// Left unset, both times stay DateTime.MinValue, and a comparison against any real time
        /// treats the task as already open.
        /// </summary>
        private DateTime m_EarliestStartTime;
        private DateTime m_LatestCompletionTime;
        /// <summary>
        /// Zero (the default) means no repeat interval was given.
        /// </summary>
        private TimeSpan m_RecurrenceInterval;
        /// <summary>
        /// May be null as well as empty, since nothing sets it at construction.
        /// </summary>
        private string m_TaskParameter;
        private string m_FailureReason;

        /// <summary>
        /// ID of the task this container is a part of
        /// </summary>
        public string OwnerID
        {
            get { return m_OwnerID; }
            set { m_OwnerID = value; }
        }

        /// <summary>
        /// The action to be made on the container
        /// by the local controller (MTC)
        /// </summary>
        public TaskEnums.TaskActionTypes ActionType
        {
            set { m_ActionType = value; }
            get { return m_ActionType; }
        }

        /// <summary>
        /// The state of this task
        /// </summary>
        public TaskEnums.ContainerTaskStates TaskState
        {
            set { m_TaskState = value; }
            get { return m_TaskState; }
        }

        /// <summary>
        /// time scheduling mode of this task
        /// </summary>
        public TaskEnums.TaskTimings TaskTiming
        {
            set { m_TaskTiming = value; }
            get { return m_TaskTiming; }
        }

        /// <summary>
        /// Start time to when this task can be performed.
        /// </summary>
        public DateTime EarliestStartTime
        {
            set { m_EarliestStartTime = value; }
            get { return m_EarliestStartTime; }
        }

        /// <summary>
        /// The latest time this task should be performed.
        /// </summary>
        public DateTime LatestCompletionTime
        {
            set { m_LatestCompletionTime = value; }
            get { return m_LatestCompletionTime; }
        }

        /// <summary>
        /// How often the task should be repeated, 
        /// only valid for tasks with action type <see cref="TaskEnums.TaskActionTypes.RetrieveLogFiles"/>
        /// and timing mode <see cref="TaskEnums.TaskTimings.Recurrence"/>.
        /// </summary>
        public TimeSpan RecurrenceInterval
        {
            set { m_RecurrenceInterval = value; }
            get { return m_RecurrenceInterval; }
        }

        /// <summary>
        /// Extra information for certain tasks, can be empty.
        /// </summary>
        public string TaskParameter
        {
            set { m_TaskParameter = value; }
            get { return m_TaskParameter; }
        }

        /// <summary>
        /// Why the task failed
        /// </summary>
        public string FailureReason
        {
            set { m_FailureReason = value; }
            get { return m_FailureReason; }
        }
    }
}
