using System;
using Microsoft.Win32;

namespace OS_Info
{
    /// <summary>
    /// Facts about this PC that the applications ask for.
    /// </summary>
    public static class Environment_
    {
        public static string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        /// <summary>
        /// True when ActiveSync (Windows CE Services), which connects the handheld, is installed.
        /// </summary>
        public static bool ActiveSyncInstalled()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows CE Services"))
                return key != null;
        }
    }
}
