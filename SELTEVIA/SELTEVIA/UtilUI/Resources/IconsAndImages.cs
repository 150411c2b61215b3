using System.Reflection;
using System.Drawing;

namespace SELTEVIA.UtilUI.Resources {
    /// <summary>
    /// Contains shared resources (icons and images).
    /// </summary>
    public static class IconsAndImages {
        /// <summary>
        /// Each instance is shared by all callers, and every property returns the same object each
        /// time. Disposing one would break every other user, so callers must not dispose them.
        /// </summary>
        private static readonly Icon m_ecimIcon;
        private static readonly Bitmap m_ecimAboutBoxLogo;
        private static readonly Icon m_cisIcon;
        private static readonly Bitmap m_cisAboutBoxLogo;
        private static readonly Icon m_logViewFormIcon;
        private static readonly Icon m_msgBoxDetailsFormIcon;

        /// <summary>
        /// All resources are loaded once, on first use of the class. If a name does not match,
        /// GetManifestResourceStream returns null and the constructor fails. From then on every
        /// access to this class throws TypeInitializationException.
        /// </summary>
        static IconsAndImages() {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Resource names are the default namespace, then the folder path, then the file name.
            // Renaming or moving an embedded file changes the name these strings must match.
            m_ecimIcon = new Icon(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.ECIM.ico"));
            m_ecimAboutBoxLogo = new Bitmap(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.ECIM-Logo_AboutBox.png"));
            m_cisIcon = new Icon(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.CIS.ico"));
            m_cisAboutBoxLogo = new Bitmap(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.CIS-Logo_AboutBox.png"));
            m_logViewFormIcon = new Icon(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.LogViewForm.ico"));
            m_msgBoxDetailsFormIcon = new Icon(assembly.GetManifestResourceStream("SELTEVIA.UtilUI.Resources.Embedded.MsgBoxDetailsForm.ico"));
        }

        /// <summary>
        /// The ECIM icon.
        /// </summary>
        public static Icon ECIMIcon { get { return m_ecimIcon; } }
        /// <summary>
        /// The CIS icon.
        /// </summary>
        public static Icon CISIcon { get { return m_cisIcon; } }
        /// <summary>
        /// The ECIM logo used in the About Box.
        /// </summary>
        public static Bitmap ECIMAboutBoxLogo { get { return m_ecimAboutBoxLogo; } }
        /// <summary>
        /// The CIS logo used in the About Box.
        /// </summary>
        public static Bitmap CISAboutBoxLogo { get { return m_cisAboutBoxLogo; } }
        /// <summary>
        /// The icon used for the log view form.
        /// </summary>
        public static Icon LogViewFormIcon { get { return m_logViewFormIcon; } }
        /// <summary>
        /// The icon used for the message box details form.
        /// </summary>
        public static Icon MsgBoxDetailsFormIcon { get { return m_msgBoxDetailsFormIcon; } }
    }
}
