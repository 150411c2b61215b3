/*
 * Exception BackUpMachine throws for invalid setup, inaccessible paths, insufficient space and
 * cancellation, optionally wrapping the underlying cause.
 */
using System;

namespace ALVITIA.JC.MC.Foundation.BackupRestore
{
    public class BackupException : Exception
    {
        public BackupException(string message)
            : base(message)
        {
        }

        public BackupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
