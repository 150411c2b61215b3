using Galdalor.Interface.Valreren.Utilities;
using System;
using System.Reflection;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    /// <summary>
    /// Base for every model that serializes itself to XML. Public properties become attributes of
    /// one element, and child sections are written by each subclass.
    /// </summary>
    public abstract class ModelBase
    {
        public abstract void WriteXML(XmlWriter w);

        /// <summary>
        /// Every public property, including inherited ones, is written as an attribute, so adding a
        /// public property adds an attribute. When writeEndElement is false the element stays open
        /// for children, and the caller must close it.
        /// </summary>
        protected virtual void WritePropertiesAsAttributes(XmlWriter w, string elementName, bool writeEndElement)
        {
            w.WriteStartElement(elementName);
            // GetProperties does not guarantee any declaration order, so attribute order is not
            // fixed.
            PropertyInfo[] properties = this.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                WriteAttribute(w, property.Name, property.GetValue(this, null));
            }

            if (writeEndElement) w.WriteEndElement();
        }

        /// <summary>
        /// Writes an attribute, taking into account its type.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="attributeName"></param>
        /// <param name="attributeValue"></param>
        private void WriteAttribute(XmlWriter w, string attributeName, object attributeValue)
        {
            // do not write null values
            if (attributeValue != null)
            {
                // A boxed DateTime? with a value arrives here as a plain DateTime, so nullable
                // timestamps are also written in round-trip format.
                if (attributeValue is DateTime)
                {
                    // roundtrip: "o" or "O"
                    w.WriteAttributeString(attributeName, ((DateTime)attributeValue).ToString("o"));
                    return;
                }
                // A plain ToString would give "True" or "False", so the value is spelled out in
                // lowercase instead.
                if (attributeValue is Boolean)
                {
                    if ((bool)attributeValue)
                    {
                        // boolean needs to be converted to lowercase to be readable by
                        // the TransmitMessage class.
                        w.WriteAttributeString(attributeName, "true");
                    }
                    else w.WriteAttributeString(attributeName, "false");
                    return;
                }
                // For all other types, just using default string conversion
                w.WriteAttributeString(attributeName, attributeValue.ToString());
            }
        }
    }
}
