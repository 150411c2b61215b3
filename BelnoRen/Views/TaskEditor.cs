using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valreren.ModelViewController;
using Valreren.Domain.TechnicalServices.UserTasksCommon;
using Valreren.Translation;
using Valreren.Framework.Business.Interfaces;
using ValrerenTimeHandling;

namespace BelnoRen.Views
{
    /// <summary>
    /// Represents the task editor used for creating and editing the details of user tasks
    /// </summary>
    public partial class TaskEditor : MVCViewBase
    {
        #region Private attributes

        private readonly string m_TaskId;
        private readonly List<IReeferContainer> m_RawContainerList;
        private readonly IUserTasksServer m_UserTasksServer;
        private UserTask m_UserTask;

        /// <summary>
        /// Keyed by enum value, so each enum member can be added only once. The values are the
        /// display strings that the combo boxes show.
        /// </summary>
        private SortedList<TaskEnums.TaskActionTypes, string> m_TaskActionTypes =
            new SortedList<TaskEnums.TaskActionTypes, string>();

        private SortedList<TaskEnums.TaskTimings, string> m_TaskTimings =
            new SortedList<TaskEnums.TaskTimings, string>();

        private SortedList<TaskEnums.TaskPriorities, string> m_TaskPriorities =
            new SortedList<TaskEnums.TaskPriorities, string>();

        /// <summary>
        /// This flag is true while the code itself fills or resets controls. Handlers check it so
        /// that those programmatic changes are neither flagged as edits nor treated as user
        /// choices.
        /// </summary>
        private bool m_BeingInited = true;             // Used to avoid changes being flagged
        private bool m_Changed = false;                // To check if some data have changed

        #endregion

        /// <summary>
        /// Constructor for task creation editing of a new user task
        /// </summary>
        public TaskEditor(string taskID,
                          List<IReeferContainer> rawContainerList,
                          IUserTasksServer userTasksServer)
        {
            m_TaskId = taskID;
            m_RawContainerList = rawContainerList;
            m_UserTasksServer = userTasksServer;

            InitializeComponent();
        }

        #region Private methods

        /// <summary>
        /// Runs once when the form is shown. With a null or empty container list the form closes at
        /// once and no task object is created.
        /// </summary>
        private void TaskEditor_Load(object sender, EventArgs e)
        {
            // Continue processing only if there are raw containers

            if (m_RawContainerList == null || m_RawContainerList.Count == 0) Close();
            else
            {
                // Create and init the corresponding intenal user task object
                m_UserTask = new UserTask(m_TaskId);

                // Set the initial layout of the form
                lblTaskID.Text = m_TaskId;

                // At creation a new user task always gets this state
                lblTaskStatus.Text = Translator.Translate("New");

                // Set the possible user task type values
                cmbTaskType.Properties.Items.Add(Translator.Translate("Select a task type"));
                string displayName;
                foreach (TaskEnums.TaskActionTypes taskActionType in 
                                                    Enum.GetValues(typeof (TaskEnums.TaskActionTypes)))
                {
                    displayName = TaskEnums.GetTaskActionTypesDisplayName(taskActionType);
                    m_TaskActionTypes.Add(taskActionType, displayName);
                    cmbTaskType.Properties.Items.Add(displayName);
                }
                // Index 0 is the "Select a task type" placeholder, which is added before the enum
                // names.
                cmbTaskType.SelectedIndex = 0;

                // Add the task timing values
                foreach (TaskEnums.TaskTimings taskTiming in Enum.GetValues(typeof (TaskEnums.TaskTimings)))
                {
                    switch (taskTiming)
                    {
                        case TaskEnums.TaskTimings.Urgent:
                            displayName = Translator.Translate("Urgent");
                            m_TaskTimings.Add(taskTiming, displayName);
                            cmbTaskTiming.Properties.Items.Add(displayName);
                            break;

                        case TaskEnums.TaskTimings.Soon:
                            displayName = Translator.Translate("Soon as reasonable");
                            m_TaskTimings.Add(taskTiming, displayName);
                            cmbTaskTiming.Properties.Items.Add(displayName);
                            break;

                        case TaskEnums.TaskTimings.Timed:
                            displayName = Translator.Translate("At selected time");
                            m_TaskTimings.Add(taskTiming, displayName);
                            cmbTaskTiming.Properties.Items.Add(displayName);
                            break;

                        case TaskEnums.TaskTimings.Recurrence:
                            displayName = Translator.Translate("At selected time recurrently");
                            m_TaskTimings.Add(taskTiming, displayName);
                            cmbTaskTiming.Properties.Items.Add(displayName);
                            break;

                        default:
                            // A new enum member without a case here stops the form from loading
                            // with this exception.
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // The index follows the order Enum.GetValues returns, which is ascending
                // underlying value. Reordering or inserting enum members changes which timing is
                // the default.
                cmbTaskTiming.SelectedIndex = 2;

                // Add the task priority values
                foreach (TaskEnums.TaskPriorities taskPriority in Enum.GetValues(typeof (TaskEnums.TaskPriorities)))
                {
                    switch (taskPriority)
                    {
                        case TaskEnums.TaskPriorities.Low:
                            displayName = Translator.Translate("Low priority");
                            m_TaskPriorities.Add(taskPriority, displayName);
                            cmbTaskPriority.Properties.Items.Add(displayName);
                            break;

                        case TaskEnums.TaskPriorities.Normal:
                            displayName = Translator.Translate("Normal priority");
                            m_TaskPriorities.Add(taskPriority, displayName);
                            cmbTaskPriority.Properties.Items.Add(displayName);
                            break;

                        case TaskEnums.TaskPriorities.High:
                            displayName = Translator.Translate("High priority");
                            m_TaskPriorities.Add(taskPriority, displayName);
                            cmbTaskPriority.Properties.Items.Add(displayName);
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // The default priority also depends on enum order, as with the timing index.
                cmbTaskPriority.SelectedIndex = 1;

                // Focus on the first control
                cmbTaskType.Focus();

                // Default start is that there are no task parameter and no recurrence,
                // but the optional start time is shown
                PrepareForm(false, false, false, true);
                // Cleared only after all defaults are set, so that setting the initial selections
                // does not count as a user change.
                m_BeingInited = false;
            }
        }

        /// <summary>
        /// notNew controls everything except the start time editors. Those depend only on
        /// startTimesUsed, even before a task type is chosen.
        /// </summary>
        void PrepareForm(bool notNew,
                         bool useParam,
                         bool recurrent,
                         bool startTimesUsed)
        {
            // Handle the controls for task parameter depending on user task type
            lblTaskParameterIntro.Visible = notNew  &&  useParam;
            txtTaskParameter.Visible = notNew  &&  useParam;
            lblTaskParameterUnit.Visible = notNew  &&  useParam;

            // Handle the controls for task timing depending on user task type
            lblTaskTimingIntro.Visible = notNew;
            cmbTaskTiming.Visible = notNew;

            // Handle the controls for task priority depending on user task type
            lblTaskPriorityIntro.Visible = notNew;
            cmbTaskPriority.Visible = notNew;

            // Handle the controls for recurrence intervall depending on user task type
            lblRecurrenceIntervalIntro.Visible = notNew && recurrent;
            txtRecurrenceInterval.Visible = notNew && recurrent;
            lblRecurrenceIntervalUnit.Visible = notNew && recurrent;

            // Handle the controls for selecting containers
            grpAuto.Visible = notNew;
            grpRDC.Visible = notNew;
            grpManual.Visible = notNew;

            butAutoToRDC.Visible = notNew;
            butManualToRDC.Visible = notNew;
            butRDCtoAuto.Visible = notNew;
            butRDCtoManual.Visible = notNew;

            // Handle the controls for task description depending on user task type
            lblTaskDescriptionIntro.Visible = notNew;
            memTaskDescription.Visible = notNew;

            // Controls for optional start time of all types of container groups
            dateAutoStart.Visible = startTimesUsed;
            // The start time editors are shown independently of notNew. The finish time editors
            // are never hidden here.
            timeAutoStart.Visible = startTimesUsed;

            dateRdcStart.Visible = startTimesUsed;
            timeRdcStart.Visible = startTimesUsed;

            dateManualStart.Visible = startTimesUsed;
            timeManualStart.Visible = startTimesUsed;
        }

        #endregion

        #region Public implementation of base abstract methods

        /// <summary>
        /// These are empty because the base class requires them and this view reacts to neither
        /// event.
        /// </summary>
        public override void Initialized(Object sender, EventArgs e) { }

        public override void DataIsDirty(object sender, BusinessObjectEventArgs e) { }

        #endregion

        #region Button events

        private void butCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // The form fields are copied into m_UserTask only when an edit has been flagged.
            if (m_Changed)
            {
                // The chosen user task type action is always enabled
                
                bool foundOne;
                TaskEnums.TaskActionTypes selectedUserTaskAction = GetSelectedTaskActionType(out foundOne);
                m_UserTask.TaskActionType = selectedUserTaskAction;
                m_UserTask.TaskParameter = txtTaskParameter.Text;

                // The chosen user task timing is always enabled

                TaskEnums.TaskTimings selectedTaskTiming = GetSelectedTaskTiming(out foundOne);
                m_UserTask.TaskTiming = selectedTaskTiming;

                // The chosen user task priority is always enabled

                TaskEnums.TaskPriorities selelctedTaskPriority = GetSelectedTaskPriority(out foundOne);
                m_UserTask.TaskPriority = selelctedTaskPriority;

                // The user task description is always enabled

                m_UserTask.TaskDescription = memTaskDescription.Text;

                // Whether enabled or not, we start out with initial state

                m_UserTask.TaskState = TaskEnums.TaskStates.Draft;

                // Is it a recurrent user task, hence has a positive recurrence interval been given

                if (selectedTaskTiming == TaskEnums.TaskTimings.Recurrence)
                {
                    int recurrentIntervalHours;
                    // The interval is whole hours. For example, "12" becomes a TimeSpan of
                    // 12:00:00. Empty, non-numeric, zero or negative text shows the warning.
                    if (Int32.TryParse(txtRecurrenceInterval.Text, out recurrentIntervalHours)
                        && recurrentIntervalHours > 0)
                    {
                        m_UserTask.RecurrenceInterval = new TimeSpan(recurrentIntervalHours, 0, 0);
                    }
                    else
                    {
                        MessageBox.Show(Translator.Translate("You must select a positive integer\nfor the recurrence interval"), 
                                        Translator.Translate("Warning"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Returning here keeps the dialog open, and nothing is sent to the server.
                        return;
                    }
                }

                // Check if the user has selected any auto containers

                if (lstAuto.Items.Count > 0)
                {
                    // Add all the container IDs of the containers that will involve
                    // automatic user task action
                    foreach (object container in lstAuto.Items)
                    {
                        m_UserTask.AutoContainersGroup.ContainerIDs
                            .Add(container.ToString());
                    }

                    // Include create start and end times date reference if UI for it

                    if (dateAutoStart.Visible)
                    {
                        // The date comes from the date editor and the time of day from the time
                        // editor. Milliseconds are dropped, so a time of 13:45:30.250 is stored as
                        // 13:45:30.
                        m_UserTask.AutoContainersGroup.EarliestStartTime = 
                            new DateTime(dateAutoStart.DateTime.Year, 
                                         dateAutoStart.DateTime.Month, 
                                         dateAutoStart.DateTime.Day,
                                         timeAutoStart.Time.Hour,
                                         timeAutoStart.Time.Minute,
                                         timeAutoStart.Time.Second);
                    }
                    else m_UserTask.AutoContainersGroup.EarliestStartTime = ValrerenTime.Now;
                    // When the start controls are hidden, the earliest start falls back to the
                    // current time above. The latest completion is always taken from the editors.
                    m_UserTask.AutoContainersGroup.LatestCompletionTime =
                        new DateTime(dateAutoEnd.DateTime.Year,
                                     dateAutoEnd.DateTime.Month,
                                     dateAutoEnd.DateTime.Day,
                                     timeAutoEnd.Time.Hour,
                                     timeAutoEnd.Time.Minute,
                                     timeAutoEnd.Time.Second);

                    // Add if alarm should be given if the user task exceeds is latest completion time
                    m_UserTask.AutoContainersGroup.GiveAlarmIfLate = chkGiveAlarmAutoLate.Checked;
                }

                // Check if the user has selected any containers to be handled via RDC

                if (lstRDC.Items.Count > 0)
                {
                    // Add all the container IDs of the containers that will involve
                    // RDC user task action
                    foreach (object container in lstRDC.Items)
                    {
                        m_UserTask.RdcContainersGroup.ContainerIDs
                            .Add(container.ToString());
                    }

                    // Include create start and end times date reference if UI for it

                    if (dateRdcStart.Visible)
                    {
                        // The same combination of date and time as for the auto group.
                        m_UserTask.RdcContainersGroup.EarliestStartTime =
                            new DateTime(dateRdcStart.DateTime.Year,
                                         dateRdcStart.DateTime.Month,
                                         dateRdcStart.DateTime.Day,
                                         timeRdcStart.Time.Hour,
                                         timeRdcStart.Time.Minute,
                                         timeRdcStart.Time.Second);
                    }
                    else m_UserTask.RdcContainersGroup.EarliestStartTime = ValrerenTime.Now;
                    m_UserTask.RdcContainersGroup.LatestCompletionTime =
                        new DateTime(dateRdcEnd.DateTime.Year,
                                     dateRdcEnd.DateTime.Month,
                                     dateRdcEnd.DateTime.Day,
                                     timeRdcEnd.Time.Hour,
                                     timeRdcEnd.Time.Minute,
                                     timeRdcEnd.Time.Second);

                    // Add if alarm should be given if the user task exceeds is latest completion time
                    m_UserTask.RdcContainersGroup.GiveAlarmIfLate = chkGiveAlarmRdcLate.Checked;
                }

                // Check if the user has selected any containers to be handled manually

                if (lstManual.Items.Count > 0)
                {
                    // Add all the container IDs of the containers that will involve
                    // manual user task action
                    foreach (object container in lstManual.Items)
                    {
                        m_UserTask.ManualContainersGroup.ContainerIDs
                            .Add(container.ToString());
                    }

                    // Include create start and end times date reference if UI for it

                    if (dateRdcStart.Visible)
                    {
                        // The same combination of date and time as for the other groups.
                        m_UserTask.ManualContainersGroup.EarliestStartTime =
                            new DateTime(dateManualStart.DateTime.Year,
                                         dateManualStart.DateTime.Month,
                                         dateManualStart.DateTime.Day,
                                         timeManualStart.Time.Hour,
                                         timeManualStart.Time.Minute,
                                         timeManualStart.Time.Second);
                    }
                    else m_UserTask.ManualContainersGroup.EarliestStartTime = ValrerenTime.Now;
                    m_UserTask.ManualContainersGroup.LatestCompletionTime =
                        new DateTime(dateManualEnd.DateTime.Year,
                                     dateManualEnd.DateTime.Month,
                                     dateManualEnd.DateTime.Day,
                                     timeManualEnd.Time.Hour,
                                     timeManualEnd.Time.Minute,
                                     timeManualEnd.Time.Second);

                    // Add if alarm should be given if the user task exceeds is latest completion time
                    m_UserTask.ManualContainersGroup.GiveAlarmIfLate = chkGiveAlarmManualLate.Checked;
                }
            }

            // If the server refuses the task, the dialog stays open and m_Changed keeps its value.
            if (!m_UserTasksServer.CreateUserTask(m_UserTask))
            {
                // Something has gone wrong
                MessageBox.Show("Problem message MISSING");
            }
            else
            {
                // Cleared before Close so that FormClosing does not ask whether to discard changes
                // that have just been saved.
                m_Changed = false;
                Close();
            }
        }

        private void butAutoToRDC_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Move container to RDC list");
        }

        private void butRDCtoAuto_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Move container to Auto list (if supported)");
        }

        private void butRDCtoManual_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Move container to Manual list");
        }

        private void butManualToRDC_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Move container to RDC list");
        }

        #endregion

        /// <summary>
        /// Called when the user task type value in the combobox is changed
        /// </summary>
        private void cmbTaskType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex and removing items both raise this event, so the handler must
            // ignore it during initialisation.
            if (m_BeingInited) return;

            // Get the user task type for the associated string value, return if not defined type

            bool foundOne;
            TaskEnums.TaskActionTypes selectedTaskActionType = GetSelectedTaskActionType(out foundOne);
            // The leading "Select a task type" entry has no key in m_TaskActionTypes, so choosing
            // it reports not found and nothing changes.
            if (!foundOne) return;

            // Raised again here so that removing the first item, which shifts the indices and can
            // raise SelectedIndexChanged, does not run this handler a second time.
            m_BeingInited = true;

            // First time we select something we can remove the initial "Select ..."
            if (!m_TaskActionTypes.ContainsValue(cmbTaskType.Properties.Items[0].ToString()))
                cmbTaskType.Properties.Items.RemoveAt(0);

            // For certain values the task parameter is always appended
            bool useParam = false;
            // Only ChangeTempSetpoint uses the parameter field. Every other action leaves useParam
            // false, and PrepareForm then hides the parameter controls.
            if (selectedTaskActionType == TaskEnums.TaskActionTypes.ChangeTempSetpoint)
            {
                useParam = true;
                lblTaskParameterIntro.Text = Translator.Translate("New setpoint:");
                // The numeric mask with "n1" allows one decimal place, so the setpoint is entered
                // in tenths of a degree, for example 4.5.
                txtTaskParameter.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                txtTaskParameter.Properties.Mask.EditMask = "n1";
                lblTaskParameterUnit.Text = UnitConverter.GetUnitString(Unit.Celcius);
            }

            // Fill the lists with the containers initially handled by automatic task
            // execution and the remaining ones "Via RDC"
            lstAuto.Items.Clear();
            lstRDC.Items.Clear();
            foreach (IReeferContainer container in m_RawContainerList)
                {
                    // Each container goes to exactly one list: to auto when the server says an
                    // automatic task is possible, otherwise to RDC. The manual list is not filled
                    // here.
                    if (m_UserTasksServer.IsAutoTaskPossible(container)) lstAuto.Items.Add(container.ContainerID);
                    else lstRDC.Items.Add(container.ContainerID);
                }

            // Once a task type is chosen, the task gets the draft status
            lblTaskStatus.Text = Translator.Translate("Draft");

            // Set initial start and end dates
            dateAutoStart.DateTime = ValrerenTime.Now;
            timeAutoStart.Time = ValrerenTime.Now;
            // The default finish time is one hour after now, set on both the date and the time
            // editor. For example, 23:30 becomes 00:30, and the date editor then shows the next
            // day.
            dateAutoEnd.DateTime = ValrerenTime.Now.AddHours(1.0);
            timeAutoEnd.Time = ValrerenTime.Now.AddHours(1.0);

            dateRdcStart.DateTime = ValrerenTime.Now;
            timeRdcStart.Time = ValrerenTime.Now;
            dateRdcEnd.DateTime = ValrerenTime.Now.AddHours(1.0);
            timeRdcEnd.Time = ValrerenTime.Now.AddHours(1.0);

            dateManualStart.DateTime = ValrerenTime.Now;
            timeManualStart.Time = ValrerenTime.Now;
            dateManualEnd.DateTime = ValrerenTime.Now.AddHours(1.0);
            timeManualEnd.Time = ValrerenTime.Now.AddHours(1.0);

            // The flag is cleared before PrepareForm. That is fine because PrepareForm only
            // changes Visible and raises no edit events that set m_Changed.
            m_BeingInited = false;
            m_Changed = true;
            // The form now counts as started, so all groups and the timing and priority controls
            // become visible. Recurrence stays hidden until a recurrent timing is chosen.
            PrepareForm(true, useParam, false, true);
        }

        /// <summary>
        /// Return the user task type for the selected value in the user task type combobox
        /// </summary>
        TaskEnums.TaskActionTypes GetSelectedTaskActionType(out bool foundOne)
        {
            // This fallback is returned when nothing matches, so callers must check foundOne
            // rather than trust the value.
            TaskEnums.TaskActionTypes returnType = TaskEnums.TaskActionTypes.ChangeTempSetpoint;
            foundOne = false;
            foreach (KeyValuePair<TaskEnums.TaskActionTypes, string> keyValuePair in m_TaskActionTypes)
            {
                // The lookup goes backwards from the display text. Two enum members with the same
                // translated name would always resolve to the first one in key order.
                if (keyValuePair.Value.Equals(cmbTaskType.SelectedItem.ToString()))
                {
                    returnType = keyValuePair.Key;
                    foundOne = true;
                    break;
                }
            }
            return returnType;
        }

        /// <summary>
        /// Return the user task priority for the selected value in the user task priority combobox
        /// </summary>
        TaskEnums.TaskPriorities GetSelectedTaskPriority(out bool foundOne)
        {
            TaskEnums.TaskPriorities returnType = TaskEnums.TaskPriorities.Normal;
            foundOne = false;
            foreach (KeyValuePair<TaskEnums.TaskPriorities, string> keyValuePair in m_TaskPriorities)
            {
                if (keyValuePair.Value.Equals(cmbTaskPriority.SelectedItem.ToString()))
                {
                    returnType = keyValuePair.Key;
                    foundOne = true;
                    break;
                }
            }
            return returnType;
        }

        /// <summary>
        /// Return the user task timing for the selected value in the user task timing combobox
        /// </summary>
        TaskEnums.TaskTimings GetSelectedTaskTiming(out bool foundOne)
        {
            TaskEnums.TaskTimings returnType = TaskEnums.TaskTimings.Timed;
            foundOne = false;
            foreach (KeyValuePair<TaskEnums.TaskTimings, string> keyValuePair in m_TaskTimings)
            {
                if (keyValuePair.Value.Equals(cmbTaskTiming.SelectedItem.ToString()))
                {
                    returnType = keyValuePair.Key;
                    foundOne = true;
                    break;
                }
            }
            return returnType;
        }
        
        /// <summary>
        /// Get the corresponding IReeferContainer object for the input container ID;
        /// return null, if not found
        /// </summary>
        private IReeferContainer GetContainerObject(string id)
        {
            // Returns null when no container has this ID. The comparison is exact and case
            // sensitive.
            return m_RawContainerList.Find(delegate(IReeferContainer container) { return container.ContainerID == id; });
        }

        /// <summary>
        /// Handling that it is no longer possible to change the task type once
        /// chosen
        /// </summary>
        private void cmbTaskType_Leave(object sender, EventArgs e)
        {
            // Once the user tabs or clicks away after choosing a task type, the task type is
            // locked and cannot be changed.
            if (m_BeingInited) return;
            bool foundOne;
            GetSelectedTaskActionType(out foundOne);
            if (!foundOne) return;
            cmbTaskType.Enabled = false;
        }

        /// <summary>
        /// Called when the user task timing value in the combobox is changed
        /// </summary>
        private void cmbTaskTiming_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;

            // Get the user task timing for the associated string value, return if not defined type

            bool foundOne = false;
            TaskEnums.TaskTimings selectedTaskTiming = GetSelectedTaskTiming(out foundOne);
            if (!foundOne) return;

            m_Changed = true;

            // The current parameter visibility is passed through unchanged. Start time controls
            // appear only for the two "at selected time" timings; recurrence appears only for the
            // recurrent one.
            PrepareForm(true,
                        lblTaskParameterIntro.Visible,
                        selectedTaskTiming == TaskEnums.TaskTimings.Recurrence,
                        (selectedTaskTiming == TaskEnums.TaskTimings.Timed  ||
                        selectedTaskTiming == TaskEnums.TaskTimings.Recurrence));
        }

        /// <summary>
        /// Called when the user task priority value in the combobox is changed
        /// </summary>
        private void cmbTaskPriority_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_BeingInited) return;

            m_Changed = true;
        }

        private void TaskEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_Changed)
            {
                // Answering No cancels the close. This covers the Cancel button, the Escape key
                // through CancelButton, and the window's close box.
                if (MessageBox.Show(Translator.Translate("Are you sure you want\nto discard your changes?"),
                        Translator.Translate("Warning"), 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question) == DialogResult.No)
                        e.Cancel = true;
            }
        }

        /// <summary>
        /// All input controls that should be flagged as changing the data
        /// </summary>
        private void dateTime_EditValueChanged(object sender, EventArgs e)
        {
            // This handler is shared by every input editor, check box and text field that should
            // mark the task as changed.
            if (m_BeingInited) return;
            m_Changed = true;
        }
    }
}
