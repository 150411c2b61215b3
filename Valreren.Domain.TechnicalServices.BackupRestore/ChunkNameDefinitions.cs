/*
 * Builds a table, once per process, that maps each chunk number to a unique name, a display name
 * and initials, and answers lookups against it. The static constructor walks BackupChunks and then
 * ExportChunks, and requires each value to be defined in AllDefinedChunks and to have its own case
 * in the switch. It then checks the reverse: every AllDefinedChunks value must belong to one of
 * the other two enums. Any mismatch throws from the type initializer, so every later use of the
 * class fails with TypeInitializationException. All lookups index the one dictionary by the enum's
 * integer value, so the three enums must share their numbering.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Domain.TechnicalServices.BackupRestore
{
    [Serializable]
    public static class ChunkNameDefinitions
    {
        /// <summary>
        /// Keyed by the integer value of the chunk enum. If a BackupChunks value and an
        /// ExportChunks value shared a number, Add would throw ArgumentException during static
        /// construction.
        /// </summary>
        private static Dictionary<int, ChunkNameDefinition> m_ChunkNames;

        /// <summary>
        /// Holds the three names for one chunk. The private setters mean an entry cannot change
        /// after the constructor builds it.
        /// </summary>
        private class ChunkNameDefinition
        {
            public int ChunkNo { get; private set; }
            public string UniqueName { get; private set; }
            public string DisplayName { get; private set; }
            public string Initials { get; private set; }

            public ChunkNameDefinition(int chunkNo, string uniqueName, string displayName, string initials)
            {
                this.ChunkNo = chunkNo;
                this.UniqueName = uniqueName;
                this.DisplayName = displayName;
                this.Initials = initials;
            }
        }

        static ChunkNameDefinitions()
        {
            m_ChunkNames = new Dictionary<int, ChunkNameDefinition>();

            foreach (BackupChunks backupChunk in Enum.GetValues(typeof(BackupChunks)))
            {
                int no = (int)backupChunk;
                // The number must also name an AllDefinedChunks member, because GetChunkEnumValue
                // later casts stored keys to that enum.
                if (!Enum.IsDefined(typeof(AllDefinedChunks), no))
                    throw new ArgumentOutOfRangeException();
                // A BackupChunks member added without a matching case here reaches the default
                // branch and stops static construction.
                switch (backupChunk)
                {
                    case BackupChunks.SystemData:
                        ChunkNameDefinition systemData = new ChunkNameDefinition(no, "System Data", "Basic System Data", "S");
                        m_ChunkNames.Add(no, systemData);
                        break;
                    case BackupChunks.ContainerLogFiles:
                        ChunkNameDefinition containerLogFile = new ChunkNameDefinition(no, "Container Log Files", "Container Log Files", "L");
                        m_ChunkNames.Add(no, containerLogFile);
                        break;
                    case BackupChunks.DebugLogFiles:
                        ChunkNameDefinition debugLogFile = new ChunkNameDefinition(no, "Debug Log Files", "Debug Log Files", "D");
                        m_ChunkNames.Add(no, debugLogFile);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            foreach (ExportChunks exportChunk in Enum.GetValues(typeof(ExportChunks)))
            {
                int no = (int)exportChunk;
                if (!Enum.IsDefined(typeof(AllDefinedChunks), no))
                    throw new ArgumentOutOfRangeException();
                // Same rules as the backup loop. A new ExportChunks member needs both a case here
                // and a matching AllDefinedChunks value.
                switch (exportChunk)
                {
                    case ExportChunks.ValrerenSettings:
                        ChunkNameDefinition valrerenSettings = new ChunkNameDefinition(no, "VALREREN Settings", "Settings decided in VALREREN Setup", "R");
                        m_ChunkNames.Add(no, valrerenSettings);
                        break;
                    case ExportChunks.AlarmSettings:
                        ChunkNameDefinition alarmSettings = new ChunkNameDefinition(no, "Alarm Settings", "Alarm priority and category settings", "A");
                        m_ChunkNames.Add(no, alarmSettings);
                        break;
                    case ExportChunks.ContainerPlan:
                        ChunkNameDefinition containerPlan = new ChunkNameDefinition(no, "Container Plan", "Container Plan definition", "P");
                        m_ChunkNames.Add(no, containerPlan);
                        break;
                    case ExportChunks.ContainerLists:
                        ChunkNameDefinition customContainerLists = new ChunkNameDefinition(no, "Custom Container Lists", "Custom Container Lists", "C");
                        m_ChunkNames.Add(no, customContainerLists);
                        break;
                    case ExportChunks.UserRoles:
                        // Initials are not always a single letter. "Ur" and "Ua" tell the two user
                        // chunks apart, which would otherwise share "U".
                        ChunkNameDefinition userRoles = new ChunkNameDefinition(no, "User Roles", "User role definitions", "Ur");
                        m_ChunkNames.Add(no, userRoles);
                        break;
                    case ExportChunks.UserAccounts:
                        ChunkNameDefinition userAccounts = new ChunkNameDefinition(no, "User Accounts", "User account definitions", "Ua");
                        m_ChunkNames.Add(no, userAccounts);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Reverse check: after the two loops, no AllDefinedChunks value may lie outside
            // BackupChunks and ExportChunks. This guarantees every AllDefinedChunks lookup finds
            // an entry.
            foreach (AllDefinedChunks allDefinedChunk in Enum.GetValues(typeof(AllDefinedChunks)))
            {
                int no = (int)allDefinedChunk;
                if (!Enum.IsDefined(typeof(BackupChunks), no) && !Enum.IsDefined(typeof(ExportChunks), no))
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A declared member always has an entry. An undeclared value cast from an int throws
        /// KeyNotFoundException from the indexer.
        /// </summary>
        public static string GetChunkUniqueName(BackupChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].UniqueName;
        }

        public static string GetChunkUniqueName(ExportChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].UniqueName;
        }

        public static string GetChunkUniqueName(AllDefinedChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].UniqueName;
        }

        public static string GetChunkDisplayName(BackupChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].DisplayName;
        }

        public static string GetChunkDisplayName(ExportChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].DisplayName;
        }

        public static string GetChunkDisplayName(AllDefinedChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].DisplayName;
        }

        public static string GetChunkInitials(BackupChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].Initials;
        }

        public static string GetChunkInitials(ExportChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].Initials;
        }

        public static string GetChunkInitials(AllDefinedChunks chunk)
        {
            int no = (int)chunk;
            return m_ChunkNames[no].Initials;
        }

        /// <summary>
        /// Takes a raw chunk number. Any number with no entry, for example one read from damaged
        /// input, throws KeyNotFoundException rather than returning null.
        /// </summary>
        internal static string GetChunkUniqueName(int chunkNo)
        {
            return m_ChunkNames[chunkNo].UniqueName;
        }

        /// <summary>
        /// Reverse lookup by a linear scan of all entries. string.Equals is ordinal and
        /// case-sensitive, so "system data" does not match "System Data". A null name matches
        /// nothing and returns false.
        /// </summary>
        internal static bool GetChunkEnumValue(string uniqueName, out AllDefinedChunks chunk)
        {
            // The out parameter must be assigned on every path. SystemData here is only a
            // placeholder, so callers must test the return value before using it.
            chunk = AllDefinedChunks.SystemData;

            foreach (KeyValuePair<int, ChunkNameDefinition> pair in m_ChunkNames)
            {
                if (pair.Value.UniqueName.Equals(uniqueName))
                {
                    // The cast is valid because the constructor confirmed every stored key is
                    // defined in AllDefinedChunks. The unique names are all distinct, so at most
                    // one entry can match.
                    chunk = (AllDefinedChunks)pair.Key;
                    return true;
                }
            }

            return false;
        }
    }
}
