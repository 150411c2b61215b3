using System;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace BelnoRen
{
    /// <summary>
    /// How a grid row is drawn: plain, in its alarm colour, or flashing.
    /// </summary>
    public enum FlashStyle
    {
        None,
        Steady,
        Flash
    }

    /// <summary>
    /// The formats a grid exports its rows to.
    /// </summary>
    public enum FileExtension
    {
        Html,
        Txt,
        Xls,
        Xml
    }

    /// <summary>
    /// A grid that finds text in its rows.
    /// </summary>
    public interface ISearchable
    {
        bool FindNext(string text);
        bool FindPrevious(string text);
    }

    /// <summary>
    /// A grid that exports its rows to a file and mails it.
    /// </summary>
    public interface IExportable
    {
        void ExportData(string mailRecipient, FileExtension extension);
    }

    /// <summary>
    /// Where a grid was double-clicked.
    /// </summary>
    public class GridDoubleClickedEventArgs : EventArgs
    {
        public GridDoubleClickedEventArgs(GridHitInfo hitInfo)
        {
            HitInfo = hitInfo;
        }

        public GridHitInfo HitInfo { get; private set; }
    }

    /// <summary>
    /// A grid asks the side panel to hide or show one of its picture buttons.
    /// </summary>
    public class VariousPictureButtonChange : EventArgs
    {
        public VariousPictureButtonChange(BaseMonitorWpfLibrary.VariousPictureButtonTypes thisButtonsType, bool hideButton)
        {
            ThisButtonsType = thisButtonsType;
            HideButton = hideButton;
        }

        public BaseMonitorWpfLibrary.VariousPictureButtonTypes ThisButtonsType { get; private set; }

        public bool HideButton { get; private set; }
    }

    /// <summary>
    /// A picture (view) is shown (DoShow) or its list has changed.
    /// </summary>
    public class ShowHideEventArgs : EventArgs
    {
        public ShowHideEventArgs(bool doShow)
        {
            DoShow = doShow;
        }

        public bool DoShow { get; private set; }
    }
}
