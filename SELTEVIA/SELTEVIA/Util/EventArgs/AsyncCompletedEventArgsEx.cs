using System;
using System.ComponentModel;

namespace SELTEVIA.Util.EventArgs {
    /// <summary>
    /// Completion of an asynchronous operation that has a result.
    /// </summary>
    public class AsyncCompletedEventArgsEx<T> : AsyncCompletedEventArgs {
        private readonly T m_result;

        public AsyncCompletedEventArgsEx(Exception error, bool cancelled, object userState, T result)
            : base(error, cancelled, userState) {
            m_result = result;
        }

        /// <summary>
        /// The result; throws the operation's error when it failed or was cancelled.
        /// </summary>
        public T Result {
            get {
                RaiseExceptionIfNecessary();
                return m_result;
            }
        }
    }
}
