using System;

namespace Valreren.Utilities.DataBinding
{
    /// <summary>
    /// Allows subclass of DataBoundObject to raise PropertyChanged event after one of its property setters is called
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ChainPropertyChangedAttribute : System.Attribute
    {
        public string PropertyName;

        public ChainPropertyChangedAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }
    }
}
