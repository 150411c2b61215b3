/*
 * Carries one progress report from BackUpMachine: the file being handled, a whole-number
 * percentage computed from its step counters, and the phase message.
 */
using System;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    public class BUProgressEventArgs : EventArgs
    {
        public BUProgressEventArgs(string currentFile, int percentCompleted, string message)
        {
            CurrentFile = currentFile;
            PercentCompleted = percentCompleted;
            Message = message;
        }

        public string CurrentFile { get; set; }
        public int PercentCompleted { get; set; }
        public string Message { get; set; }
    }
}
