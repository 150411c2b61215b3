/*
 * Keeps user tasks in an in-memory UserTaskList owned by each instance and serves them through
 * IUserTasksServer. Creating a task raises UserTaskUpdated with that one task before adding it to
 * the list. Whether an auto task is possible is decided at random, not from the container.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.UserTasksClient
{
    public class TemporaryUserTaskServer : IUserTasksServer
    {
        #region IUserTasksServer Members
        public bool CreateUserTask(UserTask task)
        {
            // Handlers are notified only when subscribed, and they hear of the task even if
            // AddUserTask then returns false.
            if(UserTaskUpdated != null)
            {
                UserTaskUpdateEventArgs lLocalEventArgs = 
                    new UserTaskUpdateEventArgs();
                lLocalEventArgs.ChangedUserTasks.Add(task);
                UserTaskUpdated(this, lLocalEventArgs);
            }
            return m_UserTaskList.AddUserTask(task);
        }

        public bool IsAutoTaskPossible(IReeferContainer cont)
        {
            // Next(10) yields 0 to 9, so 5 to 9 give true, about half the calls.
            if (rnd.Next(10) > 4)
                return true;
            return false;
        }
        
        public List<UserTask> GetUserTasks(
            bool futureOnly)
        {
            List<UserTask> lLocalList = new List<UserTask>();
            foreach (UserTask task in m_UserTaskList.UserTasks)
            {
                // With futureOnly set, tasks in Passed or PassedRecurrence state are left out;
                // otherwise every task is copied.
                if (!((futureOnly) &&
                    ((task.TaskState == TaskEnums.TaskStates.Passed) ||
                    (task.TaskState == TaskEnums.TaskStates.PassedRecurrence))))
                {
                    lLocalList.Add(task);
                }
            }
            return lLocalList;
        }

        public string GetNextTaskId()
        {
            return m_UserTaskList.NextVacantTaskId;
        }

        public event EventHandler<UserTaskUpdateEventArgs>
            UserTaskUpdated;
        #endregion

        private UserTaskList m_UserTaskList = new UserTaskList();
        public TemporaryUserTaskServer()
        {
        }

        static Random rnd = new Random();

    }
}
