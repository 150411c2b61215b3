namespace BaseMonitorWpfLibrary
{
    /// <summary>
    /// NoChange is the value meaning no action was requested.
    /// </summary>
    public enum SeaHarbourOptions 
    : int
    {
        ChangeToHarbour,
        ChangeToSea,
        NoChange,
        Toggle,
        Harbour = ChangeToHarbour
    }

    /// <summary>
    /// NoCommand is last, so the command values stay 0 to 2.
    /// </summary>
    public enum TimeSelectCommands 
    : int
    {
        ChangeToUTC,
        ChangeToLMT,
        ShowClockSetting,
        NoCommand
    }  // TimeSelectCommands

    /// <summary>
    /// Ordered from worst to best, so OK is the highest value; the default value is NeverGotData.
    /// </summary>
    public enum StatusOfData 
    : int
    {
        // Below the rest, so OK stays highest and NeverGotData the default.
        InformationNotAvailable = -1,
        NeverGotData,
        DataIsBad,
        DataIsObsolete,
        OK,
        Bad = DataIsBad, Good = OK
    }

    public enum SplitScreenStates 
    : int
    {
        Full,
        HorizontalTop,
        HorizontalBottom,
        VerticalLeft,
        VerticalRight,
        // The monitor's names: Panel1 is the top or left pane, Panel2 the bottom or right one.
        None = Full, FullScreen = Full, Horizontal = HorizontalTop, SplitH1 = HorizontalTop, HorizontalChanged = HorizontalBottom, SplitH2 = HorizontalBottom,
        Vertical = VerticalLeft, SplitV1 = VerticalLeft, VerticalChanged = VerticalRight
    }

    /// <summary>
    /// Unlike SplitScreenStates, this has None for no selection and NoSplit as the selection that
    /// corresponds to the Full state, which shifts every matching name up by one.
    /// </summary>
    public enum SplitScreenSelections 
    : int
    {
        None,
        NoSplit,
        HorizontalTop,
        HorizontalBottom,
        VerticalLeft,
        VerticalRight
    }

    /// <summary>
    /// NoCommand is the last value, after all real commands.
    /// </summary>
    public enum RdcCommands 
    : int
    {
        ImportDataFile,
        IgnoreDataFile,
        PrepareQuick,
        PrepareSelect,
        ReprepareQuick,
        ReprepareSelect,
        ShowStatus,
        SimulateJustConnected,
        /// <summary>
        /// The command the monitor gives its RDC test entry when it adds it to the side panel,
        /// before the RDC handling sets the entry's state.
        /// </summary>
        SimulatedConnectToggling,
        NoCommand
    }

    public enum PlanningSysDropDownOptions 
    : int
    {
        ReadFile,
        ReadAllOnline,
        SendAllOnline,
        Info,
        Setup,
        // Named so by the client (BelnoRen).
        ImportLocalFile = ReadFile,
        ReadPlanFile = ReadFile,
        RequestPlanningData = ReadAllOnline,
        ResendReadPlanFile = ReadAllOnline,
        SendPlanningData = SendAllOnline,
        ActOnPlanningData = SendAllOnline,
        OpenPlanningDataView = Info,
        OpenPlanningDataViewSetup = Setup
    }  // PlanningSysDropDownOptions

    public enum PointingDirections 
    : int
    {
        Up,
        Down,
        Left,
        Right
    }

    public enum PictureIconStates 
    : int
    {
        Normal,			// Gray
        Steady,			// All on
        Flashing			// On and off
    }

    public enum MouseOverStates 
    : int
    {
        Entered,
        Left
    }

    public enum LicenseLimIcons
      : int
    {
        Stop,
        Warning,
        Information,
        Error = Stop, Info = Information
    }

    public enum GeneralOptionIcons
      : int
    {
        None,
        Plus
    }

    public enum ChangedItemStates
      : int
    {
        NotChanged,
        ChangedNoNumber,
        ChangedShowNumber,
        // The monitor's changes: an alarm summary got a new alarm, any other picture new activity.
        NewAlarm,
        NewActivity,
        None = NotChanged
    }
}
