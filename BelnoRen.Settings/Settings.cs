using System;

namespace BelnoRen.Settings
{
  public class Settings : System.ICloneable, IDisposable
  {
    public Settings()
    {
      // A subclass's default name is its own full type name, since GetType() returns the runtime
      // type.
      m_Name = GetType().ToString();
    }
		
    public Settings(string name)
    {
      m_Name = name;
    }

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
    /// True if called explicitly through Dispose().
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
    }
    #endregion
		
    #region Change handling
    private bool m_SettingsChanged;
		
    /// <summary>
    /// Not serialized, so a loaded setting starts with the flag false.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore] 
      public bool SettingsChanged
    {
      get { return m_SettingsChanged; }
      set { m_SettingsChanged = value; }
    }
    #endregion



    private string m_Name;
    public virtual string Name 
    { 
      get{return m_Name;}
      set{m_Name = value;}
    }
    /// <summary>
    /// Copies only Name; subclasses override to copy their own fields and call this base.
    /// </summary>
    public virtual Settings CopyTo(Settings conf) 
    {
      if (conf == null)
        throw new System.ArgumentNullException("conf", "Settings.CopyTo()");
      conf.Name = Name;
      return conf;
    }
    public virtual object Clone() 
    {
      return new Settings();
    }
  }
}
