using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.IO;

using JALBERIO.ValreRen.Security;
using Valreren.Utilities;

namespace JALBERIO.ValreRen.Options
{
	/// <summary>
	/// Raised by GetString and GetFlag when the requested entry is absent from the loaded licence.
	/// </summary>
	public class UndefinedItemException : Exception
	{
		public UndefinedItemException(string message) : base(message)
		{}
	}
    
	/// <summary>
	/// Static store of the licence contents; every reader depends on Initialize having run first.
	/// </summary>
	public class OptionControl
	{
        #region Private stuff
        /// <summary>
        /// Return just after the "."
        /// </summary>
        private static string GetSuffix(string s)
        {
            // pos > 0 rather than >= 0: a leading dot, as in ".abc", returns the whole string
            // instead of "abc".
            int pos = s.LastIndexOf('.');
            if (pos > 0)
                return s.Substring(pos + 1);
            else
                return s;
        }

        #endregion

        #region Option reading interface

        /// <summary>
        /// Check whether an option is enabled.
        /// IMPORTANT: Only valid after class initialization.
        /// </summary>
        public static bool OptionEnabled(ConfigOptions anOption)
        {
            bool bFound, bEnabled;
            
            bEnabled = OptionEnabled(anOption, out bFound);
            if (!bFound)
                bEnabled = false; // Not there --> disabled

            return bEnabled;
        }

        /// <summary>
        /// Same, but returning a flag bFound.
        /// </summary>
        public static bool OptionEnabled(ConfigOptions anOption, out bool bFound)
        {
            bool bEnabled = false;

            // Enum.ToString() returns the qualified name.
            string opString = GetSuffix(anOption.ToString());
            bFound = false; // UNTIL PROVEN OTHERWISE

            if (m_Options.ContainsKey(opString))
            {
                bEnabled = m_Options[opString];
                bFound = true;
            }

            return bEnabled;
        }

        /// <summary>
        /// Return a configuration string.
        /// An exception is raised if the string is not found.
        /// </summary>
        public static string GetString(ConfigStrings aString)
        {
            string strEntry = GetSuffix(aString.ToString());
            string strValue = "<Unknown>";

            if (m_Strings.ContainsKey(strEntry))
                strValue = m_Strings[strEntry];
            else
                throw new UndefinedItemException("The string named '" + strEntry + "' is not defined.");

            return strValue;
        }

        /// <summary>
        /// Same as GetString, but with a bFound flag.
        /// </summary>
        public static string GetString(ConfigStrings aString, out bool bFound)
        {
            string strEntry = GetSuffix(aString.ToString());
            string strValue = "<Unknown>";

            if (m_Strings.ContainsKey(strEntry))
            {
                strValue = m_Strings[strEntry];
                bFound = true;
            }
            else
            {
                // Unlike the throwing overload, a missing string yields an empty string with
                // bFound false.
                strValue = String.Empty;
                bFound = false;
            }

            return strValue;
        }

        /// <summary>
        /// Return a flag.
        /// An exception is raised if the flag is not found.
        /// </summary>
        public static bool GetFlag(ConfigFlags aFlag)
        {
            string strEntry = GetSuffix(aFlag.ToString());
            bool flagValue = false;

            if (m_Flags.ContainsKey(strEntry))
                flagValue = m_Flags[strEntry];
            else
                throw new UndefinedItemException("The flag named '" + strEntry + "' is not defined.");

            return flagValue;
        }

        /// <summary>
        /// Validate option files, strings and flags.
        /// </summary>
        public static bool Validate(List<string> usedStrings, List<string> usedFlags,
            out List<string> unsupportedStrings, out List<string> unsupportedFlags)
        {
            unsupportedStrings = new List<string>();
            unsupportedFlags = new List<string>();

            bool bValid = false;

			// Validation fails outright if a dictionary is null; the lists are still created so
			// callers always get non-null out values.
			if (m_Flags != null && m_Strings != null && m_Options != null)
			{
				bValid = true;

				foreach (string s in usedStrings)
				{
					// Names are matched exactly as given, without the suffix stripping used by the
					// getters.
					if (!m_Strings.ContainsKey(s))
					{
						bValid = false;
						unsupportedStrings.Add(s);
					}
				}

				foreach (string s in usedFlags)
				{
					if (!m_Flags.ContainsKey(s))
					{
						bValid = false;
						unsupportedFlags.Add(s);
					}
				}
			}

			return bValid;
        }

		/// <summary>
		/// Check if license file has all that the EWS components will need.
		/// </summary>
		public static bool LicenseFileOK()
		{
			// Are we a SYSALIX?
			if (SYSALIXIndicator.IsSYSALIX)
			{
				// if so, fake up what we would read from a license file.
				Initialize("Dummy");
				return true;
			}
			try
			{
				// Ensure we're initialized
				if (!m_Initialized)
				{
					return false;
				}

				// Throws if the licence lacks the IsTerminal flag, which then makes the check
				// fail.
				var isTerminal = GetFlag(aFlag: ConfigFlags.IsTerminal);

				// A terminal needs only an installation name; otherwise the IMO must also be
				// non-empty. A missing entry throws and is caught below as false.
				if (isTerminal)
					return GetString(ConfigStrings.InstallationName) != "";
				else
					return GetString(ConfigStrings.IMO) != "" && GetString(ConfigStrings.InstallationName) != "";

			}
			catch
			{
				return false;
			}
		}
        #endregion

        #region Initialization

        /// <summary>
        /// Initialize from an xml file.
        /// THIS MUST BE CALLED FIRST!
        /// </summary>
        public static bool Initialize(string licenseFileName)
        {
            // Special case for SYSALIX
            if (SYSALIXIndicator.IsSYSALIX)
            {
                // The faked values are written only once, so values set later through
                // SetInstallationID survive a repeated call to Initialize or LicenseFileOK.
                if (!m_Initialized)
                {
                    // Fake up what we would otherwise read from a license file.
                    m_Flags["IsTerminal"] = false;
                    // IsSYSALIX here feeds the IsSYSALIX property, which is what lets SetInstallationID
                    // overwrite the three strings below.
                    m_Flags["IsSYSALIX"] = true;
                    m_Strings["InstallationName"] = "<undefined>";
                    m_Strings["IMO"] = "<undefined>";
                    m_Strings["ProjectNumber"] ="<undefined>";
                    m_Options["RDC"] = true;

                    m_Initialized = true;
                }

                return true;
            }

            bool bValid = false;
            if (File.Exists(licenseFileName))
            {
                // bValid == true --> no security issues because the license file 
				// could be parsed and has not been modified since it was signed.
                bValid = ParseLicenseFile(licenseFileName);
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Current directory is: " + Environment.CurrentDirectory);
                System.Diagnostics.Debug.WriteLine("Warning: Could not find licenseFileName: " + licenseFileName);
            }

            // Set even when the file is missing or fails verification, so LicenseFileOK then goes
            // on to look up entries and returns false through the caught UndefinedItemException.
            m_Initialized = true;
            return bValid;
        }

        /// <summary>
        /// Initialize manually - Only used for debugging.
        /// </summary>
        public static void Initialize()
        {
            // The external indicator is forced on before initializing, so the file name is never
            // read.
            SYSALIXIndicator.IsSYSALIX = true;
            Initialize("dummy");
        }

        /// <summary>
        /// Perform the actual parsing of the 'license' file.
        /// </summary>
        private static bool ParseLicenseFile(string licenseFileName)
        {
            bool bOK = false;

            string s;

            using (StreamReader f = new StreamReader(licenseFileName))
            {
                s = f.ReadToEnd();
                f.Close();
            }

			// bValid == true --> no security issues because the license file 
			// could be parsed and has not been modified since it was signed.
			if (XMLSigning.VerifySignedXML(s)) 
			{
                // At this point ONLY, the dictionaries are initialized.
                m_Options = new Dictionary<string, bool>();
                m_Strings = new Dictionary<string, string>();
                m_Flags = new Dictionary<string, bool>();

                // To be used for XPath parsing.
                StringReader stringReader = new StringReader(s);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so external entities and references are
                // never fetched while the signed text is parsed.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;

                // Create a new XPathDocument. You use the XPathDocument here because 
                // it provides an optimized caching mechanism 
                // that is tuned for XSLT processing and XPath data model editing.
                XPathDocument xpathDocument = new XPathDocument(XmlReader.Create(stringReader, readerSettings));

                // Create a new XPathNavigator.
                XPathNavigator xpathNavigator = xpathDocument.CreateNavigator();
                bool bSuccess = true;

                // Each of the three sections restarts from the root, so Options, Strings and Flags
                // may appear in any order under Configuration, and a missing section only leaves
                // that dictionary empty.
                xpathNavigator.MoveToRoot();
                bSuccess = xpathNavigator.MoveToChild("Configuration", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("Options", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("Option", "");
                if (bSuccess)
                {
                    // Iterate through the nodes, saving the options.
                    do
                    {
                        string strEntry, strValue;

                        // Get attributes.
                        strEntry = xpathNavigator.GetAttribute("name", "");
                        strValue = xpathNavigator.GetAttribute("enabled", "");

                        // Only "yes" in any case counts as enabled; any other value, including an
                        // empty or absent attribute, stores false.
                        m_Options[strEntry] = (strValue.ToUpper() == "YES");

                        // A repeated name overwrites the earlier entry, so the last Option with
                        // that name wins.
                        bSuccess = xpathNavigator.MoveToNext("Option", "");
                    } while (bSuccess);
                }

                bSuccess = true;
                xpathNavigator.MoveToRoot();
                bSuccess = xpathNavigator.MoveToChild("Configuration", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("Strings", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("String", "");
                if (bSuccess)
                {
                    // Iterate through the nodes, saving the strings.
                    do
                    {
                        string strEntry, strValue;

                        // Get attributes.
                        strEntry = xpathNavigator.GetAttribute("name", "");
                        // Value is the concatenated text of the element and its descendants, not
                        // an attribute.
                        strValue = xpathNavigator.Value;

                        m_Strings[strEntry] = strValue;

                        bSuccess = xpathNavigator.MoveToNext("String", "");
                    } while (bSuccess);
                }

                bSuccess = true;
                xpathNavigator.MoveToRoot();
                bSuccess = xpathNavigator.MoveToChild("Configuration", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("Flags", "");
                if (bSuccess) bSuccess = xpathNavigator.MoveToChild("Flag", "");
                if (bSuccess)
                {
                    // Iterate through the nodes, saving the flags.
                    do
                    {
                        // Get attributes.
                        string strEntry = xpathNavigator.GetAttribute("name", "");
                        string strValue = xpathNavigator.Value;

                        // Only "true" in any case sets the flag; "1" or "yes" store false.
                        m_Flags[strEntry] = (strValue.ToUpper() == "TRUE");

                        bSuccess = xpathNavigator.MoveToNext("Flag", "");
                    } while (bSuccess);
                }

                bOK = true;
            }

            return bOK;
        }

        #endregion

        #region IsSYSALIX

        /// <summary>
        /// Reads the flag from the licence or the faked values, not the external indicator; false
        /// when the flag is absent.
        /// </summary>
        public static bool IsSYSALIX
        {
            get
            {
                bool bIsSYSALIX = false;

                if (m_Flags.ContainsKey("IsSYSALIX"))
                    bIsSYSALIX = m_Flags["IsSYSALIX"];

                return bIsSYSALIX;
            }
        }

		#endregion

        #region SetInstallationId

        public static void SetInstallationID(string installationName, string imo, string projectNo)
        {
            // Can set the values only in SYSALIX mode ...
            if (IsSYSALIX)
            {
                m_Strings["InstallationName"] = installationName;
                m_Strings["IMO"] = imo;
                m_Strings["ProjectNumber"] = projectNo;
            }
        }

        #endregion

        #region Private data
        private static Dictionary<string, bool> m_Options = new Dictionary<string, bool>();
        private static Dictionary<string, string> m_Strings = new Dictionary<string, string>();
        private static Dictionary<string, bool> m_Flags = new Dictionary<string, bool>();
        private static bool m_Initialized = false;
        #endregion

    }
}
