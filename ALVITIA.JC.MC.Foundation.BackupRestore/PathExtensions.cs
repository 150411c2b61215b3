using System;
using System.IO;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    public static class PathExtensions
    {
        static readonly char[] Separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };

        public static bool IsAbsolute(string path)
        {
            return Path.IsPathRooted(path);
        }

        public static bool IsPathRelative(string path)
        {
            return !Path.IsPathRooted(path);
        }

        public static bool ContainsWildCards(string path)
        {
            return path.IndexOfAny(new char[] { '*', '?' }) >= 0;
        }

        public static string GetDrive(string path)
        {
            return Path.GetPathRoot(path);
        }

        /// <summary>
        /// The part of path below basePath; path itself when it does not lie below basePath.
        /// </summary>
        public static string SubtractPath(this string path, string basePath)
        {
            string b = basePath.TrimEnd(Separators);
            if (path.StartsWith(b, StringComparison.OrdinalIgnoreCase) && path.Length > b.Length && Array.IndexOf(Separators, path[b.Length]) >= 0)
                return path.Substring(b.Length + 1);
            return path;
        }

        /// <summary>
        /// A file name with wildcards allowed, and no folder part or other invalid characters.
        /// </summary>
        public static bool FileMaskValid(this string mask)
        {
            if (string.IsNullOrEmpty(mask) || mask.IndexOfAny(Separators) >= 0) return false;
            foreach (char c in mask) if (c != '*' && c != '?' && Array.IndexOf(Path.GetInvalidFileNameChars(), c) >= 0) return false;
            return true;
        }
    }
}
