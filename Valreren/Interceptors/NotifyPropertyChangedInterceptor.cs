/*
 * Intercepts calls on data-bound proxies to drive property-change notification. Setters on
 * IDataBoundObject targets can be vetoed by a before-update event, and otherwise run only when the
 * value changes, followed by OnPropertyChanged with the property name. Calls to OnPropertyChanged
 * itself are intercepted to translate alias names into real property names, using a per-type map
 * built once by reflection, and to raise a second notification for a chained property. Any
 * exception is logged through ExceptionHelper and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Castle.DynamicProxy;

using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.Utilities;
using Valreren.Utilities.DataBinding;
using Valreren.Utilities.Logging;
using Valreren.Utilities.Reflection;

namespace Valreren.Interceptors {
    [Serializable]
    public class NotifyPropertyChangedInterceptor : CastleInterceptorBase {
        /// <summary>
        /// Shared by all instances: maps each target base type to a dictionary from alias, or plain
        /// property name, to the real property name.
        /// </summary>
        private static Dictionary<Type, Dictionary<string, string>>
            propertyAliases_ = new Dictionary<Type, Dictionary<string, string>>();


        /// <summary>
        /// Protected, so instances are built through Create, which reaches non-public constructors.
        /// </summary>
        protected NotifyPropertyChangedInterceptor() {
        }

        public override void Intercept(IInvocation invocation) {
           try {
                if (ReflectionHelper.MethodIsSetter(invocation.Method) &&
                    invocation.InvocationTarget is IDataBoundObject) {
                    // check for 'Ignore Update' attribute
                    bool ignoreUpdate =
                        invocation.Method.GetCustomAttributes(
                        typeof(IgnoreUpdateAttribute), false).Length == 1;
                    if (ignoreUpdate) {
                        // proceed to normal setter
                        base.Intercept(invocation);
                    }
                    else {
                        IDataBoundObject dataBoundObject =
                            invocation.InvocationTarget as IDataBoundObject;
                        // Strips the set_ prefix, e.g. set_Price gives Price.
                        string propertyName = invocation.Method.Name.Remove(0, "set_".Length);
                        PropertyUpdateEventArgs args =
                            new PropertyUpdateEventArgs(propertyName,
                                invocation.Arguments[0]);
                        // Raised only when the object reports bindings; without bindings no
                        // handler can set Cancel.
                        if (dataBoundObject.HasBindings)
                            // publish 'OnBeforePropertyUpdate' event prior to
                            // proceeding to normal setter
                            // note that if a control/form is bound to the invocation target
                            // then these events are firing - similar to what is happening in the native WPF
                            // through the initial data binding mechanism (based on implementation of
                            // IDataBoundObject)
{
                            dataBoundObject.OnBeforePropertyUpdate(args);
}

                        // A cancelled update leaves the value untouched and raises no change
                        // event.
                        if (args.Cancel == false) {
                            // proceed to normal setter and propagate change
                            Proceed(invocation, dataBoundObject, propertyName);
                        }
                        else { // nothing - reject the change
                        }
                    }
                }
                else {
                    // Only calls named OnPropertyChanged are rewritten. Every other non-setter
                    // call, and setters on targets that are not data-bound, just proceed.
                    if (invocation.Method.Name == "OnPropertyChanged") {
                        Type targetType = invocation.InvocationTarget.GetType().BaseType;
                        Dictionary<string, string> newAliases = null;
                        // Built on the first notification for each type and reused after that.
                        if (!propertyAliases_.ContainsKey(targetType)) {
                            newAliases = new Dictionary<string, string>();
                            propertyAliases_[targetType] = newAliases;
                            // Covers public and non-public, static and instance properties. Add
                            // throws if two properties yield the same key, and that exception goes
                            // to the catch below.
                            foreach (PropertyInfo propertyInfo in
                                targetType.GetProperties(BindingFlags.Public |
                                    BindingFlags.NonPublic | BindingFlags.Static | 
                                    BindingFlags.Instance)) {
                                PropertyAliasAttribute propertyAliasAttribute = null;
                                if (ReflectionHelper.MemberHasAttribute
                                    <PropertyAliasAttribute>(propertyInfo,
                                    ref propertyAliasAttribute)) {
                                    newAliases.Add(
                                        propertyAliasAttribute.Alias, propertyInfo.Name);
                                }
                                else {
                                    newAliases.Add(propertyInfo.Name, propertyInfo.Name);
                                }
                            }
                        }
                        else {
                            newAliases = propertyAliases_[targetType];
                        }
                        // The first argument is taken as the property name. A known alias is
                        // replaced by the real name before the call proceeds, so the real method
                        // never sees the alias.
                        string propertyName = (string)invocation.Arguments[0];
                        if (newAliases.ContainsKey(propertyName)) {
                            propertyName = newAliases[propertyName];
                            invocation.Arguments[0] = propertyName;
                        }
                        base.Intercept(invocation);
                        // After the original notification, a ChainPropertyChangedAttribute on the
                        // resolved property makes the same method run again with the chained
                        // property's name, so dependants are notified too.
                        ChainPropertyChangedAttribute chainPropertyChangedAttribute = null;
                        if (ReflectionHelper.PropertyHasAttribute
                            <ChainPropertyChangedAttribute>(
                            invocation.InvocationTarget, propertyName,
                            ref chainPropertyChangedAttribute)) {
                            invocation.Arguments[0] =
                                chainPropertyChangedAttribute.PropertyName;
                            base.Intercept(invocation);
                        }
                    }
                    else
{
                        base.Intercept(invocation);
}
                }
            }
            catch (Exception ex) {
                // Exceptions from the setter or the notification end here; they are only logged
                // under the NotifyPropertyChangedInterceptor category.
                Valreren.Utilities.Exceptions.ExceptionHelper.HandleException(
                    ex, ValreRenCategory.NotifyPropertyChangedInterceptor);
            }
            finally {
            }
        }

        /// <summary>
        /// Raises the change event only if the target type has a get_ method for the property and
        /// Proceed reports that the value changed. E.g. assigning the same value twice runs the
        /// setter once and notifies once.
        /// </summary>
        private void Proceed(IInvocation invocation, IDataBoundObject realObject,
            string propertyName) {
            MethodInfo getterMethodInfo = invocation.InvocationTarget.GetType().GetMethod(
                "get_" + propertyName);
            if (getterMethodInfo != null) { // look for normal getter - raise event
                if (Proceed(invocation)) {
                    realObject.OnPropertyChanged(propertyName);
                }
            }
            else {
                // does not support getter - probably a null proxy
                base.Intercept(invocation);
            }
        }
    }
}
