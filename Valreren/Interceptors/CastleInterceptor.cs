/*
 * A lazily created singleton Castle DynamicProxy interceptor with no logic of its own: every
 * intercepted call is handed to whatever interceptor is currently stored in
 * CastleInterceptorBase.Instance.
 */
using System;

using Castle.DynamicProxy;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Logging;
using Valreren.Utilities.Reflection;

namespace Valreren.Interceptors {
    [Serializable]
    public class CastleInterceptor : IInterceptor {
        [NonSerialized]
        protected static IInterceptor instance;


        private CastleInterceptor() {
        }

        public static IInterceptor Instance {
            get {
                // Created on first read. Assigning null makes the next read create a fresh one.
                instance = instance ?? new CastleInterceptor();
                return instance;
            }
            set { instance = value; }
        }

        public void Intercept(IInvocation invocation) {
            // CastleInterceptorBase.Instance must be assigned before the first intercepted call.
            CastleInterceptorBase.Instance.Intercept(invocation);
        }
    }
}
