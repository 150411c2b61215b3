/*
 * Compresses one source file into a destination archive by running zip.exe from the
 * GlobalMonitoring folder under the application base directory, with its window hidden. Zip waits
 * for the process to exit before returning. Any exception is passed to ExceptionHelper instead of
 * being rethrown.
 */
using System;
using System.IO;
using System.Diagnostics;
using Valreren.Utilities.Logging;
using Valreren.Utilities.Exceptions;

namespace Valreren.GlobalMonitoring
{
    public class FileZipper
    {
        public static void Zip(string sourceFile, string destinationFile)
        {
            try
            {
                // The zip flags are -q for quiet output, -9 for best compression and -j to store
                // the file without its folder path.
                string arguments = "-q -9 -j \"" + StripQuotes(destinationFile) + "\" \"" + StripQuotes(sourceFile) + "\"";
                string location = AppDomain.CurrentDomain.BaseDirectory;

                Process proc = new Process();
                proc.StartInfo.FileName = Path.Combine(location, "GlobalMonitoring\\zip.exe");
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.ErrorDialog = false;
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                proc.Start();
                proc.WaitForExit();
                proc.Dispose();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex, ValreRenCategory.GMSfileProcessing);
            }
        }

        // File paths cannot contain quotes, so any quote would only break out of the quoted argument.
        private static string StripQuotes(string path)
        {
            // A null path is returned unchanged; for example, C:\a"b.txt becomes C:\ab.txt.
            return path == null ? path : path.Replace("\"", "");
        }
    }
}
