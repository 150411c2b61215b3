/*
 * Keeps a named set of Settings objects keyed by name and stores or loads the whole object as XML
 * through a static file-server broker, which Init must set first. Settings enter through
 * AddSetting or the Configurations array, and each add marks that setting changed. SaveAppSettings
 * writes only when some setting is marked, raises SettingChanged through ApplyChanges, then clears
 * every mark. LoadAppSettings reads the file through the broker, deserializes it, names the result
 * after the file and clears the marks. CopyTo and Clone merge settings by name into another
 * configuration.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

using Valreren.Framework.Business.IBroker;
using Valreren.Business.Interfaces;

namespace BelnoRen.Settings
{
  [XmlInclude(typeof(GeneralSettings))]
  public class MonitorConfiguration : System.ICloneable, IDisposable
  {
    private string m_Name;
    /// <summary>
    /// Must run before saving or loading: without a broker LoadAppSettings returns null, and
    /// SaveAppSettings calls StoreFile on FileServer.
    /// </summary>
    public static void Init( IFileServerBroker theFileServer, IFileServerStatus theFileServerStatus)
    {
      m_FileServer = theFileServer;
      m_FileServerStatus = theFileServerStatus;
      
    }
    protected static IFileServerStatus m_FileServerStatus = null;
    public static IFileServerStatus FileServerStatus
    {
      get
      {
        return m_FileServerStatus;
      }
    }
    private static IFileServerBroker m_FileServer = null;
    public static IFileServerBroker FileServer
    {
      get
      {
        return m_FileServer;
      }
    }
    /// <summary>
    /// Returns the absolute path once the directory and any missing parents exist.
    /// </summary>
    protected static string CreateDirectory(string path)
    {
      DirectoryInfo di = new DirectoryInfo(path);
      CreateDirectory(di);
      return di.FullName;
    }
    /// <summary>
    /// Recurses to the parent first, so ancestors are created top-down; recursion stops at an
    /// existing directory or when Parent is null above the root.
    /// </summary>
    protected static void CreateDirectory(DirectoryInfo di)
    {
      if (di != null)
      {
        if (!di.Exists)
        {
          CreateDirectory(di.Parent);
          di.Create();
        }
      }
    }

    #region Directory where to store settings - virtual base
    #region Change notification
    /// <summary>
    /// Raised by ApplyChanges only while at least one contained setting is marked changed.
    /// </summary>
    public event EventHandler SettingChanged;

    /// <summary>
    /// Base for FullName and SetUniqueName; by default this is the working directory, which is
    /// empty, so paths resolve against the process's current directory.
    /// </summary>
    protected virtual string DirectoryName 
    { 
      get
      {
        return WorkingDirectory;
      }
    }
    /// <summary>
    /// Only raises the event; the change marks are cleared later by SaveAppSettings.
    /// </summary>
    public void ApplyChanges()
    {
      if (AppSettingsChanged)
      {
        if (SettingChanged != null)
        {
          SettingChanged(this, new EventArgs()); 
        }
      }
    }
    #endregion
    #endregion

    #region Working directory
    static string m_WorkingDirectory;
    /// <summary>
    /// Lazily defaults to an empty string; nothing in this class assigns another value.
    /// </summary>
    static string WorkingDirectory 
    {
      get
      {
        if (m_WorkingDirectory == null)
          m_WorkingDirectory = "";
        return m_WorkingDirectory;
      }
    }
    #endregion

    #region Konstruktor
    public MonitorConfiguration(string name)
    {
      m_Name = name;
      m_Settings = new System.Collections.Generic.Dictionary<string, Settings>();
    }
    public MonitorConfiguration()
    {
      m_Name = "";
      m_Settings = new System.Collections.Generic.Dictionary<string, Settings>();
    }
    #endregion

    #region Private Felder
    /// <summary>
    /// Keyed by Settings.Name as it was at add time, so renaming a setting afterwards leaves it
    /// under its old key.
    /// </summary>
    System.Collections.Generic.Dictionary<string, Settings> m_Settings;
    #endregion

    #region Zugriff auf Settings
    /// <summary>
    /// Linear scan matching the exact runtime type, so subclasses do not match; returns the first
    /// hit in dictionary order, or null.
    /// </summary>
    protected Settings 
      GetSetting(Type type) 
    {
      foreach (Settings setting in m_Settings.Values) 
      {
        if (setting.GetType() == type) 
        {
          return setting;
        }
      }
      return null;
    }
    protected Settings
      GetSetting(string name)
    {
      lock ( m_Settings )
      {
        if ( m_Settings.ContainsKey(name))
          return m_Settings[name];
        else
          return null;
      }
    }
    /// <summary>
    /// Replaces any entry of the same name and marks the new one changed so the next
    /// SaveAppSettings writes it.
    /// </summary>
    protected void 
      AddSetting(Settings setting) 
    {
      if ( setting == null )
        throw new System.ArgumentNullException("setting", "MonitorConfiguration.AddSetting()");
      lock ( m_Settings ) 
      {
        if ( m_Settings.ContainsKey(setting.Name))
          m_Settings.Remove(setting.Name);
        m_Settings.Add(setting.Name, setting);
        setting.SettingsChanged = true;
      }
    }
    /// <summary>
    /// The getter returns a snapshot copy; the setter merges rather than clears, so settings with
    /// other names stay.
    /// </summary>
    public Settings[] Configurations 
    {
      get
      { 
        lock ( m_Settings ) 
        {
          Settings[] conf = new Settings[m_Settings.Count];
          m_Settings.Values.CopyTo(conf,0);
          return conf;
        }
      }
      set
      {
        foreach ( Settings setting in value ) 
        {
          AddSetting(setting); 
        }
      }
    }

    /// <summary>
    /// Same exact-type match as GetSetting(Type), but returns all matches; the list is empty when
    /// none match.
    /// </summary>
    public ArrayList 
      GetConfigurationsByType(Type type) 
    {
      ArrayList filteredConfs = new ArrayList();
      foreach (Settings setting in m_Settings.Values ) 
      {
        if (setting.GetType() == type) 
        {
          filteredConfs.Add(setting);
        }
      }
      return filteredConfs;
    }
    #endregion

    #region Allgemeine Einstellungen
    /// <summary>
    /// Reading or writing Locked creates the general setting if it is absent.
    /// </summary>
    [XmlIgnore]
    public virtual bool Locked 
    {
      get { return GeneralSettings.Locked;}
      set { GeneralSettings.Locked = value;}
    }
    /// <summary>
    /// On first access the setting is created through the virtual factory and added, which marks it
    /// changed, so a fresh configuration then reports AppSettingsChanged as true.
    /// </summary>
    [XmlIgnore]
    public virtual GeneralSettings GeneralSettings 
    {
      get 
      {
        GeneralSettings conf = GetSetting("General Settings") as GeneralSettings;
        if (conf == null) 
        {
          conf = CreateGeneralSetting("General Settings");
          AddSetting(conf);
        }
        return conf;
      }
    }

    /// <summary>
    /// Override to supply a derived GeneralSettings type under this name.
    /// </summary>
    protected virtual GeneralSettings CreateGeneralSetting(string name)
    {
      return new GeneralSettings(name);
    }
    #endregion

    #region Dateiname
    [XmlIgnore]
    protected static string Extension 
    {
      get { return ".xml"; }
    }
    /// <summary>
    /// For example, Name "Monitor1" with the default empty directory gives "Monitor1.xml".
    /// </summary>
    [XmlIgnore]
    protected virtual string FullName 
    {
      get 
      {
        return System.IO.Path.Combine(DirectoryName, Name + Extension);
      }
    }
    /// <summary>
    /// Bestimmt einen eindeutigen Namen anhand eines Proposals
    /// </summary>
    /// <param name="proposedName">Dieser Name wird als erstes versucht.</param>
    /// <returns>Einzigartiger Name</returns>
    public virtual string SetUniqueName(string proposedName) 
    {
      // Checks the local file system, not the broker: for "Layout" with Layout.xml present it
      // tries Layout1, Layout2 and so on until no file exists, then adopts that name.
      int nr = 1;

      string name = proposedName;

      // Finde einen eindeutigen Namen für dieses Setting
      FileInfo fi = new FileInfo(Path.Combine(DirectoryName, name + Extension));
      while (fi.Exists) 
      {
        name = proposedName + (nr++).ToString();
        fi = new FileInfo(Path.Combine(DirectoryName, name + Extension));
      }

      m_Name = name;

      return name;
    }
    [XmlIgnore]
    public string Name 
    {
      get{return m_Name;}
    }
    #endregion

    #region Change handling
    /// <summary>
    /// True as soon as any contained setting is marked changed; false for an empty collection.
    /// </summary>
    [XmlIgnore]
    public bool AppSettingsChanged 
    {
      get
      {
        foreach (Settings config in Configurations) 
        {
          if (config.SettingsChanged) 
          {
            return config.SettingsChanged; 
          }
        }
        return false;
      }
    }
    public void ResetSettingsChanged() 
    {
      foreach (Settings config in Configurations) 
      {
        config.SettingsChanged = false;
      }
    }
    public virtual bool SaveAppSettings() 
    {
      return SaveAppSettings(AppSettingsChanged);
    }

    /// <summary>
    /// Needs a non-empty name and a local file that is not read-only. When changed is false nothing
    /// is written, but ApplyChanges and the reset still run.
    /// </summary>
    protected bool SaveAppSettings(bool changed) 
    {
      if (Name.Length == 0)
        throw new ArgumentException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "Trying to save an unnamed setting!"));
      if (FileReadOnly)
        throw new ArgumentException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "File is read only file={0}", FullName));
      if (changed) 
      {
        StreamWriter sw = null;
        string tempFile = "";
        try 
        {
          // Serializes into a local temp file, then hands its bytes to the broker under FullName;
          // the temp file is deleted after the store.
          tempFile = Path.GetTempFileName();
          // Uses the runtime type so properties of subclasses are serialized too.
          XmlSerializer serializer = new XmlSerializer(GetType());
          sw = new StreamWriter(tempFile, false);
          serializer.Serialize(sw, this);
          sw.Close(); sw = null;
          MonitorConfiguration.FileServer.StoreFile(FullName, System.IO.File.ReadAllBytes(tempFile) );
          System.IO.File.Delete(tempFile);
          tempFile = "";
        }
        finally
        {
          if (sw != null) 
          {
            sw.Close(); sw = null;
            if (tempFile != "")
              System.IO.File.Delete(tempFile);
          }
        }
      }
      ApplyChanges();
      // Read before the reset, so the caller learns whether anything was marked changed.
      bool retValue = AppSettingsChanged;
      ResetSettingsChanged();
      return retValue;
    }

    /// <summary>
    /// Returns null when no broker is set or the file is absent on the file server; collectionType
    /// must be MonitorConfiguration or a subclass, otherwise the cast yields null.
    /// </summary>
    public static MonitorConfiguration
      LoadAppSettings(string file, Type collectionType) 
    {
      if (file == null)
        throw new ArgumentNullException("file", "MonitorConfiguration.LoadAppSettings()");
      XmlSerializer serializer = null;
      FileStream fs = null;
      MonitorConfiguration conf = null;
      string tempFile = "";

      if ( FileServer != null )
      {
        try 
        {
          serializer = new XmlSerializer(collectionType);
          if ( MonitorConfiguration.FileServer.FileExists(file))
          {
            // The broker's bytes go into a temp file and are deserialized from there.
            tempFile = System.IO.Path.GetTempFileName();
            byte[] theReadFile = MonitorConfiguration.FileServer.ReadFile( file );
            System.IO.File.WriteAllBytes(tempFile, theReadFile);
            fs = System.IO.File.OpenRead(tempFile);
            conf = serializer.Deserialize(fs) as MonitorConfiguration;
          }
        } 
        finally 
        {
          if (fs != null)
          {
            fs.Close();
            System.IO.File.Delete(tempFile);
          }
        }
      }
      if (conf != null) 
      {
        // Name is not serialized, so it comes from the file name: "Monitor1.xml" gives "Monitor1".
        conf.m_Name = System.IO.Path.GetFileNameWithoutExtension(file);
        // Clears any change marks so a freshly loaded configuration reports AppSettingsChanged as
        // false.
        conf.ResetSettingsChanged();
      }
      return conf;
    }
    #endregion

    #region File access
    /// <summary>
    /// Checks the local file at FullName and is false when it does not exist; the setter does
    /// nothing for a missing file, and setting false replaces all attributes with Normal.
    /// </summary>
    [XmlIgnore]
    public bool FileReadOnly 
    {
      get 
      {
        FileInfo fi = new FileInfo(FullName);
        if (fi.Exists) 
        {
          return (fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        } 
        return false;
      }
      set 
      {
        FileInfo fi = new FileInfo(FullName);
        if (fi.Exists) 
        {
          if (value)
            System.IO.File.SetAttributes(FullName, FileAttributes.ReadOnly);
          else
            System.IO.File.SetAttributes(FullName, FileAttributes.Normal);
        }
      }
    }
    #endregion
    #region Hilfsroutinen
    public override string ToString()
    {
      return Name;
    }
    /// <summary>
    /// Merges by name: settings missing in conf are cloned and added, which marks them changed,
    /// while existing ones receive values in place; settings only in conf remain.
    /// </summary>
    public MonitorConfiguration CopyTo(MonitorConfiguration conf) 
    {
      if (conf == null)
        throw new System.ArgumentNullException("conf", "MonitorConfiguration.CopyTo()");
      foreach (Settings setting in Configurations) 
      {
        Settings otherSetting = conf.GetSetting(setting.Name);
        if (otherSetting == null) 
        {
          conf.AddSetting(setting.Clone() as Settings);
        } 
        else 
        {
          System.Diagnostics.Debug.Assert(setting.GetType() == otherSetting.GetType());
          setting.CopyTo(otherSetting);
        }
      }
      return conf;
    }
    /// <summary>
    /// The copy shares this Name and holds clones of settings it lacked.
    /// </summary>
    public virtual object Clone() 
    {
      MonitorConfiguration conf = new MonitorConfiguration(Name);
      CopyTo(conf);
      return conf;
    }
    #endregion
    #region IDisposable Members
    public void Dispose()
    {
      // Dispose managed and unmanaged objects
      Dispose(true);
			
      // Since we have done all the cleanup we don't need the finalizer now
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Use this method to dispose of underlying managed and unmanaged objects
    /// </summary>
    /// <param name="disposing">
    /// True if called explicitly through Dispose(); then all contained settings are disposed.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      // Contained settings are disposed only on the explicit Dispose path.
      if (disposing) 
      {
        foreach ( Settings s in m_Settings.Values)
        {
          s.Dispose();
        }
      }
    }
    #endregion

  
  }
}
