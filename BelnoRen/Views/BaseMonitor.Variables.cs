/*
 * Holds per-instance state for the partial BaseMonitor form: a grid view reference, a collection
 * of picture views, two flags, the saved title text, a list of number and text pairs, and an XML
 * element. Each field is initialised inline or left at its default.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

using Valreren.Utilities;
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
        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView m_GridView = null;

        /// <summary>
        /// Starts as an empty collection rather than null.
        /// </summary>
        private Collection<PictureUCbase> listOfPanels = new Collection<PictureUCbase>();
        /// <summary>
        /// Has no initializer, so it starts as false.
        /// </summary>
        private bool m_AlreadyWarnedAboutDownLoadingCompactController;
        private bool m_ClockAndTitleTwoDigit = false;
        private string m_OriginalTitle = string.Empty;

         


        /// <summary>
        /// Has no access modifier, so it is private like the other fields, and it is null until
        /// assigned.
        /// </summary>
        List<KeyValuePair<int, string>> m_GaldalorRmotTypes;
        private System.Xml.XmlElement m_ExtraUserProfileElement = null;
    }
}
