/*
 * Carries the settings for opening a planning data view as event data: the chosen drop-down
 * option, whether the planning system is shown, and the name of the last file read.
 */
using System;
using Valreren.Foundation.TimeHandling;

namespace BaseMonitorWpfLibrary
{
    public class LaunchPlanningDataViewEventArgs : EventArgs
    {
        private PlanningSysDropDownOptions m_SelectedOption;
        private bool m_ShowPlanningsystem;
        private string m_LastReadFile;

        public PlanningSysDropDownOptions SelectedOption
        {
            get { return m_SelectedOption; }
            set { m_SelectedOption = value; }
        }
        public bool ShowPlanningsystem
        {
            get { return m_ShowPlanningsystem; }
            set { m_ShowPlanningsystem = value; }
        }
        public string LastReadFile
        {
            get { return m_LastReadFile; }
            set { m_LastReadFile = value; }
        }
    }
}
