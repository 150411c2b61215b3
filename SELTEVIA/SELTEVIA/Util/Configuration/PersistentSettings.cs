using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace SELTEVIA.Util.Configuration {
    /// <summary>
    /// Named values kept in an XML file, "Velledex\&lt;full type name&gt;.xml" under a special
    /// folder. The file is read on construction; <see cref="Set"/> changes the value in memory
    /// and <see cref="Save"/> writes them all.
    /// </summary>
    public abstract class PersistentSettings {
        private readonly object m_syncObj = new object();
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        protected PersistentSettings(Environment.SpecialFolder folder) {
            FileName = Path.Combine(Path.Combine(Environment.GetFolderPath(folder), "Velledex"), GetType().FullName + ".xml");
            if (File.Exists(FileName)) {
                foreach (XElement e in XDocument.Load(FileName).Root.Elements("setting"))
                    m_values[(string)e.Attribute("key")] = e.Value;
            }
        }

        /// <summary>
        /// The file the settings are kept in.
        /// </summary>
        public string FileName { get; private set; }

        protected T Get<T>(string key, T defaultValue) {
            lock (m_syncObj) {
                string value;
                if (!m_values.TryGetValue(key, out value)) return defaultValue;
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        protected void Set<T>(string key, T value) {
            lock (m_syncObj) m_values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void Save() {
            lock (m_syncObj) {
                XElement root = new XElement("settings");
                foreach (KeyValuePair<string, string> pair in m_values)
                    root.Add(new XElement("setting", new XAttribute("key", pair.Key), pair.Value));
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                new XDocument(root).Save(FileName);
            }
        }
    }
}
