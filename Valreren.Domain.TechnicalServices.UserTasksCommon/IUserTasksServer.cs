using System;
using System.Collections.Generic;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.UserTasksCommon
{
    /// <summary>
    /// The user tasks logic in messabo module
    /// </summary>
    public interface IUserTasksServer
    {
        /// <summary>
        /// Create a new task
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        bool CreateUserTask(UserTask task);

        /// <summary>
        /// Takes the container as IReeferContainer, which is what the server judges automatic
        /// execution against.
        /// </summary>
        bool IsAutoTaskPossible(IReeferContainer cont);

        /// <summary>
        /// When futureOnly is true, the caller asks the server to leave out tasks it regards as
        /// past.
        /// </summary>
        List<UserTask> GetUserTasks(bool futureOnly);

        /// <summary>
        /// Returns task IDs as strings; whether the server's IDs can clash with UserTaskList's
        /// counter is not settled in this interface.
        /// </summary>
        string GetNextTaskId();

        /// <summary>
        /// Is fired when a task state has been changed from the logic
        /// </summary>
        event EventHandler<UserTaskUpdateEventArgs> UserTaskUpdated;
    }

}
