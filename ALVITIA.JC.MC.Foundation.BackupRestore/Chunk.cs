using System;
using System.Collections.Generic;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// A named part of a backup: its file specifications and the files they matched at backup time.
    /// </summary>
    [Serializable]
    public class Chunk
    {
        public Chunk(string chunkName)
        {
            ChunkName = chunkName;
            FileSpecs = new List<FileSpec>();
            FilesToProcess = new List<FileTarget>();
        }

        public string ChunkName { get; private set; }
        public List<FileSpec> FileSpecs { get; private set; }
        public List<FileTarget> FilesToProcess { get; private set; }

        /// <summary>
        /// The files of the include specifications, less those of the exclude specifications.
        /// </summary>
        public void CalcFileTargets()
        {
            Dictionary<string, FileTarget> targets = new Dictionary<string, FileTarget>();
            foreach (FileSpec spec in FileSpecs)
            {
                if (spec.Exclude) continue;
                foreach (FileTarget ft in spec.FindFiles()) targets[ft.FileNameAbsolute] = ft;
            }
            foreach (FileSpec spec in FileSpecs)
            {
                if (!spec.Exclude) continue;
                foreach (FileTarget ft in spec.FindFiles()) targets.Remove(ft.FileNameAbsolute);
            }
            FilesToProcess = new List<FileTarget>(targets.Values);
        }
    }
}
