using System;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// A named root folder; targets are stored relative to it, so a restore can point it elsewhere.
    /// </summary>
    [Serializable]
    public class FolderReference
    {
        public FolderReference(string referenceName, string referencePath)
        {
            ReferenceName = referenceName;
            ReferencePath = referencePath;
        }

        public string ReferenceName { get; private set; }
        public string ReferencePath { get; set; }
    }
}
