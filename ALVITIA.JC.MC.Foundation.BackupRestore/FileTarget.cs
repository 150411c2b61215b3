using System;
using System.IO;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// One file of a chunk, relative to its reference folder.
    /// </summary>
    [Serializable]
    public class FileTarget
    {
        public FileTarget(FolderReference reference, string fileNameRelative)
        {
            Reference = reference;
            FileNameRelative = fileNameRelative;
        }

        public FolderReference Reference { get; private set; }
        public string FileNameRelative { get; private set; }

        public string FileNameAbsolute
        {
            get { return Path.Combine(Reference.ReferencePath, FileNameRelative); }
        }
    }
}
