using System;
using System.Collections.Generic;

namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// Mouse-over state of a side panel button, named by the picture the button opens.
    /// </summary>
    public class MouseOverEventArgs : EventArgs
    {
        public MouseOverEventArgs(MouseOverStates mouseOverState, string uniquePictureName)
        {
            MouseOverState = mouseOverState;
            UniquePictureName = uniquePictureName;
        }

        public MouseOverStates MouseOverState { get; private set; }
        public string UniquePictureName { get; private set; }
    }

    /// <summary>
    /// A side panel button asks to open its picture at the given place of the split screen.
    /// </summary>
    public class SidePanelStandardButtonEventArgs : EventArgs
    {
        public SidePanelStandardButtonEventArgs(SplitScreenStates whereToOpen, string uniquePictureName, string mainText)
        {
            WhereToOpen = whereToOpen;
            UniquePictureName = uniquePictureName;
            MainText = mainText;
        }

        public SplitScreenStates WhereToOpen { get; private set; }
        public string UniquePictureName { get; private set; }
        public string MainText { get; private set; }
    }

    /// <summary>
    /// The place of the split screen chosen in a SplitSelectPopup.
    /// </summary>
    public class SplitScreenSelectionEventArgs : EventArgs
    {
        public SplitScreenSelectionEventArgs(SplitScreenSelections splitScreenSelection)
        {
            SplitScreenSelection = splitScreenSelection;
        }

        public SplitScreenSelections SplitScreenSelection { get; private set; }
    }

    /// <summary>
    /// Whether the mouse is over a side panel button and whether, and where, its picture is open.
    /// </summary>
    public class SidePanelStandardButtonState
    {
        public SidePanelStandardButtonState(bool isMouseOver, SplitScreenStates whereIsPicture, bool isPictureOpen)
        {
            IsMouseOver = isMouseOver;
            WhereIsPicture = whereIsPicture;
            IsPictureOpen = isPictureOpen;
        }

        public bool IsMouseOver { get; set; }
        public SplitScreenStates WhereIsPicture { get; set; }
        public bool IsPictureOpen { get; set; }
    }

    /// <summary>
    /// One option offered in a side panel drop-down, such as a prepared list to add.
    /// </summary>
    public class GeneralOptionData
    {
        public GeneralOptionData(string displayText, string tooltip, bool enabled)
        {
            DisplayText = displayText;
            Tooltip = tooltip;
            Enabled = enabled;
            GeneralOptionIcon = GeneralOptionIcons.None;
        }

        public string DisplayText { get; set; }
        public string Tooltip { get; set; }
        public bool Enabled { get; set; }
        public GeneralOptionIcons GeneralOptionIcon { get; set; }
    }

    /// <summary>
    /// Filled by the handler with the container ids the search control offers.
    /// </summary>
    public class ContainerListEventArgs : EventArgs
    {
        public readonly List<string> Containers = new List<string>();
    }

    /// <summary>
    /// The container id chosen in the search control.
    /// </summary>
    public class SelectedEventArgs : EventArgs
    {
        public SelectedEventArgs(string selectedContainer)
        {
            SelectedContainer = selectedContainer;
        }

        public string SelectedContainer { get; private set; }
    }

    /// <summary>
    /// The sea or harbour mode chosen in the top panel.
    /// </summary>
    public class SeaHarbourChangeEventArgs : EventArgs
    {
        public SeaHarbourChangeEventArgs(SeaHarbourOptions seaHarbourOption)
        {
            SeaHarbourOption = seaHarbourOption;
        }

        public SeaHarbourOptions SeaHarbourOption { get; private set; }
    }

    /// <summary>
    /// The direction a minimize/restore button points at when clicked; a handler sets the new one.
    /// </summary>
    public class MinimizeRestoreButtonEventArgs : EventArgs
    {
        public MinimizeRestoreButtonEventArgs(PointingDirections pointingDirection)
        {
            PointingDirection = pointingDirection;
        }

        public PointingDirections PointingDirection { get; set; }
    }
}
