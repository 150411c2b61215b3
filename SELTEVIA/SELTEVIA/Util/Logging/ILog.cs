using System;

namespace SELTEVIA.Util.Logging {
    /// <summary>
    /// A named logger. Each call writes one entry at its level, with an optional exception.
    /// </summary>
    public interface ILog {
        void Debug(string message, Exception exception = null);
        void Info(string message, Exception exception = null);
        void Warning(string message, Exception exception = null);
        void Error(string message, Exception exception = null);
        void Fatal(string message, Exception exception = null);
    }
}
