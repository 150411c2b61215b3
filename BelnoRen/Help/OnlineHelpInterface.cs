/*
 * Maps a form type and control name to a compiled help file and topic, and starts the HTML Help
 * viewer at that topic. The static constructor loads the table from the "Help/Entries"
 * configuration section and builds the help root from MainForm.ExecutingDir, so this class must
 * first be used after MainForm's constructor has set that directory. ShowHelp(Type, string) picks
 * a bookmark. ShowHelp(HelpBookmark) builds the file path through FolderPath, ends any running
 * viewer through CloseOnlineHelp, and then starts a new one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;

using BelnoRen.Configuration;
using Valreren.Utilities.Logging;
using System.Threading;

namespace BelnoRen.Help
{
    public class OnlineHelpInterface
    {
        #region Private Attributes and Methods

        private const string HelpProcessName = "hh";
        private static string Path_HelpSystem;
        private static string defaultCulture;

        /// <summary>
        /// The outer key is the form type. The inner key is the control name, and the empty string
        /// stands for the form as a whole.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, HelpBookmark>> entries;

        #endregion

        public OnlineHelpInterface()
        {
        }

        #region Public Methods

        static OnlineHelpInterface()
        {
            HelpEntriesSectionHandler section = (HelpEntriesSectionHandler)ConfigurationManager.GetSection("Help/Entries");
            entries = section.Entries;
            Path_HelpSystem = MainForm.ExecutingDir + @"\Help";
            defaultCulture = ConfigurationManager.AppSettings.Get("DefaultCulture");
        }

        public static void ShowHelp(Type formType, string controlName)
        {
           Type monitorType = typeof(OnlineHelpInterface);

            // Lookup falls back in order: the control's entry, then the form's "" entry, then the
            // "" entry registered under OnlineHelpInterface itself, and only then a message box.
            // For example, a form with only a "" entry and an unknown control name opens the
            // form-level topic.
            if (HelpDefinedForControl(formType, controlName))
                ShowHelp(entries[formType][controlName]);
            else if (HelpDefinedForForm(formType))
                ShowHelp(entries[formType][""]);
            else if (HelpDefinedForForm(monitorType))
                ShowHelp(entries[monitorType][""]);
            else
                MessageBox.Show("No help defined");
            
        }

        public static void ShowHelp(HelpBookmark bookmark)
        {
            string culture;
            string fileName = FolderPath(out culture) + bookmark.HelpFileName + ".chm";
            
            // This throws before any viewer is killed, so a missing file leaves an open help
            // window in place.
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Help file missing", fileName);

            CloseOnlineHelp();
                
            int entry = (int)bookmark.HelpEntry;

            // The map id is the numeric value of the HelpEntry enum. For example, entry 42 and
            // file "Main" give -mapid 42 "<folder>\Main.chm", with the path in quotes.
            fileName = "-mapid " + entry.ToString() + " \"" + fileName + "\"";

            string parameters = fileName;

            Process.Start("hh.exe", parameters);
        }

        public static void CloseOnlineHelp()
        {
            // Every running process named "hh" is killed, not only one started by ShowHelp. Each
            // kill is awaited by polling HasExited every 100 ms, so the call blocks until all of
            // them have exited.
            Process[] procs = Process.GetProcesses();
            // Close the online help!
            for (var i=0; i<procs.Length;i++)
            {
                Process p = procs[i];
                if (p.ProcessName == HelpProcessName)
                {
                    p.Kill();
                    while (p.HasExited == false)
                        Thread.Sleep(100);
                }
            }


        }

        static string FolderPath(out string culture)
        {
            // The UI culture name, such as "de-DE", selects a subfolder of the help root. If that
            // folder is absent, the configured default culture is used without checking its
            // folder, and a missing file then surfaces as the FileNotFoundException in ShowHelp.
            culture = Thread.CurrentThread.CurrentUICulture.ToString();
            string path = Path_HelpSystem + @"\" + culture;

            if (!Directory.Exists(path))
            {
                path = Path_HelpSystem + @"\" + defaultCulture;
                culture = defaultCulture;
            }                

            return path + @"\";
        }
        #endregion

        #region Public Properties
        public static Dictionary<Type, Dictionary<string, HelpBookmark>> Entries
        {
            get { return entries; }
        }

        #endregion

        #region Public Helper Methods

        public static bool HelpDefinedForForm(Type formType)
        {
            return entries.ContainsKey(formType);
        }
        
        public static bool HelpDefinedForControl(Type formType, string controlName)
        {
            bool defined = false;
            // Both levels are checked, so a later entries[formType][controlName] cannot throw
            // KeyNotFoundException.
            defined = entries.ContainsKey(formType);
            if (!defined)
                return false;
            defined = entries[formType].ContainsKey(controlName);
            return defined;
        }

        #endregion
    }

    /// <summary>
    /// Names a help file by its base name, without folder or ".chm", plus the topic inside it.
    /// ShowHelp adds the culture folder and the extension.
    /// </summary>
    public class HelpBookmark
    {
        string m_helpFileName;
        HelpEntry m_helpEntry;
        public HelpBookmark(string fileName, HelpEntry entry)
        {
            m_helpFileName = fileName;
            m_helpEntry = entry;
        }

        public string HelpFileName
        {
            get { return m_helpFileName; }
            set { m_helpFileName = value; }
        }

        public HelpEntry HelpEntry
        {
            get { return m_helpEntry; }
            set { m_helpEntry = value; }
        }

        public override string ToString()
        {
            return "HB: " + m_helpFileName + ", " + m_helpEntry;
        }
    }
}
