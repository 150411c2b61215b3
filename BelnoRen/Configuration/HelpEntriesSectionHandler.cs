using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using BelnoRen.Help;

namespace BelnoRen.Configuration
{
    /// <summary>
    /// Reads the "Help/Entries" section of app.config: one
    /// &lt;entry form="type, assembly" control="name" file="chm name" id="map id" /&gt; per help
    /// topic; an empty control names the form's own topic.
    /// </summary>
    public class HelpEntriesSectionHandler : IConfigurationSectionHandler
    {
        private readonly Dictionary<Type, Dictionary<string, HelpBookmark>> m_Entries = new Dictionary<Type, Dictionary<string, HelpBookmark>>();

        public Dictionary<Type, Dictionary<string, HelpBookmark>> Entries
        {
            get { return m_Entries; }
        }

        public object Create(object parent, object configContext, XmlNode section)
        {
            var handler = new HelpEntriesSectionHandler();
            foreach (XmlNode node in section.SelectNodes("entry"))
            {
                Type formType = Type.GetType(node.Attributes["form"].Value, true);
                string control = node.Attributes["control"] != null ? node.Attributes["control"].Value : "";
                var entry = (HelpEntry)Enum.Parse(typeof(HelpEntry), node.Attributes["id"].Value);
                if (!handler.m_Entries.ContainsKey(formType))
                    handler.m_Entries[formType] = new Dictionary<string, HelpBookmark>();
                handler.m_Entries[formType][control] = new HelpBookmark(node.Attributes["file"].Value, entry);
            }
            return handler;
        }
    }
}
