/*
 * Holds one named group of toolbar and startup options: window layout restore, icon size, window
 * maximising, toolbar docking side, and which panels open at start or stay open. Each property
 * setter raises the inherited SettingsChanged flag only when the stored value actually changes.
 * Copying goes through CopyTo, which lets the base class copy its own state first and then copies
 * every option in this class through its setter. Clone builds on that same path.
 */
using System;

namespace BelnoRen.Settings
{
  public class ToolBarSettings : Settings
  {
    private bool m_UseLargeIcons;
    private bool m_MaximizeWindows;
    private bool m_ToolBarDockedRight;
    private bool m_OpenContDetailsAtStart;
    private bool m_KeepContDetailsOpen;
    private bool m_OpenContPlanAtStart;
    private bool m_OpenAlarmSummAtStart;

    /// <summary>
    /// The initializer is overwritten by Init, which every constructor calls, so a new instance
    /// starts with this as false.
    /// </summary>
    private bool m_RestoreLayoutFromXml = true;

    public ToolBarSettings()
    {
      Init();
    }

    public ToolBarSettings(String name)
      : base(name)
    {
      Init();
    }

    /// <summary>
    /// Defaults for a new instance: container details and container plan open at start and details
    /// stay open, while every other option is false.
    /// </summary>
    private void Init()
    {
      m_RestoreLayoutFromXml = false;
      m_UseLargeIcons = false;
      m_MaximizeWindows = false;
      m_ToolBarDockedRight = false;
      m_OpenContDetailsAtStart = true;
      m_KeepContDetailsOpen = true;
      m_OpenContPlanAtStart = true;
      m_OpenAlarmSummAtStart = false;
    }

    public bool RestoreLayoutFromXml
    {
      get { return m_RestoreLayoutFromXml; }
      // Assigning the current value is a no-op, so redundant writes do not mark the settings as
      // modified.
      set
      {
        if (m_RestoreLayoutFromXml != value)
        {
          SettingsChanged = true;
          m_RestoreLayoutFromXml = value;
        }
      }
    }

    public bool ToolBarDockedRight
    {
      get { return m_ToolBarDockedRight; }
      set
      {
        if (value != m_ToolBarDockedRight)
        {
          m_ToolBarDockedRight = value;
          SettingsChanged = true;
        }
      }
    }

    public bool UseLargeIcons
    {
      get { return m_UseLargeIcons; }
      set
      {
        if (value != m_UseLargeIcons)
        {
          m_UseLargeIcons = value;
          SettingsChanged = true;
        }
      }
    }

    public bool MaximizeWindows
    {
      get { return m_MaximizeWindows; }
      set
      {
        if (value != m_MaximizeWindows)
        {
          m_MaximizeWindows = value;
          SettingsChanged = true;
        }
      }
    }

    public bool OpenContDetailsAtStart
    {
      get { return m_OpenContDetailsAtStart; }
      set
      {
        if (value != m_OpenContDetailsAtStart)
        {
          m_OpenContDetailsAtStart = value;
          SettingsChanged = true;
        }
      }
    }

    public bool KeepContDetailsOpen
    {
      get { return m_KeepContDetailsOpen; }
      set
      {
        if (value != m_KeepContDetailsOpen)
        {
          m_KeepContDetailsOpen = value;
          SettingsChanged = true;
        }
      }
    }

    public bool OpenContPlanAtStart
    {
      get { return m_OpenContPlanAtStart; }
      set
      {
        if (value != m_OpenContPlanAtStart)
        {
          m_OpenContPlanAtStart = value;
          SettingsChanged = true;
        }
      }
    }

    public bool OpenAlarmSummAtStart
    {
      get { return m_OpenAlarmSummAtStart; }
      set
      {
        if (value != m_OpenAlarmSummAtStart)
        {
          m_OpenAlarmSummAtStart = value;
          SettingsChanged = true;
        }
      }
    }

    /// <summary>
    /// Sends a ToolBarSettings target to the typed overload so the toolbar options are copied too.
    /// Any other Settings target only gets the base class's share.
    /// </summary>
    public override Settings CopyTo(Settings conf)
    {
      ToolBarSettings ellConfig = conf as ToolBarSettings;
      if (ellConfig != null)
        return CopyTo(ellConfig);
      return base.CopyTo(conf);
    }

    public ToolBarSettings CopyTo(ToolBarSettings conf)
    {
      // The base copy returns a Settings, so the cast is needed to reach the toolbar properties.
      // The options are written through their setters, so the target's SettingsChanged is raised
      // only for values that differ.
      conf = base.CopyTo(conf) as ToolBarSettings;
      if (conf != null)
      {
        conf.RestoreLayoutFromXml = RestoreLayoutFromXml;
        conf.UseLargeIcons = UseLargeIcons;
        conf.MaximizeWindows = MaximizeWindows;
        conf.ToolBarDockedRight = ToolBarDockedRight;
        conf.OpenContDetailsAtStart = OpenContDetailsAtStart;
        conf.KeepContDetailsOpen = KeepContDetailsOpen;
        conf.OpenContPlanAtStart = OpenContPlanAtStart;
        conf.OpenAlarmSummAtStart = OpenAlarmSummAtStart;
      }
      return conf;
    }

    /// <summary>
    /// Starts from a default instance, so any option that equals its default leaves the clone's
    /// change flag untouched.
    /// </summary>
    public override object Clone()
    {
      ToolBarSettings ret = new ToolBarSettings();
      return CopyTo(ret);
    }
  }
}
