/*
 * Keeps a static, lazily loaded cache of user preference profiles, keyed by profile name and read
 * from the "UserPref" folder through the shared file server. A file-server watcher keeps that
 * cache in step, dropping or reloading entries when profile files change. A locked "R6theme"
 * profile is always obtainable and is created and saved on first use if missing. Each profile
 * instance groups its toolbar, general and named layout settings, and has a separate layout file
 * under a "Layout" subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Valreren.Business.Interfaces;

namespace BelnoRen.Settings
{
  public enum LayoutOwner
  {
    ContainerSummary,
    RcEventLogList,
    // The container summary lists, as the views that show, print or pick them name them.
    ContainerSummaryGrid = ContainerSummary,
    ContainerSummaryPage = ContainerSummary,
    Containers = ContainerSummary,
    ConSumView = ContainerSummary,
    FlashingGrid = ContainerSummary,
    RDCselectorForm = ContainerSummary,
    Server = ContainerSummary,
  }

  [XmlInclude(typeof(StandardLayoutSettings))]
  [XmlInclude(typeof(ToolBarSettings))]
  [XmlInclude(typeof(GeneralUserSettings))]
  public class UserPreferences : MonitorConfiguration
  {
    const string c_nameOfStabdardTheme = "R6theme";

    private static string m_WorkingDirectory;

    private static Dictionary<string, UserPreferences> m_ListUserPreferences;

    /// <summary>
    /// Subscribes once per process, before any static member is first used, so file events reach
    /// the cache.
    /// </summary>
    static UserPreferences()
    {
      MonitorConfiguration.FileServerStatus.FileTouched += new EventHandler<FileChangedEventArgs>(FileServerStatus_FileTouched);
    }

    private static void FileServerStatus_FileTouched(object sender, FileChangedEventArgs e)
    {
      string userPref = "";
      string dir = Path.GetDirectoryName(e.FileName);

      // Files under the Layout subfolder are ignored; only profile files themselves affect the
      // cache. For example, "UserPref\night.xml" being modified removes key "night" and then
      // reloads "UserPref\night.xml".
      if (dir.Contains("UserPref") && !dir.Contains("Layout"))
      {
        switch (e.EventType)
        {
          case FileEvent.Deleted:
            userPref = Path.GetFileNameWithoutExtension(e.FileName);
            DiscardUser(userPref);
            break;

          case FileEvent.Modified:
          case FileEvent.Created:
            userPref = Path.GetFileNameWithoutExtension(e.FileName);
            DiscardUser(userPref);
            CreateUser("UserPref\\" + userPref + ".xml");
            break;
        }
      }
    }

    /// <summary>
    /// Any failure is swallowed, so a profile that cannot be read simply stays out of the cache
    /// after DiscardUser removed it.
    /// </summary>
    private static void CreateUser(string fileName)
    {
      UserPreferences up;
      string tempFile = "";

      try
      {
        tempFile = Path.GetTempFileName();
        byte[] buffer = MonitorConfiguration.FileServer.ReadFile(fileName);
        File.WriteAllBytes(tempFile, buffer);

        // The profile is stored under the Name read from the file, replacing any entry with that
        // name.
        up = LoadAppSettings(fileName);
        if (up != null)
          m_ListUserPreferences[up.Name] = up;
      }
      catch
      { }
      finally
      {
        if (tempFile != "")
        {
          File.Delete(tempFile);
          tempFile = "";
        }
      }
    }

    private static void DiscardUser(string NameToDiscard)
    {
      if (m_ListUserPreferences != null && m_ListUserPreferences.ContainsKey(NameToDiscard))
        m_ListUserPreferences.Remove(NameToDiscard);
    }

    private static Dictionary<string, UserPreferences> LoadLayouts()
    {
      // A file whose XML cannot be deserialised is skipped, while other exceptions propagate. When
      // two files carry the same Name, the first one enumerated wins.
      string[] files = MonitorConfiguration.FileServer.FilesInFolder(WorkingDirectory, "*" + Extension);

      Dictionary<string, UserPreferences> ret = new Dictionary<string, UserPreferences>();

      for (int i = 0; i < files.Length; i++)
      {
        string file = files[i];

        try
        {
          UserPreferences tmp = LoadAppSettings(file);
          if (tmp != null && !ret.ContainsKey(tmp.Name))
            ret.Add(tmp.Name, tmp);
        }
        catch (InvalidOperationException)
        {
          continue;
        }
      }

      return ret;
    }

    /// <summary>
    /// The profile file is required: if it is absent, a message is shown and false is returned
    /// without touching the layout file. The layout file is deleted only if present.
    /// </summary>
    private static bool RemoveUserPrefFiles(string name)
    {
      #region remove file in directory
      string dir = WorkingDirectory;
      dir = Path.Combine(dir, name + ".xml");
      if (MonitorConfiguration.FileServer.FileExists(dir))
        MonitorConfiguration.FileServer.DeleteFile(dir);
      else
      {
        System.Windows.Forms.MessageBox.Show("Did not find the userpref file\n" + name + ".xml\nin " + WorkingDirectory);
        return false;
      }

      dir = WorkingDirectory;
      dir = Path.Combine(dir, "Layout\\" + name + ".xml");
      if (MonitorConfiguration.FileServer.FileExists(dir))
        MonitorConfiguration.FileServer.DeleteFile(dir);
      #endregion

      return true;
    }


    [XmlIgnore]
    public static UserPreferences Standard
    {
      get
      {
        // Loads the cache directly instead of via UserPreferenceList, so this getter can be called
        // from inside that property's first load without recursing further.
        if (m_ListUserPreferences == null)
          m_ListUserPreferences = LoadLayouts();
        UserPreferences up = GetUserPreferences(c_nameOfStabdardTheme);
        if (up == null)
        {
          up = new UserPreferences();
          up.Locked = true;
          up.SetUniqueName(c_nameOfStabdardTheme);
          up.ToolBarSetting.RestoreLayoutFromXml = false;
          up.UserSettings.AdvancedUser = false;
          // Saving also registers the new profile in the cache through the SaveAppSettings
          // override.
          up.SaveAppSettings();

          up.FileReadOnly = true;
        }
        return up;
      }
    }

    private static Dictionary<string, UserPreferences> UserPreferenceList
    {
      get
      {
        if (m_ListUserPreferences == null)
        {
          m_ListUserPreferences = LoadLayouts();

          // With no profiles on disk, the standard theme is created so the list is never empty. By
          // this point the field is set, so the inner UserPreferenceList calls return it directly.
          if (m_ListUserPreferences.Count == 0)
          {
            UserPreferences up = Standard;
            if (!UserPreferenceList.ContainsKey(up.Name))
              UserPreferenceList.Add(up.Name, up);
          }
        }
        return m_ListUserPreferences;
      }
    }

    public static UserPreferences[] ListUserPreferences()
    {
      UserPreferences[] ret = new UserPreferences[UserPreferenceList.Count];
      UserPreferenceList.Values.CopyTo(ret, 0);
      return ret;
    }

    public static UserPreferences GetUserPreferences(string name)
    {
      if (UserPreferenceList.ContainsKey(name))
        return UserPreferenceList[name];
      else
        return null;
    }

    public static bool RemoveUserPreference(string name)
    {
      // The standard theme cannot be removed; the name comparison ignores case.
      if (name.Equals(Standard.Name, StringComparison.OrdinalIgnoreCase))
        return false;

      try
      {
        // The cache entry is removed before the files, so it is gone even when RemoveUserPrefFiles
        // returns false.
        UserPreferenceList.Remove(name);

        if (!RemoveUserPrefFiles(name))
          return false;

        return true;
      }
      catch
      {
        return false;
      }
    }

    public UserPreferences()
      : base()
    { }

    public UserPreferences(string name)
      : base(name)
    { }

    [XmlIgnore]
    public ToolBarSettings ToolBarSetting
    {
      // Created on first access under the fixed name "ToolBarSetting" and registered, so later
      // calls return the same instance.
      get
      {
        ToolBarSettings es = GetSetting("ToolBarSetting") as ToolBarSettings;
        if (es == null)
        {
          es = new ToolBarSettings("ToolBarSetting");
          AddSetting(es);
        }
        return es;
      }
    }

    public GeneralUserSettings UserSettings
    {
      // CreateGeneralSetting supplies GeneralUserSettings instances. The as cast returns null if
      // GeneralSettings holds any other type.
      get { return this.GeneralSettings as GeneralUserSettings; }
    }

    protected override GeneralSettings CreateGeneralSetting(string name)
    {
      return new GeneralUserSettings(name);
    }

    /// <summary>
    /// Same get-or-create pattern as ToolBarSetting, keyed by the caller's layout name.
    /// </summary>
    public StandardLayoutSettings GetLayout(string name)
    {
      StandardLayoutSettings es = GetSetting(name) as StandardLayoutSettings;
      if (es == null)
      {
        es = new StandardLayoutSettings(name);
        AddSetting(es);
      }
      return es;
    }

    [XmlIgnore]
    public bool LayoutSaved
    {
      get { return LayoutFile.Exists; }
    }

    [XmlIgnore]
    protected FileInfo LayoutFile
    {
      get
      {
        return new FileInfo(LayoutFileName);
      }
    }

    private string LayoutDirectory
    {
      get
      {
        // Reading this property creates the folder if it does not exist yet.
        DirectoryInfo layoutsdir = new DirectoryInfo(Path.Combine(DirectoryName, "Layout"));
        if (!layoutsdir.Exists) layoutsdir.Create();
        return layoutsdir.FullName;
      }
    }

    [XmlIgnore]
    public string LayoutFileName
    {
      // For example, a profile named "night" with Extension ".xml" gives "<working
      // dir>\Layout\night.xml" in full path form.
      get { return Path.Combine(LayoutDirectory, Name + Extension); }
    }

    protected override string DirectoryName
    {
      get { return WorkingDirectory; }
    }

    private static string WorkingDirectory
    {
      get
      {
        if (m_WorkingDirectory == null)
          m_WorkingDirectory = "UserPref";
        return m_WorkingDirectory;
      }
    }

    /// <summary>
    /// Works on local paths through FileInfo rather than the file server, and leaves the cache
    /// entry in place.
    /// </summary>
    public void Delete()
    {
      #region remove files

      FileInfo file = new FileInfo(LayoutFileName);
      if (file.Exists)
        file.Delete();

      file = new FileInfo(FullName);
      if (file.Exists)
      {
        file.Delete();
      }

      #endregion
    }

    public override bool SaveAppSettings()
    {
      // Returns the base result unchanged. An existing cache entry with the same name is kept
      // rather than replaced by this instance.
      bool firstTime = base.SaveAppSettings();
      if (!UserPreferenceList.ContainsKey(Name))
        UserPreferenceList.Add(Name, this);
      return firstTime;
    }

    private static UserPreferences LoadAppSettings(string file)
    {
      return MonitorConfiguration.LoadAppSettings(file, typeof(UserPreferences)) as UserPreferences;
    }

    public override object Clone()
    {
      // The clone keeps this profile's Name, and the base CopyTo fills in the rest.
      UserPreferences ret = new UserPreferences(Name);
      ret = CopyTo(ret) as UserPreferences;
      return ret;
    }
  }
}
