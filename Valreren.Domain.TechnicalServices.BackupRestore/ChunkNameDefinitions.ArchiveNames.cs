/*
 * Maps each chunk kind to the fixed name it carries inside an archive and to the initials used in
 * backup file names, and maps archive names back to the enum. The static constructor fills the
 * forward table from AllDefinedChunks and derives the reverse table from it. The BackupChunks and
 * ExportChunks overloads cast to AllDefinedChunks, so they rely on all three enums sharing numeric
 * values.
 */
using System;
using System.Collections.Generic;
using ALVITIA.JC.MC.Foundation.BackupRestore;

namespace Valreren.Domain.TechnicalServices.BackupRestore
{
    static class ChunkNameDefinitions
    {
        private static Dictionary<AllDefinedChunks, string> m_ChunkDefinitions;
        private static Dictionary<string, uint> m_ChunkIDsByName;

        /// <summary>
        /// Every AllDefinedChunks member needs an entry in the first table. The loop's indexer
        /// throws for a missing one, and Add throws if two members share a name. Either failure
        /// surfaces as a TypeInitializationException on first use of the class.
        /// </summary>
        static ChunkNameDefinitions()
        {
            m_ChunkDefinitions = new Dictionary<AllDefinedChunks, string>();
            m_ChunkDefinitions.Add(AllDefinedChunks.SystemData, "-System_operating_data-");            
            m_ChunkDefinitions.Add(AllDefinedChunks.ContainerLogFiles, "-Container_log_files-");
            m_ChunkDefinitions.Add(AllDefinedChunks.DebugLogFiles, "-Debug_log_files-");


            m_ChunkDefinitions.Add(AllDefinedChunks.ValrerenSettings, "Valreren_basic_settings");
            m_ChunkDefinitions.Add(AllDefinedChunks.AlarmSettings, "Alarm_settings");
            m_ChunkDefinitions.Add(AllDefinedChunks.ContainerPlan, "Container_plan");
            m_ChunkDefinitions.Add(AllDefinedChunks.ContainerLists, "Stowage_instructions_and_lists");
            m_ChunkDefinitions.Add(AllDefinedChunks.UserRoles, "User_roles");
            m_ChunkDefinitions.Add(AllDefinedChunks.UserAccounts, "User_accounts");

            m_ChunkIDsByName = new Dictionary<string, uint>();
            foreach (AllDefinedChunks dc in Enum.GetValues(typeof(AllDefinedChunks)))
            {
                m_ChunkIDsByName.Add(m_ChunkDefinitions[dc], (uint)dc);
            }
        }

        /// <summary>
        /// Returns the archive name for a backup chunk, or an empty string when the cast value has
        /// no entry.
        /// </summary>
        public static string GetChunkUniqueName(BackupChunks chunk)
        {
            string ret = "";
            if (m_ChunkDefinitions.ContainsKey((AllDefinedChunks)chunk)) ret = m_ChunkDefinitions[(AllDefinedChunks)chunk];
            return ret;
        }
        public static string GetChunkUniqueName(ExportChunks chunk)
        {
            string ret = "";
            if (m_ChunkDefinitions.ContainsKey((AllDefinedChunks)chunk)) ret = m_ChunkDefinitions[(AllDefinedChunks)chunk];
            return ret;
        }
        /// <summary>
        /// Only the three backup chunks have initials here; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetChunkInitials(BackupChunks bc)
        {
            switch ((AllDefinedChunks)bc)
            {
                case AllDefinedChunks.DebugLogFiles:
                    return "D";

                case AllDefinedChunks.ContainerLogFiles:
                    return "L";

                case AllDefinedChunks.SystemData:
                    return "S";

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Gives two-letter initials for export chunks; a value outside the six listed members
        /// throws.
        /// </summary>
        public static string GetChunkInitials(ExportChunks ec)
        {
            switch(ec)
            {
                case ExportChunks.AlarmSettings:
                    return "AS";

                case ExportChunks.ContainerPlan:
                    return "CP";

                case ExportChunks.ContainerLists:
                    return "CL";

                case ExportChunks.ValrerenSettings:
                    return "RS";

                case ExportChunks.UserAccounts:
                    return "UA";

                case ExportChunks.UserRoles:
                    return "UR";

            default:
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Dispatches to the backup or export overload by category; for example, ContainerLogFiles
        /// gives "L" and UserRoles gives "UR".
        /// </summary>
        public static string GetChunkInitials(AllDefinedChunks bc)
        {
            if (ChunkIsBackupChunk(bc)) return GetChunkInitials((BackupChunks)bc);
            return GetChunkInitials((ExportChunks)bc);
        }

        public static bool ChunkIsBackupChunk(AllDefinedChunks dc)
        {
            switch(dc)
            {
                case AllDefinedChunks.DebugLogFiles:
                case AllDefinedChunks.ContainerLogFiles:
                case AllDefinedChunks.SystemData:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Looks up the enum from an archive name. On an unknown name it returns false and still
        /// sets v to SystemData, so callers must test the result before using v.
        /// </summary>
        public static bool GetChunkEnumValue(string uniqueName, out AllDefinedChunks v)
        {
            AllDefinedChunks ret = AllDefinedChunks.SystemData;
            bool b = m_ChunkIDsByName.ContainsKey(uniqueName);
            if (b)
            {
                ret = (AllDefinedChunks)m_ChunkIDsByName[uniqueName];
            }
            v = ret;
            return b;
        }
    }
}
