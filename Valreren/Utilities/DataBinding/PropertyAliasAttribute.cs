using System;

namespace Valreren.Utilities.DataBinding
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class PropertyAliasAttribute : System.Attribute
    {
        public string Alias;

        public PropertyAliasAttribute(string alias)
        {
            Alias = alias;
        }
    }
}
