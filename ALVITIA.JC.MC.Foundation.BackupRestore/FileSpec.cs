using System;
using System.Collections.Generic;
using System.IO;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// A file mask in a folder below a reference folder, included in or excluded from its chunk.
    /// </summary>
    [Serializable]
    public class FileSpec
    {
        public FileSpec(Chunk chunk, FolderReference reference, string targetPath, string fileMask, bool recursive, bool exclude)
        {
            Reference = reference;
            TargetPath = targetPath;
            FileMask = fileMask;
            Recursive = recursive;
            Exclude = exclude;
            chunk.FileSpecs.Add(this);
        }

        public FolderReference Reference { get; private set; }
        public string TargetPath { get; private set; }
        public string FileMask { get; private set; }
        public bool Recursive { get; private set; }
        public bool Exclude { get; private set; }

        public IEnumerable<FileTarget> FindFiles()
        {
            string folder = Path.Combine(Reference.ReferencePath, TargetPath);
            if (!Directory.Exists(folder)) yield break;
            foreach (string file in Directory.GetFiles(folder, FileMask, Recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                yield return new FileTarget(Reference, file.SubtractPath(Reference.ReferencePath));
            }
        }
    }
}
