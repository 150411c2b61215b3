using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using Valreren.Utilities;
using Valreren.Utilities.UI;
using Valreren.Graphics;
using Valreren.Translation;
using ValrerenTimeHandling;
using Valreren.Foundation.TimeHandling;


using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;

using Valreren.Framework.Business.Interfaces;

using Valreren.Remoting.Configuration;

using Valreren.Framework.Business.ParameterObjects;
using Valreren.Business.Interfaces;

using Valreren.Framework.Business.IBroker;
using WpfContainerPlan;
using BaseMonitorWpfLibrary;
using Valreren.Domain.DataInterChange.RDCcommon;
using BelnoRen.Views.ContainerPlanView;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.ModelViewController;
using Valreren.Domain.TechnicalServices.UserTasksClient;
using Valreren.Domain.TechnicalServices.UserTasksCommon;

namespace BelnoRen.Views
{
    public partial class BaseMonitor
     {
        #region The constants

        /// <summary>
        /// These display names also serve as the unique ids of views and side panel items, so
        /// changing one breaks the matching in PrepareContent.
        /// </summary>
        public const string c_ContainerAlarmSummary = "Container Alarm Summary";
        public const string c_SystemAlarmSummary = "System Alarm Summary";
        public const string c_EventList = "Event List";
        public const string c_SystemDevices = "System Devices";
        public const string c_ContainerPlan = "Container Plan";
        public const string c_UserTasksViewer = "User Tasks Viewer";

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView m_GridView = null;
        private System.Drawing.Point m_AtAglanceInitialLocation = System.Drawing.Point.Empty;
        public BackUpModule.BackUpClass m_BackUpClass;

        private int m_SecondCount = 0;
        private Collection<PictureUCbase> listOfPanels = new Collection<PictureUCbase>();

        /// <summary>
        /// These defaults assume a 100 ms timer and are replaced on the first tick from
        /// timer1.Interval.
        /// </summary>
        private int m_TimesAsecond = 1000/100; //10x in a second
        private int m_LastReadInterval = 0;

        private int m_TimesAsecond2 = 10 / 2; //5x in second - for sidepanel influenced items;
        private bool m_Flip = false;

        private int m_3timesAminuteCount = 0;

        private bool m_AlreadyWarnedAboutDownLoadingCompactController;
        private bool m_ClockAndTitleTwoDigit = false;
        private string m_OriginalTitle = string.Empty;

        PictureUCbase m_PicToReportLoaded = null;
        PictureUCbase m_PicToReportLoadedWaitExtraTick = null;
         


        List<KeyValuePair<int, string>> m_GaldalorRmotTypes;
        /// <summary>
        /// Maps a container list layout name to the last filter string of that list.
        /// </summary>
        private Dictionary<string, string> m_FilterStrings = null;



        public IContainerPlan m_ContainerPlan = null;

        private List<IReeferContainer> m_TargetContainers = null;


        private System.Xml.XmlElement m_ExtraUserProfileElement = null;
    }
}
