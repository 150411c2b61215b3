using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ValrerenTimeHandling;
using Valreren.Utilities.Logging;
using Valreren.Business.Broker;
using Valreren.Utilities.Exceptions;

namespace Valreren.GlobalMonitoring
{
    /// <summary>
    /// Chooses the next export file name of the form VALREREN.NNN in the export folder. It returns ""
    /// on failure.
    /// </summary>
    public class FileSelector
    {
        /// <summary>
        /// When this is non-empty, it replaces the configured export folder.
        /// </summary>
        static string m_TestHomeDir = "";


        public static string HomeDir
        {
            get
            {
                // An empty test directory means the folder is read from the system settings on
                // every access.
                if (m_TestHomeDir != "")
                    return m_TestHomeDir;

                return Valreren.Business.Broker.SystemSettingsBroker.BusinessInstance.Settings.GALDALORExportParams.GALDALORExportFileFolder;
            }
        }

        public static void SetTestHomeDir(String folderName)
        {
            m_TestHomeDir = folderName;
            if (! Directory.Exists(folderName))
                Directory.CreateDirectory(folderName);
        }

        private static bool IsDigit(char c)
        {
            return c == '0' || c == '1' || c == '2' || c == '3' || c == '4' || 
                   c == '5' || c == '6' || c == '7' || c == '8' || c == '9';
        }

        /// <summary>
        /// An empty string counts as a number here. Callers must exclude it themselves.
        /// </summary>
        private static bool IsNumber(string s)
        {
            bool isValidNumber = true;
            for (int i = 0; i < s.Length; i++)
                if (!IsDigit(s[i]))
                    isValidNumber = false;
            return isValidNumber;
        }

        // Apparently, DeleteFile sometimes fails (it throws an exception or returns false) even though the deletion was successful.
        // This function takes that into account. It tries to delete the file up to 3 times. After each unsuccessful attempts it checks
        // if the file is deleted, and if not it tries again after half a second.
        // Returns true if the file was deleted, false if not.
        private static bool DeleteFile(string fileToDelete)
        {
            // Three attempts with 500 ms pauses between them, so about one second at most.
            const int MAX_RETRIES = 3; // this gives us a maximum time of about 1 second when it is not possible to delete the file.

            bool fileDeleted = false;

            int retryCount = 0;
            do
            {
                try
                {
                    retryCount++;
                    File.Delete(fileToDelete);
                }
                catch (IOException)
                {
                    // Only IO errors, such as a file that is still locked, are worth retrying.
                    if (retryCount < MAX_RETRIES)
                        Thread.Sleep(500);
                }
                catch (Exception)
                {
                    retryCount = MAX_RETRIES; // no point in trying again
                }
                finally
                {
                    // Success is judged by whether the file still exists, not by whether Delete
                    // threw. A missing file counts as deleted.
                    fileDeleted = !File.Exists(fileToDelete);
                }
            } while ((retryCount < MAX_RETRIES) && (!fileDeleted));

            return fileDeleted;
        }

        private static string MakeGALDALORFileName(int i)
        {
            string s = i.ToString();
            // The number is padded to three digits, for example 7 becomes "007" and 42 becomes
            // "042".
            while (s.Length < 3)
                s = "0" + s;

            return Path.Combine(HomeDir, "VALREREN." + s);
        }

        public static string GetNextGALDALORFileName()
        {
            string result = "";

            try
            {
                // The ??? pattern also matches shorter or non-numeric extensions, which the loop
                // below filters out.
                string[] fileNames = Directory.GetFiles(FileSelector.HomeDir, "VALREREN.???");

                List<string> usedGaldalorExtensions = new List<string>();
                // The file with the oldest write time is the one to overwrite when all numbers are used.
                string lastModifiedFileLastUsedNumber = "";
                // Before the first file this value is only a placeholder, because the empty-name
                // check forces the first match to be taken.
                DateTime lastModifiedFileLastUsedNumberTime = ValrerenTime.UtcNow;

                // Iterate over file list
                for (int i = 0; i < fileNames.Length; i++)
                {
                    
                    string ext = Path.GetExtension(fileNames[i]);
                    if (ext.Length > 0)
                        ext = ext.Remove(0, 1);
                    // 000 is never used, so the valid numbers are 001 to 999, giving 999 in total.
                    if (IsNumber(ext) && (ext != "000"))
                    {
                        DateTime lastModified = File.GetLastWriteTimeUtc(fileNames[i]);
                        if (lastModifiedFileLastUsedNumber == "" || lastModified < lastModifiedFileLastUsedNumberTime)
                        {
                            lastModifiedFileLastUsedNumber = fileNames[i];
                            lastModifiedFileLastUsedNumberTime = lastModified;
                        }
                        usedGaldalorExtensions.Add(ext);
                    }
                }
                // If all numbers are used, overwrite the oldest file,
                // otherwise sort the file name list and select next free number.
                if (usedGaldalorExtensions.Count == 999)
                {
                    if (DeleteFile(lastModifiedFileLastUsedNumber))
                        result = lastModifiedFileLastUsedNumber;
                }
                else
                {
                    
                    // The string sort equals numeric order only because every extension has
                    // exactly three digits.
                    usedGaldalorExtensions.Sort(); // String sort, not numeric sort.

                    for (int i = 0; i < usedGaldalorExtensions.Count; i++)
                    {
                        int nextFileExtensionNat = Int32.Parse(usedGaldalorExtensions[i]);
                        // The first gap gives the number. For example, with 001, 002 and 004
                        // present, index 2 holds 4, so 003 is chosen.
                        if (nextFileExtensionNat != i + 1)
                        {
                            result = MakeGALDALORFileName(i + 1);
                            break;
                        }
                    }
                    // With no gap the next number follows the highest. An empty folder gives 001.
                    if (result == "")
                        result = MakeGALDALORFileName(usedGaldalorExtensions.Count + 1);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and "" is returned instead of throwing.
                ExceptionHelper.HandleException(ex, ValreRenCategory.GMSfileProcessing);
                return "";
            }
            return result;
        }
    }
}
