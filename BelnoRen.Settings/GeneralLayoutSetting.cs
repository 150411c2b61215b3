/*
 * Extends GeneralSettings with one flag, RestoreLayoutFromXml, which starts false; its setter
 * marks the setting changed only when the value really differs. CopyTo and Clone carry the flag
 * along with the base data when the target is also a GeneralLayoutSetting.
 */
using System;

namespace BelnoRen.Settings
{
	public class GeneralLayoutSetting : GeneralSettings
	{
    #region Konstruktoren
    public GeneralLayoutSetting()
    {
      Init();
    }
    public GeneralLayoutSetting(string name) : base(name)
    {
      Init();
    }
    #endregion

    #region Private Methoden
    private void Init()
    {
      m_RestoreLayoutFromXml = false;
    }
    #endregion

    #region Layout Restore
    bool m_RestoreLayoutFromXml;
    public bool RestoreLayoutFromXml 
    {
      get{ return m_RestoreLayoutFromXml; }
      set 
      { 
        if (m_RestoreLayoutFromXml != value) 
        {
          SettingsChanged = true;
          m_RestoreLayoutFromXml = value;
        }
      }
    }
    #endregion
    #region Kopieren von Einstellungen
    /// <summary>
    /// A target of any other type gets only the base copy, without the flag.
    /// </summary>
    public override Settings CopyTo(Settings conf)
    {
      GeneralLayoutSetting cs = conf as GeneralLayoutSetting;
      if (cs != null)
        return CopyTo(cs);
      return base.CopyTo(conf);
    }

    private GeneralLayoutSetting CopyTo(GeneralLayoutSetting conf) 
    {
      // If the base copy returns something that is not a GeneralLayoutSetting, the result is null
      // and the flag is not copied.
      conf = base.CopyTo(conf) as GeneralLayoutSetting;
      if(conf != null)
        conf.RestoreLayoutFromXml = RestoreLayoutFromXml;
      return conf;
    }

    public override object Clone()
    {
      GeneralLayoutSetting conf = new GeneralLayoutSetting();
      return CopyTo(conf);
    }
    #endregion
	}
}
