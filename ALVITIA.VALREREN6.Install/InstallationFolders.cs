/*
 * Stores each Valreren6 application's base folder as a BaseFolder string value under
 * HKLM\Software\Valreren\Valreren6\<enum name>, which SetPath creates and writes and GetPath reads
 * back.
 */
using System;
using Microsoft.Win32;

namespace ALVITIA.VALREREN6.Install
{
  #region Public enums

  /// <summary>
  // Applications existing under Valreren6
  /// </summary>
  public enum Valreren6Apps
  {
    /// <summary>
    /// Each member's name, taken by ToString, becomes the registry subkey name, so renaming a
    /// member changes where its path is stored.
    /// </summary>
    VALREREN6DataEngine,
    ProcessLogicServer,
    VALREREN6Manager,
    VALREREN6Monitor,
    ContainerLogs,
    ClickOnceWebServer,
    Supervision,
    BasisMonitor,
    IntelligentReader,
    VALREREN2,
    ValrerenApplication
  }  

  #endregion

  public static class InstallationFolders
  {
    #region Private fields

    private static string RegPath = @"Software\Valreren\Valreren6\";
    private static string BaseFolder = "BaseFolder";

    #endregion

    #region Public methods

    public static string GetPath(Valreren6Apps whichApp)
    {
      string path = "";
      // Opened read-only; a missing key gives null and leaves path as "".
      RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegPath + whichApp.ToString());
      if (rk != null)
      {
        using (rk)
        {
          path = (string)rk.GetValue(BaseFolder, "");
        }
      }
      // Trailing backslashes are removed, so "C:\Valreren\" comes back as "C:\Valreren"; a missing key
      // or value gives "".
      return path.TrimEnd('\\');
    }

    public static void SetPath(Valreren6Apps whichApp, string path)
    {
      RegistryKey rk = null;
      // Any exception from creating or writing the key is swallowed, so callers get no sign of a
      // failed write.
      try
      {
        rk = Registry.LocalMachine.CreateSubKey(RegPath + whichApp.ToString());
        using (rk)
        {
          rk.SetValue(BaseFolder, path, RegistryValueKind.String);
        }
        rk.Close();
      }
      catch (Exception)
      {
      }
    }

    #endregion
  }
}
