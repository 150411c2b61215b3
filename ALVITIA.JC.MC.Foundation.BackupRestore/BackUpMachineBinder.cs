using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    /// <summary>
    /// Lets ReadBackup build only the types SerializeMe writes for a BackUpMachine; any other type in the file is refused.
    /// </summary>
    sealed class BackUpMachineBinder : SerializationBinder
    {
        // The comparer is the one a Dictionary<string, ...> serializes: mscorlib's internal GenericEqualityComparer<string>.
        static readonly Type[] Admitted =
        {
            typeof(BackUpMachine), typeof(Chunk), typeof(FileSpec), typeof(FileTarget), typeof(FolderReference),
            typeof(Dictionary<string, Chunk>), typeof(KeyValuePair<string, Chunk>), typeof(Dictionary<string, FolderReference>), typeof(KeyValuePair<string, FolderReference>),
            typeof(List<FileSpec>), typeof(List<FileTarget>), EqualityComparer<string>.Default.GetType()
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (Array.IndexOf(Admitted, type) < 0) throw new SerializationException("Type not allowed in a backup: " + typeName);
            return type;
        }
    }
}
