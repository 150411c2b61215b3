using System;

namespace Valreren.Foundation.Persistation.CustomSerializing
{
    /// <summary>
    /// Marks a class whose base type is left out when the custom XML persistence writes the type
    /// chain of an object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class XmlIgnoreBaseTypeAttribute : Attribute
    {
    }
}
