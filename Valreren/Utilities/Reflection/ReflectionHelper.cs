/*
 * Provides static reflection helpers: it classifies methods by name or parameter shape, compares
 * method signatures, tests inheritance and interface implementation, finds a type's primary
 * interface, and reads properties by name or dotted path. Attribute lookups are cached in two
 * static dictionaries, one per member and one per type, each used inside SmartMonitor.Lock on that
 * dictionary. GetPrimaryInterface first consults TypeHasAttribute and only then falls back to name
 * rules. SignaturesMatch relies on AssertCondition throwing, so a mismatch surfaces as a
 * ReflectionException rather than a false result. GetProperty and GetSetter step past a type whose
 * name starts with "CProxy" to its base type.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

using Valreren.Utilities.Logging;
using Valreren.Utilities.Exceptions;
using Valreren.Framework.Utilities;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Utilities.Reflection
{
    public static class ReflectionHelper
    {


        /// <summary>
        /// Cache of Attribute.GetCustomAttribute results keyed by member, then by attribute type.
        /// Misses are stored as null, so a member without the attribute is not queried again.
        /// </summary>
        private static Dictionary<MemberInfo, Dictionary<Type, Attribute>> m_memberAttributes = new Dictionary<MemberInfo, Dictionary<Type, Attribute>>();


        /// <summary>
        /// Cache of type attributes keyed by type, then by attribute type. Only hits are stored, so
        /// a type lacking the attribute is re-queried on every call.
        /// </summary>
        private static Dictionary<Type, Dictionary<Type, Attribute>> typeAttributes_ = new Dictionary<Type, Dictionary<Type, Attribute>>();


        /// <summary>
        /// Decided only by the compiler-style name prefix, with a case-sensitive test, so any
        /// method whose name starts with "get_" or "set_" counts.
        /// </summary>
        public static bool MethodIsPropertyAccessor(MethodInfo method)
        {
            return MethodIsSetter(method) || MethodIsGetter(method);
        }

        public static bool MethodIsSetter(MethodInfo method)
        {
            return method.Name.StartsWith("set_");
        }

        public static bool MethodIsGetter(MethodInfo method)
        {
            return method.Name.StartsWith("get_");
        }

        /// <summary>
        /// Matches the standard handler shape: exactly two parameters, the first declared exactly
        /// as object and the second EventArgs or a subclass. The return type is not checked.
        /// </summary>
        public static bool MethodIsEventHandler(this MethodInfo mi)
        {
            ParameterInfo[] pis = mi.GetParameters();
            bool result = pis != null && pis.Length == 2 && pis[0].ParameterType == typeof(System.Object) &&
                            ClassInheritsFrom(pis[1].ParameterType, typeof(System.EventArgs));
            return result;
        }

        /// <summary>
        /// Linear, case-sensitive search over the public properties of the runtime type; returns
        /// null when no name matches.
        /// </summary>
        public static PropertyInfo FindProperty(string propertyName, Object realObject)
        {
            System.Type TypeComponent = realObject.GetType();
            PropertyInfo[] properties = TypeComponent.GetProperties();
            foreach (var property in properties)
            {
                if (property.Name == propertyName)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks the return type, then the parameter count, then each parameter type by position.
        /// The count check comes first so the loop cannot index past the interface's parameters.
        /// Each failed check throws, so a normal return always yields true.
        /// </summary>
        public static bool SignaturesMatch(MethodInfo invocationMethod, MethodInfo interfaceMethod)
        {
            bool methodsMatch = false;
            try
            {
                methodsMatch = AssertCondition(invocationMethod, interfaceMethod, invocationMethod.ReturnType == interfaceMethod.ReturnType,
                                                   "The return types do not match");
            
                ParameterInfo[] invocationParams = invocationMethod.GetParameters();
                ParameterInfo[] interfaceParams = interfaceMethod.GetParameters();

                methodsMatch = AssertCondition(invocationMethod, interfaceMethod, invocationParams.Length == interfaceParams.Length,
                                                   "The number of arguments do not match");

                for (int i = 0; i < invocationParams.Length; i++)
                {
                    methodsMatch = AssertCondition(invocationMethod, interfaceMethod, invocationParams[i].ParameterType == interfaceParams[i].ParameterType,
                                                       "All parameters must match");
                }
                
            }
            catch (ReflectionException rEx)
            {
                // The exception is passed to ExceptionHelper and then rethrown, so callers still
                // receive it.
                ExceptionHelper.HandleException(rEx, ValreRenCategory.Reflection);
                methodsMatch = false;
                throw;
            }
           
            return methodsMatch;
        }

        /// <summary>
        /// Tries, in order: the InterfaceType of a T attribute, the type itself if it is an interface
        /// whose name starts with "I", then an implemented interface whose name matches the type's name. Throws
        /// ReflectionException when none applies.
        /// </summary>
        public static System.Type GetPrimaryInterface<T>(System.Type type)
            where T : PrimaryInterfaceBaseAttribute
        {
            T attr = default(T);
            // TypeHasAttribute throws ReflectionException for a type that is neither class nor
            // interface, so a struct fails here before any name rule is tried.
            if (TypeHasAttribute<T>(type, ref attr) && attr != null)
            {
                return attr.InterfaceType;
            }
            //Try the "I" Rule
            string name = type.Name;
            // Case-insensitive, so any interface whose name starts with "I" or "i" is returned
            // as-is.
            if(type.IsInterface && name.StartsWith("I", StringComparison.OrdinalIgnoreCase))
            {
                return type;
            }
            //Look at the interface it inherits
            Type[] types = type.GetInterfaces();
            Type item;
            foreach(var item_loopVariable in types)
            {
                item = item_loopVariable;
                name = item_loopVariable.Name;
                if(name.StartsWith("I", StringComparison.OrdinalIgnoreCase))
                {
                    //Remove the first I
                    name = name.Remove(0, 1);
                    if(type.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0 
                        ||
                        name.IndexOf(type.Name, StringComparison.OrdinalIgnoreCase) >= 0)
                        return item;
                }
            }
            throw new ReflectionException("Unable to find primary interface for this type. Type: " + type.FullName + ", primary interface: " + typeof(T).Name);
        }

        public static System.Type GetPrimaryInterface<T>(Object obj)
            where T : PrimaryInterfaceBaseAttribute
        {
            // Uses the runtime type of obj, so a derived instance is resolved by its own
            // attributes and interfaces.
            Type type = obj.GetType();
            type = GetPrimaryInterface<T>(type);
            return type;
        }

        public static bool ClassImplementsInterface(System.Type classType, System.Type interfaceType)
        {

            // GetInterface also searches interfaces inherited through base types. The equality
            // test makes an interface count as implementing itself, which InterfaceInheritsFrom
            // relies on.
            bool result = classType.GetInterface(interfaceType.FullName) != null
                || classType == interfaceType;
            return result;
        }

        public static bool InterfaceInheritsFrom(this System.Type interfaceType, System.Type baseInterface)
        {
            return ClassImplementsInterface(interfaceType, baseInterface);
        }

        /// <summary>
        /// Walks up the BaseType chain. At each level it tests equality and, when baseClass is an
        /// interface, implementation. Example: ArgumentNullException against Exception fails at
        /// ArgumentNullException and ArgumentException, matches at SystemException's base
        /// Exception, and returns true. An interface has no BaseType, so it matches a class only
        /// when the two are equal.
        /// </summary>
        public static bool ClassInheritsFrom(System.Type classType, System.Type baseClass)
        {
            if(classType == baseClass)
                return true;
            else if(baseClass.IsInterface && ClassImplementsInterface(classType, baseClass))
                return true;
            else if(classType.BaseType != null)
            {
                return ClassInheritsFrom(classType.BaseType, baseClass);
            }
            return false;
        }

        public static bool MemberHasAttribute<T>(MemberInfo member, ref T attribute)
            where T : Attribute
        {
            // A null member returns false and leaves attribute unchanged.
            if (member == null)
                return false;

            using(SmartMonitor.Lock(m_memberAttributes))
            {

                Dictionary<Type, Attribute> attrs = null;
                if(!m_memberAttributes.ContainsKey(member))
                {
                    attrs = new Dictionary<Type, Attribute>();
                    m_memberAttributes.Add(member, attrs);
                }
                else
                {
                    attrs = m_memberAttributes[member];
                }

                if (attrs.ContainsKey(typeof(T)))
                {
                    attribute = (T)attrs[typeof(T)];
                }
                else
                {
                    // Inherited attributes count because inherit is true. The result is cached
                    // even when it is null.
                    attribute = Attribute.GetCustomAttribute(member, typeof(T), true) as T;
                    if(!attrs.ContainsKey(typeof(T)))
                        attrs.Add(typeof(T), attribute);
                }
            }
            
            // The result reflects the value just written to attribute, whether it came from the
            // cache or a fresh lookup.
            return attribute != null;
        }


        public static bool InterfaceHasAttribute<T>(System.Type interfaceType, ref T attribute)
            where T : Attribute
        {
            // Rejects non-interfaces up front; the attribute lookup and its cache are shared with
            // TypeHasAttribute.
            if (!interfaceType.IsInterface)
                throw new ReflectionException(interfaceType.FullName + " is not an interface");
            return TypeHasAttribute(interfaceType, ref attribute);
        }


        /// <summary>
        /// Counts only when exactly one attribute of type T is present. With none, or several of an
        /// AllowMultiple attribute, it returns false, leaves attribute unchanged and caches
        /// nothing.
        /// </summary>
        private static bool AddTypeAttribute<T>(Type type, ref T attribute, Dictionary<Type, Attribute> attributes)
            where T : Attribute
        {
            Attribute[] attrs = (Attribute[])type.GetCustomAttributes(typeof(T), true);
            bool typeMatch = (attrs.Length == 1);
            if (typeMatch)
            {
                attribute = (T)attrs[0];

                attributes.Add(typeof(T), attribute);
                return true;
            }
            return false;
        }

        public static bool TypeHasAttribute<T>(System.Type type, ref T attribute)
            where T : Attribute
        {
            bool result = false;
            // Only classes and interfaces are looked up. Every other type falls through to the
            // exception at the end, because both branches inside the lock return.
            if (type.IsClass || type.IsInterface)
            {
                using(SmartMonitor.Lock(typeAttributes_))
                {
                Dictionary<Type, Attribute> attributes = null;
                if (!typeAttributes_.ContainsKey(type))
                {
                    attributes = new Dictionary<Type, Attribute>();
                    typeAttributes_.Add(type, attributes);
                }
                else
                {
                    attributes = typeAttributes_[type];
                }

                // A cached hit returns true without touching reflection. A miss goes to
                // AddTypeAttribute, which stores the attribute only when it is found.
                if (attributes.ContainsKey(typeof(T)))
                {
                    attribute = (T)attributes[typeof(T)];
                    result = true;
                }
                else
                {
                    result = AddTypeAttribute<T>(type, ref attribute, attributes);
                }
                return result;
                }
            }
            throw new ReflectionException("Type must be a class or interface");
        }

        public static bool PropertyHasAttribute<T>(object instance, string propertyName, ref T attribute)
            where T : Attribute
        {
            if (instance == null || string.IsNullOrEmpty(propertyName))
                return false;

            Type objType = instance.GetType();
            // Resolved through GetProperty, so proxy unwrapping applies, and then through the
            // member cache.
            PropertyInfo prop = GetProperty(objType, propertyName);
            if (prop == null)
                return false;

            return MemberHasAttribute<T>(prop, ref attribute);
        }

        /// <summary>
        /// Returns the parameter types in declaration order, the form Type.GetMethod expects for
        /// overload matching.
        /// </summary>
        public static Type[] GetParameters(MethodInfo method)
        {
            List<Type> types = new List<Type>();
            foreach(ParameterInfo pi in method.GetParameters())
            {
                types.Add(pi.ParameterType);
            }
            return types.ToArray();
        }

        public static bool InterfaceDefinesMethod(Type interfaceType, MethodInfo method, ref MethodInfo interfaceMethod)
        {
            // Matches on name and exact parameter types only; the return type is not compared.
            // interfaceMethod is set to null when nothing is found.
            interfaceMethod = interfaceType.GetMethod(method.Name, GetParameters(method));
            return interfaceMethod != null;
        }

        /// <summary>
        /// Returns true when the condition holds and otherwise throws, so it never returns false.
        /// The message gets both methods appended, as in "The return types do not match, for: A.Foo
        /// and IB.Foo".
        /// </summary>
        public static bool AssertCondition(MethodInfo invocationMethod, MethodInfo interfaceMethod, bool condition, string errorMessage)
        {
            if(!condition)
                throw new ReflectionException(string.Format(errorMessage+", for: {0}.{1} and {2}.{3}",
                                                invocationMethod.DeclaringType.FullName, invocationMethod.Name,
                                                interfaceMethod.DeclaringType.FullName, interfaceMethod.Name));
            return condition;
        }

        public static PropertyInfo GetProperty(Type type, string propertyName)
        {
            // Steps up a single level; a type named "CProxy..." whose base type is also a proxy is
            // not unwrapped further.
            if (type.Name.StartsWith("CProxy", StringComparison.OrdinalIgnoreCase))
                type = type.BaseType;

            if (type == null || propertyName == null)
                return null;

            // Type.GetProperty(string) searches public properties only.
            PropertyInfo info = type.GetProperty(propertyName);

            return info;
        }

        public static object GetPropertyValue(object owner, string propertyName)
        {
            PropertyInfo info = GetProperty(owner.GetType(), propertyName);
            // Reads a non-indexed property, with the same proxy unwrapping as GetProperty.
            return info.GetValue(owner, null);
        }

        /// <summary>
        /// Follows one property per name. Example: names {"Customer","City"} read owner.Customer,
        /// then its City. A null at any step returns null, and an empty array returns owner itself.
        /// </summary>
        public static object GetNestedPropertyValue(object owner, string[] propertyNames)
        {
            object o = owner;
            foreach(string s in propertyNames)
            {
                if (o == null)
                    return null;
                o = GetPropertyValue(o, s);
            }
            return o;
        }

        public static object GetNestedPropertyValue(object owner, string nestedPropertyPath)
        {
            // Empty segments are dropped, so "A..B" behaves like "A.B" and an empty path returns
            // owner.
            string[] propertyNames = nestedPropertyPath.Split(new char[]{'.'}, StringSplitOptions.RemoveEmptyEntries);

            return GetNestedPropertyValue(owner, propertyNames);
        }

        /// <summary>
        /// Walks up propertyType's base chain until System.Delegate. Every delegate type derives
        /// from it, so any delegate-typed property matches, and only then is its value, which may
        /// be null, read into del.
        /// </summary>
        public static bool PropertyIsDelegate(object obj, PropertyInfo pi, Type propertyType, ref Delegate del)
        {
            bool result = false;

            if (propertyType == typeof(Delegate))
            {
                del = (Delegate)pi.GetValue(obj, null);
                result = true;
            }
            else if (propertyType.BaseType != null)
            {
                result = PropertyIsDelegate(obj, pi, propertyType.BaseType, ref del);
            }
            return result;
        }

        /// <summary>
        /// Same base-chain walk as PropertyIsDelegate, reading the field value into del only when
        /// System.Delegate is reached.
        /// </summary>
        public static bool FieldIsDelegate(object obj, FieldInfo fi, Type fieldType, ref Delegate del)
        {
            bool result = false;

            if (fieldType == typeof(Delegate))
            {
                del = (Delegate)fi.GetValue(obj);
                result = true;
            }
            else if (fieldType.BaseType != null)
            {
                result = FieldIsDelegate(obj, fi, fieldType.BaseType, ref del);
            }
            return result;
        }

        public static MethodInfo GetSetter(Type type, string propertyName)
        {
            string propertySetter = "set_" + propertyName;

            if (type.Name.StartsWith("CProxy", StringComparison.OrdinalIgnoreCase))
                type = type.BaseType;

            if (type == null)
                return null;

            // Looks up the accessor by its "set_" name, public or not. Recursion into base types
            // is needed because a private setter declared on a base class is not returned by
            // GetMethod on a derived type.
            MethodInfo methodInfo = type.GetMethod(propertySetter, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (methodInfo != null)
                return methodInfo;
            else if (type.BaseType != null)
                return GetSetter(type.BaseType, propertyName);
            else
                return null;
        }

        public static T CreateInstance<T>(bool nonPublic, params object[] constructorArgs)
            where T : class
        {
            // The Static flag has no effect on constructor selection. Passing true for nonPublic
            // also admits private and protected constructors.
            BindingFlags bindingFlags = BindingFlags.Instance
                                        | BindingFlags.Static
                                        | BindingFlags.Public;
            if (nonPublic)
                bindingFlags |= BindingFlags.NonPublic;
            // Activator picks the constructor whose parameters fit constructorArgs, using the
            // default binder and culture.
            T result = (T)Activator.CreateInstance(typeof(T),
                    bindingFlags,
                    null, constructorArgs, null);
            return result;
        }
    }
}
