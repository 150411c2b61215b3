/*
 * Publishes a plug-in's details as values under its own subkey of HKLM\Software\Valreren\Valreren
 * PlugIns, and keeps those values in step with an automatic updater. Start must run first and only
 * once: it checks its arguments, stores the name that every registry helper uses as the subkey,
 * writes starting values, derives an uninstall command from Windows Installer data when none is
 * stored, and starts the worker threads. When wyUpdate.exe and client.wyc are in the installation
 * folder, one thread drives an AutomaticUpdaterBackend every 30 seconds, another copies its
 * current step into UpdateStep, and backend events set the CheckFailed, UpdateFailed and
 * UpdateSucceeded flags. In every mode a polling thread watches AllowUpdate: a change from 0 to 1
 * either signals the install thread through m_sync or raises UserAcceptedToUpdate. Uninstall
 * removes a named key and, on 64-bit systems, hands the deletion to an unpacked helper program.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using wyDay.Controls;
using Microsoft.Win32;
using System.IO;
using System.ServiceProcess;
using System.Management;
using System.Text.RegularExpressions;

namespace MelvoTix
{
	/// <summary>
	/// Writes a file embedded as a manifest resource named "MelvoTix." plus the given name into the
	/// directory of the executing assembly, replacing any file already there.
	/// </summary>
	static class Unpacker
	{
	    /// <summary>
	    /// Reads the whole resource into a buffer sized from the stream's Length with a single Read
	    /// call, then writes it beside the executing assembly. A failed write is only sent to debug
	    /// output and the method returns normally, so callers learn of it only when they later try
	    /// to run the file.
	    /// </summary>
	    internal static void UnpackAssembly( string assemblyName )
        {
            var thisAssembly = Assembly.GetExecutingAssembly();
            Stream UnpackerStream = thisAssembly.GetManifestResourceStream( "MelvoTix." + assemblyName );

            byte[] buffer = new byte[UnpackerStream.Length];
            UnpackerStream.Read(buffer, 0, (int)UnpackerStream.Length);

            string strPath = Assembly.GetExecutingAssembly().Location;
            string sDir = Path.GetDirectoryName(strPath);
            string fullFilePath = Path.Combine(sDir, assemblyName);
            try
            {
                File.WriteAllBytes(fullFilePath, buffer);
            }
            catch(Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }
	}

    /// <summary>
    /// Publishes a plug-in service's details under HKLM\Software\Valreren\Valreren PlugIns\&lt;name&gt;
    /// and runs the background threads that poll and update those values.
    /// </summary>
    public static class ValrerenIntegrator
    {

        /// <summary>
        /// Plug-in name; every registry helper appends it to RegPath to find its key. It becomes
        /// non-empty once Start has passed validation, which is how a second Start call is
        /// detected.
        /// </summary>
        static string m_Name = "";
        /// <summary>
        /// Set by Start when the wyUpdate files are present; chooses between automatic updating and
        /// manual announcements through AnnounceUpdateAvailable.
        /// </summary>
        static bool m_UseWyUpdate;
        /// <summary>
        /// Created by the UpdateChecker thread, so it stays null for a short time after Start;
        /// UpdateStepUpdater checks for null, while InstallNowLoop uses it only after being
        /// signalled.
        /// </summary>
        static AutomaticUpdaterBackend m_auBackEnd = null;
        static object LockObj = new object();
        /// <summary>
        /// Auto-reset event: each Set, from AllowUpdateChecker or the ReadyToBeInstalled handler,
        /// lets InstallNowLoop run one install attempt; several Sets before a wait count as one.
        /// </summary>
        static AutoResetEvent m_sync = new AutoResetEvent(false);
        /// <summary>
        /// Assigned DoNothing in UpdateChecker and nowhere else, so the ReadyToBeInstalled switch
        /// takes its DoNothing branch.
        /// </summary>
        static UpdateType m_udt;

        /// <summary>
        /// Registry value names under the plug-in key. AllowUpdate, IgnoreUpdate, CheckFailed,
        /// UpdateSucceeded and UpdateFailed are written as DWORD 0 or 1; the others are strings.
        /// </summary>
        static string ShortDescription = "ShortDescription";
        static string RunningVersion = "RunningVersion";
        static string AllowUpdate = "AllowUpdate";
        static string HelpFile = "HelpFile";
        static string IgnoreUpdate = "IgnoreUpdate";
        static string InstallationFolder = "InstallationFolder";
        static string LogFilesLocation = "LogFilesLocation";
        static string Uninstaller = "Uninstaller";
        static string AvailableVersion = "AvailableVersion";
        static string ReleaseNotes = "ReleaseNotes";
        static string ValrerenVersionRequired = "ValrerenVersionRequired";
        static string UpdateStep = "UpdateStep";
        static string UpdateSucceeded = "UpdateSucceeded";
        static string UpdateFailed = "UpdateFailed";
        static string CheckFailed = "CheckFailed";

        /// <summary>
        /// Path relative to HKLM; each plug-in gets a subkey named after m_Name.
        /// </summary>
        static string RegPath = @"Software\Valreren\Valreren PlugIns";

        static void AddStringToRegistry(string valueName, string value)
        {
            // CreateSubKey opens the key or creates it if absent, so a write works even when no
            // earlier call has created the key.
            RegistryKey rk = Registry.LocalMachine.CreateSubKey(RegPath + "\\" + m_Name);
            using (rk)
            {
                rk.SetValue(valueName, value, Microsoft.Win32.RegistryValueKind.String);
            }
            rk.Close();
        }

        static void AddVersionToRegistry(string valueName, Version version)
        {
            AddStringToRegistry(valueName, version.ToString());
        }

        static void AddWordToRegistry(string valueName, int value)
        {
            RegistryKey rk = Registry.LocalMachine.CreateSubKey(RegPath + "\\" + m_Name);
            using (rk)
            {
                rk.SetValue(valueName, value, Microsoft.Win32.RegistryValueKind.DWord);
            }
            rk.Close();
        }

        /// <summary>
        /// Returns "" when the key or the value is missing. A value stored as a non-string type
        /// makes the cast throw.
        /// </summary>
        static string GetStringFromRegistry(string valueName)
        {
            string s = "";
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegPath + "\\" + m_Name);
            if (rk != null)
            {
                using (rk)
                {
                    s = (string)rk.GetValue(valueName, "");
                }
                rk.Close();
            }
            return s;
        }

        /// <summary>
        /// Returns 0 when the key or the value is missing; the value must be a DWORD, since the
        /// result is unboxed as int.
        /// </summary>
        static int GetWordFromRegistry(string valueName)
        {
            int v = 0;
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegPath + "\\" + m_Name);
            if (rk != null)
            {
                using (rk)
                {
                    Object obj = rk.GetValue(valueName, 0);

                    v = (int)obj;
                }
                rk.Close();
            }
            return v;
        }

        static Version GetVersionFromRegistry(string valueName)
        {
            Version v = new Version(0,0,0,0);
            string s = GetStringFromRegistry(valueName);
            try 
            {
                Version w = new Version(s);
                v = w;
            }
            catch(Exception) 
            {

            }
            return v;
        }

        static void RemoveFromRegistry(string productName)
        {
            // Takes the product name as a parameter instead of m_Name, so it works without Start
            // having run.
            string keyName = RegPath + "\\" + productName;

            // On a 64-bit system the deletion runs in the unpacked RegistryCleanup.exe, which gets
            // the quoted key path as its only argument. The method waits for it to exit and writes
            // any start error to Error.txt beside the assembly.
            if ( Environment.Is64BitOperatingSystem )
            {
                Unpacker.UnpackAssembly("RegistryCleanup.exe");
                string strPath = Assembly.GetExecutingAssembly().Location;
                string sDir = System.IO.Path.GetDirectoryName(strPath);
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.Arguments = "\"" + keyName + "\"";
                psi.CreateNoWindow = true;
                psi.FileName = "\"" + System.IO.Path.Combine(sDir, "RegistryCleanup.exe") + "\"";
                try
                {
                    Process p = Process.Start(psi);
                    p.WaitForExit();
                }
                catch (Exception e)
                {
                    File.WriteAllText(System.IO.Path.Combine(sDir, "Error.txt"), e.ToString());
                }
                finally
                {
                    // Trim removes the quotes added for ProcessStartInfo so File.Delete gets a
                    // plain path; this runs even when the start failed.
                    File.Delete(psi.FileName.Trim('"'));
                }
            }
            else
            {
                // The false argument means a missing key raises no exception.
                Registry.LocalMachine.DeleteSubKeyTree(keyName, false);
            }
        }

        static void CreateRegistry()
        {
            RegistryKey rk = Registry.LocalMachine.CreateSubKey(RegPath + "\\" + m_Name);
            rk.Close();
        }

        /// <summary>
        /// Automatic updating needs both wyUpdate.exe and client.wyc in the installation folder; if
        /// either is missing the manual path is used.
        /// </summary>
        static bool wyUpdateFilesOK(string installationFolder)
        {
            string exePath = Path.Combine(installationFolder, "wyUpdate.exe");
            string wycPath = Path.Combine(installationFolder, "client.wyc");
            return File.Exists(exePath) && File.Exists(wycPath);
        }

        /// <summary>
        /// Walks all services, skips stopped ones, asks WMI for each one's ProcessId and compares
        /// it with the current process id. It returns the display name of the last match, or ""
        /// when the process is not a running service.
        /// </summary>
        static string FindMyServiceName()
        {
            string serviceName = "";
            ServiceController[] services = ServiceController.GetServices();
            for (int i = 0; i < services.Length; i++)
            {
                ServiceController sc = services[i];
                if (sc.Status == ServiceControllerStatus.Stopped)
                    continue;
                ManagementObject mo = new ManagementObject("Win32_service.Name='" + sc.ServiceName + "'");
                Object processId = mo.GetPropertyValue("ProcessId");
                // WMI returns ProcessId boxed as a UInt32, so it is unboxed as UInt32 before
                // conversion; unboxing straight to int would throw.
                int id = (int)((UInt32)processId);

                if (id == Process.GetCurrentProcess().Id)
                    serviceName = sc.DisplayName;
            }
            return serviceName;
        }

        /// <summary>
        /// Reads the release notes line by line, looking for a line that contains "THIS VERSION
        /// REQUIRES VALREREN" in any letter case, and takes the first regex match on it. With no
        /// such line, or text that does not parse, the result is 0.0.0.0.
        /// </summary>
        static Version ExtractRequiredValrerenVersion(string p)
        {
            Version v = new Version(0, 0, 0, 0);
            string[] lines = p.Split('\n','\r');
            // Needs a space followed by four dot-separated digit groups, and the match keeps the
            // leading space. Because each group may be empty, " ..." also matches and then fails
            // to parse, giving 0.0.0.0.
            Regex r = new Regex( @" \d*\.\d*\.\d*\.\d*");
            string s = "";
            foreach (var i in lines)
            {
                // The s=="" test keeps the first successful match. A matching line whose regex
                // fails leaves s empty, so later lines are still tried.
                if (s=="" && i.ToUpper().Contains("THIS VERSION REQUIRES VALREREN")) 
                {
                    Match m = r.Match(i);
                    s = m.ToString();

                }
            }
            try
            {
                v = new Version(s);
            }
            catch (Exception) 
            {
                v = new Version(0, 0, 0, 0);
            }

            return v;
        }

        /// <summary>
        /// Builds "MsiExec.exe /uninstall {GUID} /passive" from the product's Windows Installer
        /// code, or returns "" when no code is found. It first searches the Installer UserData
        /// registry tree; on a 64-bit system it then falls back to the unpacked
        /// ProductCodeFinder.exe, which writes the code to a text file.
        /// </summary>
        static string GenerateUninstallStringForProduct(string productName)
        {
            string uninstallerEXE = "";


            string ProductGUID = "";

            ProductGUID = GetProductKeyForProduct(productName);

            if (String.IsNullOrEmpty(ProductGUID) && Environment.Is64BitOperatingSystem)
            {
                Unpacker.UnpackAssembly("ProductCodeFinder.exe");
                string strPath = Assembly.GetExecutingAssembly().Location;
                string sDir = System.IO.Path.GetDirectoryName(strPath);

                string tempPath = Path.Combine( sDir, "ProductKey_" + productName + ".txt" );

                ProcessStartInfo psi = new ProcessStartInfo();
                // Double quotes in the product name are escaped with a backslash so the name stays
                // one argument; the output file path follows as a second quoted argument.
                psi.Arguments = "\"" + productName.Replace("\"", "\\\"") + "\" \"" + tempPath + "\"";
                psi.CreateNoWindow = true;
                psi.FileName = "\"" + System.IO.Path.Combine(sDir, "ProductCodeFinder.exe") + "\"";
                try
                {
                    Process p = Process.Start(psi);
                    p.WaitForExit();

                    // The file text is used untrimmed as the code, and braces are added around it
                    // below.
                    ProductGUID = File.ReadAllText(tempPath);
                }
                catch (Exception e)
                {
                    File.WriteAllText(System.IO.Path.Combine(sDir, "Error.txt"), e.ToString());
                }
                finally
                {
                    // The helper and its output file are both deleted whether or not the run
                    // succeeded.
                    File.Delete(psi.FileName.Trim('"'));
                    File.Delete(tempPath.Trim('"'));
                }


            }

            if (!string.IsNullOrEmpty(ProductGUID))
                uninstallerEXE = "MsiExec.exe /uninstall {" + ProductGUID + "} /passive";
            return uninstallerEXE;
        }


        /// <summary>
        /// Looks up the exact display name, using the dictionary's default case-sensitive
        /// comparison, then pulls the braced code out of its UninstallString. An unknown product
        /// passes "" on and yields "".
        /// </summary>
        static string GetProductKeyForProduct(string productName)
        {
            string returnValue = "";
            string uninstallerEXE = "";

            var installedProducts = GetInstalledProducts();
            if (installedProducts.ContainsKey(productName))
                uninstallerEXE = installedProducts[productName];

            returnValue = ExtractProductKey(uninstallerEXE);

            return returnValue;
        }


        /// <summary>
        /// Returns the text between the first '{' and the first '}', so "MsiExec.exe /X{AB-12}"
        /// gives "AB-12". It returns "" when either brace is missing or '}' comes first.
        /// </summary>
        static string ExtractProductKey(string s)
        {
            string returnvalue="";
            int ind1 = s.IndexOf("{");
            int ind2 = s.IndexOf("}");
            if ( !(ind1<0 || ind2<0 || ind1>=ind2) )
                returnvalue = s.Substring(ind1+1, ind2-ind1-1);
            return returnvalue;
        }

        /// <summary>
        /// Returns an empty dictionary when the UserData key does not exist.
        /// </summary>
        static Dictionary<string, string> GetInstalledProducts()
        {
            Dictionary<string,string> d = 
                         new Dictionary<string,string>();
            RegistryKey userDataKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData");
            if (userDataKey != null)
            {
                using (userDataKey)
                {
                    CollectInstalledProducts(userDataKey, d);
                }
            }

            return d;
        }

        /// <summary>
        /// Depth-first walk over the whole subtree. Any key holding both DisplayName and
        /// UninstallString adds an entry, and a display name seen again is overwritten by the key
        /// visited later.
        /// </summary>
        static void CollectInstalledProducts(RegistryKey key, Dictionary<string,string> installedProducts)
        {
            List<string> valueNames = new List<string>( key.GetValueNames() );

            if (valueNames.Contains("DisplayName"))
            {
                if (valueNames.Contains("UninstallString"))
                {
                    string displayName = (string)key.GetValue("DisplayName","");
                    string uninstallString = (string)key.GetValue("UninstallString","");
                    installedProducts[displayName] = uninstallString;
                }
            }

            string[] subKeys = key.GetSubKeyNames();
            foreach (var s in subKeys)
            {
                RegistryKey subKey = key.OpenSubKey(s);
                using (subKey)
                {
                    CollectInstalledProducts(subKey, installedProducts);
                }
            }
        }

        public static string MyDebugID { get; set; }

        static void d(string s)
        {
        }

        /// <summary>
        /// Every check runs before m_Name is assigned, so a call that throws during validation
        /// leaves Start callable again. The registry writes come before the threads start, so the
        /// threads begin with reset values.
        /// </summary>
        public static void Start(
            string name,
            string shortDescription,
            Version version,
            string installationFolder,
            string uninstallerExe,
            string helpFilePDF,
            string logFilesFolder
            )
        {

            d(" ------ START --------- ");

            if (!String.IsNullOrEmpty(m_Name))
                throw new Exception("Start method must be called only once!");

            if (version == null)
                throw new Exception("Version must not be null!");

            if (!Directory.Exists(installationFolder))
                throw new Exception("Installation folder must exist!");

            // The uninstaller and the help file are optional: a null or whitespace value skips the
            // existence check.
            if (!String.IsNullOrWhiteSpace(uninstallerExe) && !File.Exists(uninstallerExe))
                throw new Exception("Uninstaller .exe file does not exist!");

            if (!String.IsNullOrWhiteSpace(helpFilePDF) && !File.Exists(helpFilePDF))
                throw new Exception("Help file does not exist!");

            if (logFilesFolder==null)
                logFilesFolder = "";

            m_UseWyUpdate = wyUpdateFilesOK(installationFolder);
            

            m_Name = name;

            if (shortDescription==null)
                shortDescription = "";

            if (LogFilesLocation==null)
                LogFilesLocation = "";

            AddStringToRegistry(ShortDescription, shortDescription);
            AddStringToRegistry(RunningVersion, version.ToString());
            // AllowUpdate is reset to 0 so that AllowUpdateChecker reacts only to a 0-to-1 change
            // made after startup.
            AddWordToRegistry(AllowUpdate, 0);
            AddStringToRegistry(HelpFile, helpFilePDF ?? "");
            AddWordToRegistry(IgnoreUpdate, 0);
            AddStringToRegistry(InstallationFolder, installationFolder);
            AddStringToRegistry(LogFilesLocation, logFilesFolder);
            // A blank uninstallerExe leaves any value from an earlier run in place. An uninstall
            // command is generated only when the stored value is empty, and a stored "<unknown>"
            // counts as non-empty, so no command is generated on later starts.
            if (!string.IsNullOrWhiteSpace(uninstallerExe))
                AddStringToRegistry(Uninstaller, uninstallerExe);
            AddStringToRegistry(AvailableVersion, "");
            AddStringToRegistry(ReleaseNotes, "");
            AddStringToRegistry(ValrerenVersionRequired, "");
            // CheckFailed starts at 1 and is cleared only by the UpToDate or UpdateAvailable
            // handlers.
            AddWordToRegistry(CheckFailed, 1);

            if ( string.IsNullOrEmpty( GetStringFromRegistry(Uninstaller) ))
            {
                string UninstallString = GenerateUninstallStringForProduct(m_Name);
                if(string.IsNullOrEmpty(UninstallString))
                    UninstallString = "<unknown>";
                AddStringToRegistry(Uninstaller, UninstallString);
            }
            
            // The three updater threads run only in automatic mode; all threads are background
            // threads, so they do not keep the process alive.
            if (m_UseWyUpdate)
            {
                Thread UpdateCheckerThread = new Thread(UpdateChecker);
                UpdateCheckerThread.IsBackground = true;
                UpdateCheckerThread.Start();

                Thread InstallNowCaller = new Thread(InstallNowLoop);
                InstallNowCaller.IsBackground = true;
                InstallNowCaller.Start();

                Thread UpdateStepUpdaterThread = new Thread(UpdateStepUpdater);
                UpdateStepUpdaterThread.IsBackground = true;
                UpdateStepUpdaterThread.Start();
            }

            Thread AllowUpdateCheckerThread = new Thread(AllowUpdateChecker);
            AllowUpdateCheckerThread.IsBackground = true;
            AllowUpdateCheckerThread.Start();
            
        }

        public static void Uninstall(string name)
        {
            RemoveFromRegistry(name);
        }

        public static event EventHandler AboutToUpdate;

        public static void AnnounceUpdateAvailable(Version newVersion, string releaseNotes, Version valrerenVersionRequired)
        {
            if (m_UseWyUpdate)
                throw new Exception("This service is already automatically being autoupdated. No need to handle it manually.");

            if (valrerenVersionRequired == null || valrerenVersionRequired < new Version("6.5.0.0"))
                valrerenVersionRequired = new Version("6.5.0.0");

            AnnounceUpdateAvailable_Private(newVersion, releaseNotes, valrerenVersionRequired);
        }

        public static event EventHandler UserAcceptedToUpdate;



        static void AnnounceUpdateAvailable_Private(Version newVersion, string releaseNotes, Version valrerenVersionRequired)
        {
            bool IgnoreCheckValueHasToBeReset = !(newVersion <= GetVersionFromRegistry(AvailableVersion));

            AddStringToRegistry(AvailableVersion, newVersion.ToString());
            AddStringToRegistry(ReleaseNotes, releaseNotes);
            AddStringToRegistry(ValrerenVersionRequired, valrerenVersionRequired.ToString());

            if (IgnoreCheckValueHasToBeReset)
                AddWordToRegistry(IgnoreUpdate, 0);
        }

        /// <summary>
        /// Handlers are attached before Initialize and AppLoaded, then the thread waits 5 seconds.
        /// After that, every 30 seconds it forces a check when the backend is idle, or a check with
        /// true when an update is already available; in other steps nothing is forced.
        /// </summary>
        static void UpdateChecker()
        {
            string serviceName = FindMyServiceName();
            m_udt = UpdateType.DoNothing;

            d("My ServiceName is '" + serviceName + "'  (" + m_udt.ToString() + ")");

            m_auBackEnd = new AutomaticUpdaterBackend
            {
                GUID = m_Name,
                UpdateType = m_udt,
                ServiceName = serviceName
            };

            m_auBackEnd.ReadyToBeInstalled += m_auBackEnd_ReadyToBeInstalled;
            m_auBackEnd.UpdateFailed += m_auBackEnd_UpdateFailed;
            m_auBackEnd.UpdateSuccessful += m_auBackEnd_UpdateSuccessful;
            m_auBackEnd.BeforeChecking += m_auBackEnd_BeforeChecking;
            m_auBackEnd.BeforeDownloading += m_auBackEnd_BeforeDownloading;
            m_auBackEnd.BeforeExtracting += m_auBackEnd_BeforeExtracting;
            m_auBackEnd.Cancelled += m_auBackEnd_Cancelled;
            m_auBackEnd.CheckingFailed += m_auBackEnd_CheckingFailed;
            m_auBackEnd.CloseAppNow += m_auBackEnd_CloseAppNow;
            m_auBackEnd.ClosingAborted += m_auBackEnd_ClosingAborted;
            m_auBackEnd.DownloadingFailed += m_auBackEnd_DownloadingFailed;
            m_auBackEnd.ExtractingFailed += m_auBackEnd_ExtractingFailed;
            m_auBackEnd.ProgressChanged += m_auBackEnd_ProgressChanged;
            m_auBackEnd.UpdateAvailable += m_auBackEnd_UpdateAvailable;
            m_auBackEnd.UpToDate += m_auBackEnd_UpToDate;
            m_auBackEnd.UpdateStepMismatch += m_auBackEnd_UpdateStepMismatch;



            m_auBackEnd.Initialize();
            m_auBackEnd.AppLoaded();


            Thread.Sleep(5000);


            while (true)
            {
                d(" *check* - " + m_auBackEnd.UpdateStepOn.ToString());
                if (m_auBackEnd.UpdateStepOn == UpdateStepOn.Nothing)
                    m_auBackEnd.ForceCheckForUpdate();
                else if (m_auBackEnd.UpdateStepOn == UpdateStepOn.UpdateAvailable)
                    m_auBackEnd.ForceCheckForUpdate(true);

                Thread.Sleep(30000);
            }
        }

        static void m_auBackEnd_UpdateStepMismatch(object sender, EventArgs e)
        {
            d("UpdateStep Mismatch");
        }

        /// <summary>
        /// A check that finds nothing new clears CheckFailed and UpdateSucceeded.
        /// </summary>
        static void m_auBackEnd_UpToDate(object sender, SuccessArgs e)
        {
            d("Up-to-date");
            AddWordToRegistry(CheckFailed, 0);
            AddWordToRegistry(UpdateSucceeded, 0);
        }

        static void m_auBackEnd_ProgressChanged(object sender, int progress)
        {
            d("Progress changed to " + progress);
        }

        /// <summary>
        /// Download, extract and update failures all set UpdateFailed to 1 and UpdateSucceeded to
        /// 0.
        /// </summary>
        static void m_auBackEnd_ExtractingFailed(object sender, FailArgs e)
        {
            d("Extracting Failed: " + e.ErrorMessage);
            AddWordToRegistry(UpdateFailed, 1);
            AddWordToRegistry(UpdateSucceeded, 0);
        }

        static void m_auBackEnd_DownloadingFailed(object sender, FailArgs e)
        {
            d("Downloading Failed: " + e.ErrorMessage);
            AddWordToRegistry(UpdateFailed, 1);
            AddWordToRegistry(UpdateSucceeded, 0);
        }

        static void m_auBackEnd_ClosingAborted(object sender, EventArgs e)
        {
            d("Closing Aborted");
        }

        static void m_auBackEnd_CloseAppNow(object sender, EventArgs e)
        {
            d("Close App Now");
        }

        /// <summary>
        /// A failed check clears both outcome flags, so only CheckFailed is set.
        /// </summary>
        static void m_auBackEnd_CheckingFailed(object sender, FailArgs e)
        {
            d("Checking Failed: " + e.ErrorMessage);
            AddWordToRegistry(CheckFailed, 1);
            AddWordToRegistry(UpdateSucceeded, 0);
            AddWordToRegistry(UpdateFailed, 0);
        }

        static void m_auBackEnd_Cancelled(object sender, EventArgs e)
        {
            d("Cancelled");
        }

        static void m_auBackEnd_BeforeExtracting(object sender, BeforeArgs e)
        {
            d("Before Extracting");
        }

        static void m_auBackEnd_BeforeDownloading(object sender, BeforeArgs e)
        {
            d("Before Downloading");
        }

        static void m_auBackEnd_BeforeChecking(object sender, BeforeArgs e)
        {
            d("Before Checking");
        }

        static void m_auBackEnd_UpdateSuccessful(object sender, SuccessArgs e)
        {
            d("Update successful");
            AddWordToRegistry(UpdateSucceeded, 1);
            AddWordToRegistry(UpdateFailed, 0);
        }

        static void m_auBackEnd_UpdateFailed(object sender, FailArgs e)
        {
            d("Update Failed: " + e.ErrorMessage);
            AddWordToRegistry(UpdateFailed, 1);
            AddWordToRegistry(UpdateSucceeded, 0);
        }

        /// <summary>
        /// After each signal the thread waits half a second, then polls once a second while the
        /// backend is still Checking before calling InstallNow. Exceptions are swallowed and the
        /// loop goes back to waiting.
        /// </summary>
        static void InstallNowLoop()
        {
            while (true)
            {
                m_sync.WaitOne();

                Thread.Sleep(500);

                while (m_auBackEnd.UpdateStepOn == UpdateStepOn.Checking)
                {
                    d("Wating for checking to finish...");
                    Thread.Sleep(1000);
                }

                try
                {
                    d("Going on with InstallNow()...");
                    m_auBackEnd.InstallNow();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Polls AllowUpdate once a second and acts only when the previous reading was 0 and the
        /// current one is 1. The readings 0,1,1,0,1 fire on the second and fifth polls, and a
        /// reading of 2 followed by 1 does not fire.
        /// </summary>
        static void AllowUpdateChecker()
        {
            Thread.Sleep(10);
            int lastallowUpdate=0;
            while (true)
            {
                int allowUpdate = GetWordFromRegistry(AllowUpdate);

                if (allowUpdate == 1 && lastallowUpdate == 0)
                {
                    if (m_UseWyUpdate)
                    {
                        d("Installing now!");
                        // AboutToUpdate is raised synchronously on this polling thread with a null
                        // sender, and it completes before the install thread is signalled.
                        if (AboutToUpdate != null)
                        {
                            AboutToUpdate(null, new EventArgs());
                        }

                        m_sync.Set();
                    }
                    else
                    {
                        if (UserAcceptedToUpdate != null)
                            UserAcceptedToUpdate(null, new EventArgs());
                    }
                }
                lastallowUpdate = allowUpdate;
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Every half second, writes the backend's step to UpdateStep as text, rewriting it even
        /// when unchanged. Idle, available, downloaded and any other step write "". Nothing is
        /// written until the UpdateChecker thread has created the backend.
        /// </summary>
        static void UpdateStepUpdater()
        {
            while (true)
            {
                if (m_auBackEnd != null)
                {
                    switch (m_auBackEnd.UpdateStepOn)
                    {
                        case UpdateStepOn.Checking:
                            AddStringToRegistry(UpdateStep, "CHECKING...");
                            break;
                        case UpdateStepOn.DownloadingUpdate:
                            AddStringToRegistry(UpdateStep, "DOWNLOADING...");
                            break;
                        case UpdateStepOn.ExtractingUpdate:
                            AddStringToRegistry(UpdateStep, "EXTRACTING...");
                            break;
                        case UpdateStepOn.Nothing:
                        case UpdateStepOn.UpdateAvailable:
                        case UpdateStepOn.UpdateDownloaded:
                            AddStringToRegistry(UpdateStep, "");
                            break;
                        default:
                            AddStringToRegistry(UpdateStep, "");
                            break;
                    }
                }
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Unlike the public announcement, the required version here is not raised to a minimum:
        /// notes without the marker line store 0.0.0.0. The notes are converted to CRLF line
        /// endings before storing.
        /// </summary>
        static void m_auBackEnd_UpdateAvailable(object sender, EventArgs e)
        {
            d("Update Available - wating for user action");
            AddWordToRegistry(CheckFailed, 0);
            Version v = ExtractRequiredValrerenVersion(m_auBackEnd.Changes);
            AnnounceUpdateAvailable_Private(new Version(m_auBackEnd.Version), EnsureCRNL(m_auBackEnd.Changes), v);
        }

        /// <summary>
        /// Since m_udt is always DoNothing, the install thread is signalled at once. The other
        /// branches announce a downloaded update, with notes left unconverted, or signal only when
        /// the step is UpdateReadyToInstall.
        /// </summary>
        static void m_auBackEnd_ReadyToBeInstalled(object sender, EventArgs e)
        {
            d("ReadyToBeInstalled:  " + m_auBackEnd.UpdateStepOn.ToString());
            switch (m_udt)
            {
                case UpdateType.Automatic:
                    m_sync.Set();
                    break;
                case UpdateType.CheckAndDownload:
                    if (m_auBackEnd.UpdateStepOn == UpdateStepOn.UpdateDownloaded)
                    {
                        Version v = ExtractRequiredValrerenVersion(m_auBackEnd.Changes);
                        AnnounceUpdateAvailable_Private(new Version(m_auBackEnd.Version), m_auBackEnd.Changes, v);
                    }
                    else if (m_auBackEnd.UpdateStepOn == UpdateStepOn.UpdateReadyToInstall)
                        m_sync.Set();
                    break;
                case UpdateType.OnlyCheck:
                    if (m_auBackEnd.UpdateStepOn == UpdateStepOn.UpdateReadyToInstall)
                        m_sync.Set();
                    break;
                case UpdateType.DoNothing:
                    m_sync.Set();
                    break;
            }
        }

        /// <summary>
        /// Text already containing any "\r\n" is returned unchanged. Otherwise every lone '\r'
        /// becomes "\r\n", and if there is none, every '\n' does: "a\rb\nc" gives "a\r\nb\nc".
        /// </summary>
        private static string EnsureCRNL(string text)
        {
            string NewText = text;
            if (!text.Contains("\r\n"))
            {
                if (text.Contains("\r"))
                    NewText = text.Replace("\r", "\r\n");
                else if (text.Contains("\n"))
                    NewText = text.Replace("\n", "\r\n");
            }
            return NewText;
        }
    }
}
