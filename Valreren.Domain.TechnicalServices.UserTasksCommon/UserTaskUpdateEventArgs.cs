using System;
using System.Collections.Generic;

namespace Valreren.Domain.TechnicalServices.UserTasksCommon
{
    /// <summary>
    /// Event arguments for server to client
    /// </summary>
    public class UserTaskUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Created empty for each instance, so handlers can iterate without a null check even when
        /// nothing changed.
        /// </summary>
        public List<UserTask> ChangedUserTasks = new List<UserTask>();
    }
}
