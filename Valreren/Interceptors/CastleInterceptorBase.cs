/*
 * Base for Castle DynamicProxy interceptors over business objects, supplying helpers that derived
 * classes combine. Current property values are read through the getter on the target's base type,
 * old and new values are compared, and a setter proceeds only when the value actually changes.
 * Another helper finds the interface that declares an intercepted method. A static Instance slot
 * holds the interceptor that CastleInterceptor forwards to, and Create builds derived types even
 * through non-public constructors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using Castle.DynamicProxy;

using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities.Logging;
using Valreren.Utilities.Reflection;

namespace Valreren.Interceptors {
    [Serializable]
    public abstract class CastleInterceptorBase : IInterceptor {
        [NonSerialized]
        private Dictionary<int, bool> ignoreLoggingCache_;

        [NonSerialized]
        protected static IInterceptor instance_;


        protected CastleInterceptorBase() {
        }

        public static T Create<T>() where T : class, IInterceptor {
            // Passing true lets Activator use a non-public parameterless constructor, which is how
            // the protected constructors of derived interceptors are reached.
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        public static IInterceptor Instance {
            get { return instance_; }
            set { instance_ = value; }
        }

        protected Object GetPropertyValue(IInvocation invocation) {
            Type type = invocation.InvocationTarget.GetType();
            Type baseType = type.BaseType;
            MethodInfo baseMethodInfo =
                baseType.GetMethod(invocation.Method.Name.Replace("set_", "get_"));
            // With no such public getter the old value is null, and ValuesDiffer compares the new
            // value against null.
            if (baseMethodInfo == null)
                return null;
            return baseMethodInfo.Invoke(invocation.InvocationTarget, null);
        }

        protected bool ValuesDiffer(object oldValue, object value) {
            // True when either side is non-null and not equal to the other; two nulls give false.
            // E.g. old null and new 5: 5.Equals(null) is false, so they differ.
            bool valoresDiversi = (oldValue != null && !oldValue.Equals(value)) || 
                (value != null && !value.Equals(oldValue));
            if (!valoresDiversi)
                valoresDiversi = oldValue != null && value != null && !oldValue.Equals(value);
            return valoresDiversi;
        }

        /// <summary>
        /// Non-setters always run. A setter runs only when its first argument differs from the
        /// current value, and the result tells callers whether it ran, so no-op assignments raise
        /// no notification.
        /// </summary>
        protected bool Proceed(IInvocation invocation) {
            if (!ReflectionHelper.MethodIsSetter(invocation.Method)) {
                invocation.Proceed();
                return true;
            }
            Object oldValue = GetPropertyValue(invocation);
            bool valoresDiversi = ValuesDiffer(oldValue, invocation.Arguments[0]);
            if (valoresDiversi == false)
                return false;
            invocation.Proceed();
            return true;
        }

        protected Type GetInterface(IInvocation invocation) {
            Type interfaceType = null;
            if (invocation.InvocationTarget is IBusinessObject) {
                interfaceType = invocation.InvocationTarget.GetType().BaseType;
                MethodInfo interfaceMethodInfo = null;
                PropagateAttribute propagateAttribute = null;
                Type[] interfaces = interfaceType.GetInterfaces();

                foreach (var type in interfaces) {
                    if (ReflectionHelper.InterfaceHasAttribute<PropagateAttribute>(
                        type, ref propagateAttribute) &&
                        ReflectionHelper.InterfaceDefinesMethod(type, invocation.Method, ref interfaceMethodInfo)) {
                        return type;
                    }
                }

                string interfaceName = "I" + interfaceType.Name;
                interfaceType = interfaceType.GetInterface(interfaceName);
            }
            return interfaceType;
        }

        /// <summary>
        /// Calls to this method are compiled only into DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        protected void DebugTrace(IInvocation invocation, object[] args, string propertyName) {
            ignoreLoggingCache_ = ignoreLoggingCache_ ?? new Dictionary<int, bool>();

            int hashCode = invocation.Method.Name.GetHashCode();
            // Logging is ignored when the target type, the property named propertyName or the
            // method carries IgnoreLoggingAttribute; the answer is computed once per method-name
            // hash.
            if (!ignoreLoggingCache_.ContainsKey(hashCode)) {
                bool ignoreLogging =
                    Attribute.GetCustomAttribute(
                        invocation.InvocationTarget.GetType(),
                        typeof(IgnoreLoggingAttribute)) is IgnoreLoggingAttribute;
                if (!ignoreLogging) {
                    // FindProperty has to return a property here, since its attributes are read
                    // without a null check.
                    PropertyInfo propertyInfo =
                        ReflectionHelper.FindProperty(
                            propertyName, invocation.InvocationTarget);
                    ignoreLogging =
                        propertyInfo.GetCustomAttributes(
                            typeof(IgnoreLoggingAttribute), true).Length
                        == 1;
                }
                if (!ignoreLogging)
                    ignoreLogging =
                        invocation.Method.GetCustomAttributes(
                            typeof(IgnoreLoggingAttribute), true).Length
                        == 1;
                ignoreLoggingCache_[hashCode] = ignoreLogging;
            }

            if (!ignoreLoggingCache_[hashCode]) {
            }
        }

        public virtual void Intercept(IInvocation invocation) {
            // Default behaviour: run the real method unchanged; derived classes use this as their
            // fall-through.
            invocation.Proceed();
        }
    }
}
