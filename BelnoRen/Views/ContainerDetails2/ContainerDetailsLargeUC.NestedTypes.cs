using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.VisualBasic;

#region Data and Presentation
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraEditors;
#endregion

#pragma warning disable 1591

namespace BelnoRen.Views.ContainerDetails2
{
    #region Class
    /// <summary>
    /// Large side panel to the container details.
    /// </summary>
    internal partial class ContainerDetailsLargeUC : UserControl
    {
        /// <summary>
        /// Types defining how this user control is initialized
        /// </summary>
        private enum InitTypes
        {
            /// <summary>
            /// firstInit is value 0, so a default InitTypes field reads as a first initialization.
            /// </summary>
            firstInit,
            reInitSameCont,
            reInitNewCont,
            /// <summary>
            /// This is the last member, so adding members before it renumbers it and any stored
            /// integer values no longer match.
            /// </summary>
            reInitDatapointOnly
        };


        /// <summary>
        /// States %- used to display the Universal Controller pictuer
        /// </summary>
        private enum ControllerPicStates
        {
            /// <summary>
            /// NoContainer is the first member, so it has value 0 and is what an unassigned
            /// ControllerPicStates field holds. The values are implicit, so inserting a member
            /// above another renumbers every member after it.
            /// </summary>
            NoContainer,            /// no container present
            ModemMissing,           /// container present, but no modem attached
            ModemAvailable,         /// container present with a modem attatched, but status not yet known.
            Known,                  /// Rest of the states - No connections etc. already known.
            /// <summary>
            /// This is kept apart from Known so that a known state whose picture file is missing
            /// can be told apart from one that displays normally.
            /// </summary>
            KnownButNoPict,         /// Cann't find the file with the pict.. this is a bad situation if something occur, that actually has a pict.
            Fourpole                /// 4 pole controller
        }

        /// <summary>
        /// Datascrutinizer Tab
        /// Structure holding the basic info about data location
        /// Basically basic view and row
        /// </summary>
        private struct DataTabCellData
        {
            public DevExpress.XtraGrid.Views.Grid.GridView g;
            public int h;
        }

        /// <summary>
        /// Datascrutinizer Tab
        /// Structure used to hold information about hightlightning boldness
        /// </summary>
        private struct CellBoldInfo
        {
        	/// <summary>
        	/// If column is not bolded, "" is store
        	/// </summary>
            public string colName;
            
            /// <summary>
            /// Each bolded / non bolded field is timestamped
            /// This is to avoid situation, where we would erase newer data with older
            /// </summary>
            public System.DateTime lastUpdated;
        	
        }
    }
    #endregion
}
#pragma warning restore 1591
