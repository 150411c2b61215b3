/*
 * Remembers the last planning-data file imported from local disk, plus an index that goes with it,
 * and keeps both as two lines of a text file in the user's local application data folder. One
 * private instance holds this state for all the static members. The state is loaded lazily on the
 * first GetLastReadFile call and written back only when an existing file with a changed path or
 * index is saved. Failed reads fall back to an empty path and index 0, and failed writes are
 * ignored.
 */
using System;
using System.IO;
using OS_Info;

namespace BelnoRen.Views.PlanningDataView
{
    public class PlanningDataLocalFileImportHandler
    {
        private static PlanningDataLocalFileImportHandler m_Instance = new PlanningDataLocalFileImportHandler();
        private readonly string m_LastImportParametersFolder;
        private readonly string m_LastImportParametersFile;
        /// <summary>
        /// Null means not yet loaded; after LoadLastReadFile it is never null, so the file is read
        /// at most once.
        /// </summary>
        private string m_LastReadFileLocally = null;
        /// <summary>
        /// Stays -1 until a load or save runs, because the LastUsedIndex getter does not trigger
        /// loading.
        /// </summary>
        private int m_LastUsedIndex = -1;

        private PlanningDataLocalFileImportHandler()
        {
            m_LastImportParametersFolder = Path.Combine(Environment_.GetFolderPath(Environment
                                                                                 .SpecialFolder
                                                                                 .LocalApplicationData),
                                                        "VALREREN6");
            m_LastImportParametersFile = Path.Combine(m_LastImportParametersFolder, "LastImportParameters.txt");
        }

        public static string GetLastReadFile(string lastReportedFile)
        {
            if (m_Instance.m_LastReadFileLocally == null) m_Instance.LoadLastReadFile();
            // A reported file that still exists wins; the remembered path is returned without
            // checking that it exists.
            if (File.Exists(lastReportedFile)) return lastReportedFile;
            return m_Instance.m_LastReadFileLocally;
        }

        public static int LastUsedIndex
        {
            get { return m_Instance.m_LastUsedIndex; }
        }

        public static bool IsThisFileAccessibleToUser(string fullPath)
        {
            if (String.IsNullOrWhiteSpace(fullPath)) return false;
            string rootPath = Path.GetPathRoot(fullPath);
            if (String.IsNullOrWhiteSpace(rootPath)) return false;
            // DriveInfo does not accept UNC roots such as \\server\share, so those are checked as
            // directories instead.
            if (rootPath.StartsWith(@"\\")) return Directory.Exists(rootPath);
            var driveInfo = new DriveInfo(rootPath);
            return driveInfo.IsReady;
        }

        public static void SaveLastReadFile(string lastReadFile, int lastUsedIndex)
        {
            if (!File.Exists(lastReadFile)) return;
            // Avoids rewriting the file when neither the path nor the index changed.
            if (String.Equals(m_Instance.m_LastReadFileLocally, lastReadFile) && m_Instance.m_LastUsedIndex == lastUsedIndex)
                return;
            m_Instance.m_LastReadFileLocally = lastReadFile;
            m_Instance.m_LastUsedIndex = lastUsedIndex;
            m_Instance.SaveLastReadFile();
        }

        private void LoadLastReadFile()
        {
            try
            {
                // A missing file, fewer than two lines or a non-integer second line all end up in
                // the catch.
                var lines = File.ReadAllLines(m_LastImportParametersFile);
                m_LastReadFileLocally = lines[0];
                m_LastUsedIndex = Int32.Parse(lines[1]);
            }
            catch (Exception)
            {
                m_LastReadFileLocally = string.Empty;
                m_LastUsedIndex = 0;
            }
        }

        private void SaveLastReadFile()
        {
            try
            {
                if (!Directory.Exists(m_LastImportParametersFolder)) Directory.CreateDirectory(m_LastImportParametersFolder);
                // Line order must match LoadLastReadFile: path first, then index.
                var contents = new []{m_LastReadFileLocally, m_LastUsedIndex.ToString()};
                File.WriteAllLines(m_LastImportParametersFile, contents);
            }
            catch (Exception)
            {
                //Could not write file
            }
        }
    }
}
