using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using Valreren.Translation;

namespace BelnoRen.Views
{
    /// <summary>
    /// The user tasks picture: the task server's tasks (ID, description, action, state, timing,
    /// priority) in a grid, read again whenever the server reports a task change.
    /// </summary>
    public class UserTasksViewerUC : PictureUCbase
    {
        private readonly IUserTasksServer m_Server;
        private readonly GridControl m_Grid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView m_View = new GridView();

        public UserTasksViewerUC(string initialName, bool isPermanent, IUserTasksServer server)
        {
            MyUniqueName = initialName;
            AmIpermanent = isPermanent;
            Dock = DockStyle.Fill;
            BackColor = Color.FromArgb(236, 233, 216);
            m_Server = server;
            m_Grid.MainView = m_View;
            m_View.OptionsBehavior.Editable = false;
            Controls.Add(m_Grid);
            ShowTasks();
            m_Server.UserTaskUpdated += Server_UserTaskUpdated;
        }

        private void Server_UserTaskUpdated(object sender, UserTaskUpdateEventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new Action(ShowTasks));
            else
                ShowTasks();
        }

        private void ShowTasks()
        {
            m_Grid.DataSource = m_Server.GetUserTasks(false).Select(t => new
            {
                t.TaskID,
                t.TaskDescription,
                Action = TaskEnums.GetTaskActionTypesDisplayName(t.TaskActionType),
                t.TaskState,
                t.TaskTiming,
                t.TaskPriority
            }).ToList();
        }

        public override string GetViewCaption()
        {
            return Translator.Translate("User Tasks Viewer");
        }

        public override void Close()
        {
            m_Server.UserTaskUpdated -= Server_UserTaskUpdated;
        }
    }
}
