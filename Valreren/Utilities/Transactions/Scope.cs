using System;

namespace Valreren.Utilities.Transactions
{
    /// <summary>
    /// The scope of type T that is open on this thread, or null outside one.
    /// </summary>
    public static class Scope<T> where T : class
    {
        [ThreadStatic]
        private static T current_;

        public static T Current
        {
            get { return current_; }
            internal set { current_ = value; }
        }
    }

    public static class ScopeHelper
    {
        public delegate void ScopeHandler();

        /// <summary>
        /// Runs the handler inside a new scope of T and hands the scope to onExit when the handler
        /// has run, also when it throws. With joinOuterScope, a handler called inside an open scope
        /// of T adds to that one, which the outer call hands on.
        /// </summary>
        public static void EnterScope<T>(ScopeHandler scopeHandler, Action<T> onExit, bool joinOuterScope)
            where T : class, new()
        {
            T outer = Scope<T>.Current;
            if (joinOuterScope && outer != null)
            {
                scopeHandler();
                return;
            }

            T scope = new T();
            Scope<T>.Current = scope;
            try
            {
                scopeHandler();
            }
            finally
            {
                Scope<T>.Current = outer;
                onExit(scope);
            }
        }
    }
}
