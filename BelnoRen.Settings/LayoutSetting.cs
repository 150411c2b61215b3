/*
 * Keeps a static cache of layout settings per owner type, keyed by LayoutOwnerDetails.TypeName.
 * The cache for a type is filled on the first request with a locked default layout, optional
 * locked extra defaults, and the settings files in the "List" folder whose stored owner type
 * matches. A static FileServerStatus.FileTouched handler watches the "Layout" folder, keeps any
 * cached "Container Summary" list in step, and re-raises each change as the static ListDeleted,
 * ListCreated or ListModified event. Each layout also has a companion file at
 * "Layout\<Name><Extension>" that is read, written and deleted through the file server.
 * GetFilterString pulls the ActiveFilterString property out of that companion file.
 */
using System;
using System.Collections.Generic;

namespace BelnoRen.Settings
{
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml;
    using Valreren.Business.Interfaces;

    [XmlInclude(typeof(GeneralLayoutSetting))]
    public class LayoutSetting : MonitorConfiguration
    {
        /// <summary>
        /// Static and shared by every instance. A type's list is created once and never replaced,
        /// so files added on disk later reach it only through the Container Summary handling or
        /// LayoutCreated.
        /// </summary>
        private static Dictionary<string, List<LayoutSetting>> m_Layouts = new Dictionary<string, List<LayoutSetting>>();
        private static string m_WorkingDirectory;

        private LayoutOwnerDetails m_Owner;
        /// <summary>
        /// Set only by Delete, and only when the layout is not FileReadOnly.
        /// </summary>
        private bool m_deleted;

        /// <summary>
        /// Per-instance event, raised by LayoutFileChanged.
        /// </summary>
        public event EventHandler<ListCustomizedEventArgs> ListCustomized;

        public static event EventHandler<ListCreatedEventArgs> ListCreated;
        public static event EventHandler<ListCreatedEventArgs> ListDeleted;
        public static event EventHandler<ListCreatedEventArgs> ListModified;

        /// <summary>
        /// Runs once, before LayoutSetting is first used, so file events are seen only after the
        /// type has been touched.
        /// </summary>
        static LayoutSetting()
        {
            FileServerStatus.FileTouched += new EventHandler<FileChangedEventArgs>(FileServerStatus_FileTouched);
        }

        public LayoutSetting(string name, LayoutOwnerDetails owner)
            : base(name)
        {
            m_Owner = owner;
            m_deleted = false;
        }

        /// <summary>
        /// Leaves Owner null and m_deleted false. A layout loaded without a stored Owner is dropped
        /// by LoadLayouts.
        /// </summary>
        public LayoutSetting()
            : base("")
        {
        }

        /// <summary>
        /// Only files whose directory part is exactly "Layout" are handled. For example,
        /// "Layout\Stock.xml" gives the list name "Stock", while "Layout\Sub\Stock.xml" has the
        /// directory "Layout\Sub" and is ignored.
        /// </summary>
        private static void FileServerStatus_FileTouched(object sender, FileChangedEventArgs e)
        {
            string listName = "";
            string processingfolder = Path.GetDirectoryName(e.FileName);

            if (processingfolder == "Layout")
            {
                switch (e.EventType)
                {
                    case FileEvent.Deleted:
                        listName = Path.GetFileNameWithoutExtension(e.FileName);
                        // While no Container Summary layouts are cached there is nothing to
                        // discard; the first request loads them from the folder.
                        DiscardContainerSummaryLayout(listName);
                        OnListDeleted(listName);
                        break;
                    // Any cached entry with this name is discarded first so the list never holds
                    // two. The replacement is loaded from the "List" folder, not from the "Layout"
                    // file that raised the event.
                    case FileEvent.Created:
                        listName = Path.GetFileNameWithoutExtension(e.FileName);
                        DiscardContainerSummaryLayout(listName);
                        AddContainerSummaryLayout("List\\" + listName + ".xml");
                        OnListCreated(listName);
                        break;
                    // A modified file only raises ListModified; the cached layout is not reloaded.
                    case FileEvent.Modified:
                        listName = Path.GetFileNameWithoutExtension(e.FileName);
                        OnListModified(listName);
                        break;

                }
            }
        }

        /// <summary>
        /// These events are static, so they are raised with a null sender. With no subscribers the
        /// args object is never built.
        /// </summary>
        private static void OnListDeleted(string listName)
        {
            if (ListDeleted != null)
            {
                ListCreatedEventArgs e = new ListCreatedEventArgs();
                e.ListName = listName;
                ListDeleted(null, e);
            }
        }

        private static void OnListCreated(string listName)
        {
            if (ListCreated != null)
            {
                ListCreatedEventArgs e = new ListCreatedEventArgs();
                e.ListName = listName;
                ListCreated(null, e);
            }
        }

        private static void OnListModified(string listName)
        {
            if (ListModified != null)
            {
                ListCreatedEventArgs e = new ListCreatedEventArgs();
                e.ListName = listName;
                ListModified(null, e);
            }
        }

        /// <summary>
        /// The match is found inside the loop and removed after it, because removing from a list
        /// during foreach throws. If several entries share the name, only the last one is removed.
        /// </summary>
        private static void DiscardContainerSummaryLayout(string NameToDelete)
        {
            if (!m_Layouts.ContainsKey("Container Summary")) return;
            LayoutSetting layoutToremove = null;
            foreach(LayoutSetting setting in m_Layouts["Container Summary"])
            {
                if (setting.Name == NameToDelete)
                    layoutToremove = setting;
            }

            if (layoutToremove != null)
                m_Layouts["Container Summary"].Remove(layoutToremove);
        }

        /// <summary>
        /// Adds nothing while Container Summary layouts are not cached. If loading throws
        /// InvalidOperationException, the list stays as it was.
        /// </summary>
        private static void AddContainerSummaryLayout(string FileNametoCreateFrom)
        {
            if (!m_Layouts.ContainsKey("Container Summary")) return;
            try
            {
                LayoutSetting newLayout = LoadAppSettings(FileNametoCreateFrom);
                m_Layouts["Container Summary"].Add(newLayout);
            }
            catch (InvalidOperationException)    //file has been deleted before the layout can be loaded.
            {
            }

        }

        /// <summary>
        /// Builds an owner with only TypeName set, which is all DeleteLayout needs to find the
        /// cached list.
        /// </summary>
        private static void DeleteContainerSummaryLayout(string name)
        {
            LayoutOwnerDetails newOwner = new LayoutOwnerDetails();
            newOwner.TypeName = "Container Summary";
            DeleteLayout(name, newOwner);

        }

        /// <summary>
        /// Lists the files in path that match "*" plus Extension and loads each one. A layout is
        /// kept only when it has a stored Owner whose TypeName equals the requested one. Files
        /// failing with InvalidOperationException are skipped, and other exceptions propagate.
        /// </summary>
        private static List<LayoutSetting> LoadLayouts(string path, LayoutOwnerDetails owner)
        {
            string[] fileNames = FileServer.FilesInFolder(path, "*" + Extension);
            List<LayoutSetting> layouts = new List<LayoutSetting>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                string fileName = fileNames[i];
                try
                {
                    LayoutSetting newLayout = LoadAppSettings(fileName);
                    if (newLayout.Owner != null && owner.TypeName == newLayout.Owner.TypeName)
                    {
                        layouts.Add(newLayout);
                    }
                }
                catch (InvalidOperationException)  //file has been deleted before the layout can be loaded.
                {
                }
            }
            return layouts;
        }

        /// <summary>
        /// Default layouts are Locked and FileReadOnly. FileReadOnly makes Delete return without
        /// removing any files.
        /// </summary>
        private static LayoutSetting GetDefaultLayout(LayoutOwnerDetails owner)
        {
            LayoutSetting defaultLayout = new LayoutSetting(owner.DefaultLayoutName, owner);
            defaultLayout.Locked = true;
            defaultLayout.FileReadOnly = true;
            return defaultLayout;
        }

        private static List<LayoutSetting> CreateExtraDefaultLayouts(LayoutOwnerDetails owner, List<string> extraDefaults)
        {
            List<LayoutSetting> layouts = new List<LayoutSetting>();
            foreach (string extraDefault in extraDefaults)
            {
                LayoutSetting extraLayout = new LayoutSetting(extraDefault, owner);
                extraLayout.Locked = true;
                extraLayout.FileReadOnly = true;
                layouts.Add(extraLayout);
            }
            return layouts;
        }

        /// <summary>
        /// A new list has the default layout first, then the extras in the given order, then the
        /// layouts loaded from files. extraDefaults matters only on the first call for a type;
        /// later calls return the cached list unchanged. The returned list is the cached list
        /// itself, so callers who add to or remove from it change the cache.
        /// </summary>
        public static List<LayoutSetting> GetOrCreateLayoutsForType(LayoutOwnerDetails owner, List<string> extraDefaults)
        {
            if (!m_Layouts.ContainsKey(owner.TypeName))
            {
                List<LayoutSetting> layouts = new List<LayoutSetting>();
                layouts.Add(GetDefaultLayout(owner));
                if (extraDefaults != null) layouts.AddRange(CreateExtraDefaultLayouts(owner, extraDefaults));
                layouts.AddRange(LoadLayouts(WorkingDirectory, owner));
                m_Layouts.Add(owner.TypeName, layouts);
            }

            return m_Layouts[owner.TypeName];
        }

        public static List<LayoutSetting> GetOrCreateLayoutsForType(LayoutOwnerDetails owner)
        {
            return GetOrCreateLayoutsForType(owner, null);
        }

        public static LayoutSetting GetLayout(string name, LayoutOwnerDetails owner)
        {
            return GetLayout(name, owner, true);
        }

        /// <summary>
        /// Names are matched exactly and case-sensitively with ==, and the first match wins. When
        /// nothing matches and createNewIfNotExists is true, a new layout is added to the cache.
        /// Nothing here writes it to a file.
        /// </summary>
        public static LayoutSetting GetLayout(string name, LayoutOwnerDetails owner, bool createNewIfNotExists)
        {
            List<LayoutSetting> layouts = GetOrCreateLayoutsForType(owner);

            foreach (LayoutSetting layout in layouts)
            {
                if (layout.Name == name)
                    return layout;
            }

            // Create a new empty layout
            if (!createNewIfNotExists) return null;

            LayoutSetting newLayout = new LayoutSetting(name, owner);
            layouts.Add(newLayout);
            return newLayout;
        }

        /// <summary>
        /// Does nothing if the owner type has not been cached yet. The last entry with a matching
        /// name is removed from the cache before Delete runs, so a FileReadOnly layout leaves the
        /// cache even though its files stay.
        /// </summary>
        public static void DeleteLayout(string name, LayoutOwnerDetails owner)
        {
            LayoutSetting layoutToRemove = null;
            if (m_Layouts.ContainsKey(owner.TypeName))
            {
                List<LayoutSetting> layouts = m_Layouts[owner.TypeName];
                foreach (LayoutSetting layout in layouts)
                {
                    if (layout.Name == name)
                        layoutToRemove = layout;
                }
                if (layoutToRemove != null)
                {
                    layouts.Remove(layoutToRemove);
                    layoutToRemove.Delete();    //deletes the appsettings file
                }
            }
        }


        /// <summary>
        /// Lazily set to "List". Both LoadLayouts and DirectoryName use this folder.
        /// </summary>
        private static string WorkingDirectory
        {
            get
            {
                if (m_WorkingDirectory == null)
                {
                    m_WorkingDirectory = "List";
                }
                return m_WorkingDirectory;
            }
        }

        /// <summary>
        /// Cast with as, so it is null if the base general settings are not a GeneralLayoutSetting.
        /// The CreateGeneralSetting override below produces that type.
        /// </summary>
        [XmlIgnore]
        public GeneralLayoutSetting GeneralSettings
        {
            get
            {
                return base.GeneralSettings as GeneralLayoutSetting;
            }
        }

        /// <summary>
        /// Overrides the base factory so that the GeneralSettings property's cast succeeds for
        /// settings created this way.
        /// </summary>
        protected override GeneralSettings CreateGeneralSetting(string name)
        {
            return new GeneralLayoutSetting(name);
        }

        public LayoutOwnerDetails Owner
        {
            get
            {
                return m_Owner;
            }
            set
            {
                m_Owner = value;
            }
        }

        /// <summary>
        /// Places layout settings files in WorkingDirectory ("List").
        /// </summary>
        protected override string DirectoryName
        {
            get
            {
                return WorkingDirectory;
            }
        }

        /// <summary>
        /// Raised with this instance as sender. The table name is passed through without being
        /// checked.
        /// </summary>
        public void LayoutFileChanged(string tableName)
        {
            if (ListCustomized != null)
            {
                ListCustomized(this, new ListCustomizedEventArgs(tableName));
            }
        }

        /// <summary>
        /// Reads and writes straight through to GeneralSettings, so it throws
        /// NullReferenceException when that property is null.
        /// </summary>
        [XmlIgnore]
        public bool RestoreLayoutFromXml
        {
            get
            {
                return GeneralSettings.RestoreLayoutFromXml;
            }
            set
            {
                GeneralSettings.RestoreLayoutFromXml = value;
            }
        }

        /// <summary>
        /// With Name "Stock" and an Extension of ".xml", this gives "Layout\Stock.xml", which is
        /// the folder the FileTouched handler watches.
        /// </summary>
        public string GetLayoutFileName()
        {
            return "Layout\\" + Name + Extension;
        }

        public bool LayoutFileExists()
        {
            return FileServer.FileExists(GetLayoutFileName());
        }

        public byte[] GetLayoutFileContents()
        {
            return FileServer.ReadFile(GetLayoutFileName());
        }

        public void PutLayoutFileContents(byte[] layoutContents)
        {
            FileServer.StoreFile(GetLayoutFileName(), layoutContents);
        }

        /// <summary>
        /// A FileReadOnly layout returns at once, so its files stay and Deleted stays false.
        /// Otherwise both files are deleted first, and Deleted is set only if neither call throws.
        /// </summary>
        public void Delete()
        {
            if (FileReadOnly) return;
            FileServer.DeleteFile(FullName);	//remove the xml file
            FileServer.DeleteFile(GetLayoutFileName());	//remove the shadow file
            m_deleted = true;
        }

        public bool Deleted
        {
            get
            {
                return m_deleted;
            }
        }

        /// <summary>
        /// Uses as, so the result is null if the loaded object is not a LayoutSetting.
        /// </summary>
        protected static LayoutSetting LoadAppSettings(string fileName)
        {
            return MonitorConfiguration.LoadAppSettings(fileName, typeof(LayoutSetting)) as LayoutSetting;
        }

        /// <summary>
        /// The base copy runs first. The Owner reference is then shared with the copy, not
        /// duplicated.
        /// </summary>
        public LayoutSetting CopyTo(LayoutSetting setting)
        {
            setting = base.CopyTo(setting) as LayoutSetting;
            if (setting != null) setting.Owner = this.Owner;
            return setting;
        }

        /// <summary>
        /// Starts from the same name and owner, then fills in the rest through CopyTo.
        /// </summary>
        public override object Clone()
        {
            LayoutSetting newLayout = new LayoutSetting(Name, Owner);
            newLayout = CopyTo(newLayout);
            return newLayout;
        }


        /// <summary>
        /// Requires GetOrCreateLayoutsForType to have run for this owner type; otherwise the
        /// Dictionary indexer throws KeyNotFoundException. Duplicate names are not checked.
        /// </summary>
        public static void LayoutCreated(LayoutOwnerDetails owner, LayoutSetting layoutSetting)
        {
            m_Layouts[owner.TypeName].Add(layoutSetting);
        }

        /// <summary>
        /// Returns "" when the file server is null or the layout file does not exist. Otherwise the
        /// server bytes are written to a temp file, which the finally block always deletes. Every
        /// &lt;property&gt; element is scanned, so if several have name="ActiveFilterString", the
        /// last one wins. Any exception is swallowed, and the value found before the failure (or
        /// "") is returned.
        /// </summary>
        public string GetFilterString()
        {
            string layoutFilename = GetLayoutFileName();
            string filterString = "";
            if (MonitorConfiguration.FileServer != null && 
                MonitorConfiguration.FileServer.FileExists(layoutFilename))
            {
                string tempFile = "";
                try
                {
                    tempFile = Path.GetTempFileName();
                    byte[] datafromserver = MonitorConfiguration.FileServer.ReadFile(layoutFilename);
                    File.WriteAllBytes(tempFile, datafromserver);
                    using (XmlReader xr = XmlReader.Create(tempFile))
                    {
                        while (xr.ReadToFollowing("property", ""))
                        {
                            if (xr.MoveToAttribute("name"))
                            {
                                if (xr.Value == "ActiveFilterString")
                                {
                                    // The reader is moved back from the attribute to the element,
                                    // because ReadElementContentAsString must start on an element.
                                    // It then leaves the reader past that element, so the next
                                    // ReadToFollowing carries on from there.
                                    xr.MoveToElement();
                                    filterString = xr.ReadElementContentAsString();
                                }
                            }
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    File.Delete(tempFile);
                }

            }
            return filterString;

        }

    }

    /// <summary>
    /// Carries the table name passed to LayoutFileChanged.
    /// </summary>
    public class ListCustomizedEventArgs : EventArgs
    {
        private string m_TableName;

        public ListCustomizedEventArgs(string tableName)
        {
            m_TableName = tableName;
        }

        public string TableName
        {
            get
            {
                return m_TableName;
            }

        }
    }

    /// <summary>
    /// Shared by ListCreated, ListDeleted and ListModified. ListName is the file name without its
    /// extension.
    /// </summary>
    public class ListCreatedEventArgs : EventArgs
    {
        public string ListName { get; set; }

        public ListCreatedEventArgs()
        {
        }
    }

    /// <summary>
    /// TypeName is the cache key and is compared with the Owner stored in loaded layouts.
    /// DefaultLayoutName names the locked default layout that each type's list starts with.
    /// </summary>
    [Serializable()]
    public class LayoutOwnerDetails
    {
        private string m_typeName;
        private string m_defaultLayoutname;

        public LayoutOwnerDetails()
        {
        }

        public LayoutOwnerDetails(string typeName, string defaultLayoutname)
        {
            m_typeName = typeName;
            m_defaultLayoutname = defaultLayoutname;
        }

        public string DefaultLayoutName
        {
            get
            {
                return m_defaultLayoutname;
            }
            set
            {
                m_defaultLayoutname = value;
            }
        }

        public string TypeName
        {
            get
            {
                return m_typeName;
            }
            set
            {
                m_typeName = value;
            }
        }


    }



}
