using Valreren.Foundation.LogHandling;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Valreren.Translation
{
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Xml.XPath;

	/// <summary>
	/// Translator is a static class providing translation services for the
	/// project. Translator is an application wide dictionary/word list which
	/// keeps track of the locale loaded and looks up words/phrases and provides
	/// translation in that language.
	/// Use the Translate method to translate words and phrases such as:
	///        myButton.Title = Translator.Translate("English string");
	/// </summary>
	[XmlRoot("Dictionary")]
	public class Translator : IXmlSerializable
	{
		/// <summary>
		/// The file where the configuration information is stored
		/// </summary>
		static string TRANSLATION_XML_FILE = "Dictionary.xml";
		/// <summary>
		/// The schema is looked up in the current working directory, not beside the assembly.
		/// </summary>
		static string TRANSLATION_XML_SCHEMA = "Dictionary.xsd";

		/// <summary>
		/// The instance is a singleton. Only create one 'Translator'.
		/// </summary>
		public static Translator Instance = new Translator();
		/// <summary>
		/// All phrases are stored in a name/value pair
		/// The phrase with the prefix and value for 'de-DE' etc.
		/// </summary>
		private Dictionary<string, Phrase> m_Phrases = new Dictionary<string,Phrase>();

		/// <summary>
		/// Use the static class constructor to assign paths on startup
		/// </summary>
		static Translator()
		{
			// CodeBase is a URI, so this directory begins with "file:\". Load strips that prefix
			// before using the path.
			path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
			xmlPath = Path.Combine(path, TRANSLATION_XML_FILE);

			try
			{
				// Failures during type initialisation are only written to debug output. This stops
				// Load's FileNotFoundException from becoming a TypeInitializationException, but it
				// leaves the dictionary empty.
				Load();
			}
			catch(Exception E)
			{
				System.Diagnostics.Debug.WriteLine(E.ToString());
			}
		}

		/// <summary>
		/// Specifically learn an English-to-foreign language translation
		/// </summary>
		/// <param name="originalPhrase"></param>
		/// <param name="targetCulture"></param>
		/// <param name="translatedPhrase"></param>
		internal void Learn_(string originalPhrase, string targetCulture, string translatedPhrase, string file, int line)
		{
			Phrase ph;

			// Find / add the English to foreign language holder
			if(!m_Phrases.ContainsKey(originalPhrase))
			{
				ph = new Phrase(originalPhrase, file, line);
				// The full string, prefix included, is the key, matching Phrase.Key.
				m_Phrases[originalPhrase] = ph;
			}
			else
				ph = m_Phrases[originalPhrase];

			// Learn the translation in the holder
			ph.Learn(targetCulture, translatedPhrase);
		}
		internal void Learn_(string originalPhrase, CultureInfo targetCulture, string translatedPhrase, string file, int line)
		{
			// A null targetCulture throws here. Only the culture name is kept.
			Learn_(originalPhrase, targetCulture.Name, translatedPhrase, file, line);
		}

		/// <summary>
		/// Learn a phrase or word in the current culture
		/// </summary>
		/// <param name="originalPhrase"></param>
		/// <param name="translatedPhrase"></param>
		internal void Learn_(string originalPhrase, string translatedPhrase, string file, int line)
		{
			// Learn using the current culture
			CultureInfo targetCulture = Thread.CurrentThread.CurrentUICulture;

			// as given when instantiating the thread
			if (targetCulture == null)
				targetCulture = CultureInfo.GetCultureInfo("en-US");

			// When CurrentUICulture is null, a translation is stored under "en-US".
			Learn_(originalPhrase, targetCulture, translatedPhrase, file, line);
		}

		/// <summary>
        /// Prepare a certain phrase for collection when multiple phrases are learned...
		/// </summary>
		internal bool Prepare_(string originalPhrase, string file, int line)
		{
			Phrase ph;
			bool retval = false;

			// Find / add the English to foreign language holder
			if (!m_Phrases.ContainsKey(originalPhrase))
			{
				ph = new Phrase(originalPhrase, file, line);
				m_Phrases[originalPhrase] = ph;
				// The return value is true only when the phrase was not in the dictionary before.
				retval = true;
			}
            else // The phrase did exist - see if the line number can be updated
            {
                ph = m_Phrases[originalPhrase];

                // ph.File holds only a file name when it was loaded from XML, so a full path here
                // never matches it. The line is only moved when the phrase stays in the same file.
                if (ph.File == Path.GetFileName(file) && ph.Line != line)
                    ph.Line = line;
            }

			// The phrase is referenced in the code
			ph.Referenced = true;

			return retval;
		}

		/// <summary>
		/// Translate-method uses the current culture
		/// </summary>
		/// <param name="phrase"></param>
		/// <returns></returns>
		internal string Translate_(string phrase)
		{
			// Null and empty input give "" without touching the dictionary.
			if(string.IsNullOrEmpty(phrase))
				return ""; // Nothing to translate...

			Phrase item;

			// Check if the phrase was properly added to the system in the first place
			if(!m_Phrases.ContainsKey(phrase))
			{
				// Unknown phrases are added when they are translated, so they can be persisted and
				// translated later.
				item = new Phrase(phrase, "-unknown-", 0);
				m_Phrases[phrase] = item;
			}
			else
				item = m_Phrases[phrase];

			// Do the actual translation process...
			return item.Translate();
		}

		/// <summary>
		/// Delete all phrases
		/// </summary>
		internal void Reset_()
		{
			// This replaces the dictionary in place and leaves Instance as it is, so references to
			// Instance remain valid.
			m_Phrases = new Dictionary<string, Phrase>();
		}

		/// <summary>
		/// Start a session of prepared phrases
		/// </summary>
		internal void StartUpdateSession_()
		{
			// Clearing both flags means that, after a pass of Prepare calls, only phrases seen in
			// that pass count as referenced.
			foreach (Phrase p in m_Phrases.Values)
			{
				p.Added = false;
				p.Referenced = false;
			}
		}

        /// <summary>
        /// Use this method to identify phrases in dictionary that do not exist in the source code anymore
        /// </summary>
        /// <returns></returns>
		internal List<Phrase> EndUpdateSession_(bool cleanUp)
		{
			List<Phrase> retval = new List<Phrase>();
			// Keys are collected first and removed in a second loop, because removing while
			// enumerating m_Phrases would throw.
			List<string> keys = new List<string>();

			foreach (KeyValuePair<string, Phrase> varPhrase in m_Phrases)
			{
				if (!varPhrase.Value.Referenced)
				{
					retval.Add(varPhrase.Value);
					keys.Add(varPhrase.Key);
				}
			}

			// Delete the redundant phrases - but only if asked to
			if (cleanUp)
			{
				foreach (string key in keys)
				{
					m_Phrases.Remove(key);
				}
			}

			// Return the obsolete values to the caller (or not..)
			return retval;
		}

		#region Xml Serialization method implementations
		// Using Data Contracts breaks the backward compatibility.
		// Use Xml Serialization instead. 

		System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			// Wrap in a try-catch statement and reset the dictionary if anything goes wrong.
			try
			{
				// The reader is consumed whole, and every Phrase element at any depth is read.
				XPathDocument pathDoc = new XPathDocument(reader);
				// Phrases are learned into Instance, not into the object being deserialised. Load
				// relies on this and ignores the deserialised result.
				XPathNodeIterator navPhrases = pathDoc.CreateNavigator().Select("//Phrase");
				while(navPhrases.MoveNext())
				{
					// Get phrase
					string phrase = navPhrases.Current.GetAttribute("text", "");
					phrase = ConvertSpecialCharacters(phrase, false);

					// Get file location
					string file = navPhrases.Current.GetAttribute("file", "");
					int line;

					string lineStr = navPhrases.Current.GetAttribute("line", "");
					// Line numbers are parsed only when a file attribute exists. If the line
					// attribute is missing or not a number, Parse throws and the whole dictionary
					// is reset.
					if(file != string.Empty)
					{
						line = Int32.Parse(lineStr);
					}
					else
					{
						// Backwards compatibility
						file = "-unknown-";
						line = 0;
					}

					// Get translations
					XPathNodeIterator navTranslations = navPhrases.Current.SelectChildren(XPathNodeType.Element);

					while(navTranslations.MoveNext())
					{
						// A translation text containing "Lilla" sets the line to 0 for this and
						// the later translations of the phrase.
						if(navTranslations.Current.Value.Contains("Lilla"))
							line = 0;

						// Get culture
						string culture = navTranslations.Current.GetAttribute("culture", "");

						// Get translated string
						string translated = ConvertSpecialCharacters(navTranslations.Current.Value, false);

						// Add to internal dictionary
						Instance.Learn_(phrase, culture, translated, file, line);
					}
				}
			}
			catch
			{
				// Any failure clears every phrase, including ones already learned from this file,
				// so a partly read file never stays loaded.
				Reset();
			}
		}

		/// <summary>
		/// Escape special characters in the input phrase
		/// </summary>
		/// <param name="source"></param>
		/// <param name="toFile"></param>
		/// <returns></returns>
		public static string ConvertSpecialCharacters(string source, bool toFile)
		{
			string retval = source;

			if(toFile)
			{
				// Quotes are escaped after the control characters. A literal backslash followed by
				// 'n' in the source is not escaped, so it comes back as a newline when read.
				retval = source.Replace("\n", @"\n");
				retval = retval.Replace("\t", @"\t");
				retval = retval.Replace("\r", @"\r");
				retval = retval.Replace(@"""", @"\""");
			}
			else
			{
				retval = source.Replace(@"\n", "\n");
				retval = retval.Replace(@"\t", "\t");
				retval = retval.Replace(@"\r", "\r");
				retval = retval.Replace(@"\""", @"""");
			}
			return retval;
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			foreach(Phrase ph in m_Phrases.Values)
			{
				ph.WriteXml(writer);
			}
		}
		#endregion Xml Serialization method implementations

		#region Public conveniance methods
		public static void Learn(string originalPhrase, CultureInfo targetCulture, string translatedPhrase)
		{
			Instance.Learn_(originalPhrase, targetCulture, translatedPhrase, "-unknown-", 0);
		}

		public static void Learn(string originalPhrase, string translatedPhrase)
		{
			Instance.Learn_(originalPhrase, translatedPhrase, "-unknown-", 0);
		}

		/// <summary>
		/// Translation is done by the active instance. The instance should not be destroyed, however.
		/// </summary>
		/// <param name="phrase"></param>
		/// <returns></returns>
		public static string Translate(string phrase)
		{
			return Instance.Translate_(phrase);
		}

		public static string Translate(string phrase, params object[] args)
		{
			return string.Format(Translate(phrase), args);
		}

		/// <summary>
		/// Learns the given phrase in the system so it can be translated later on.
		/// </summary>
		/// <param name="originalPhrase">the phrase to be translated</param>
		/// <param name="file">the file name that the phrase was identified in</param>
		/// <param name="line">the line number where the phrase was identified</param>
		/// <returns></returns>
		public static bool Prepare(string originalPhrase, string file, int line)
		{
			return Instance.Prepare_(originalPhrase, file, line);
		}

		/// <summary>
		/// Reset the dictionary, deleting all phrases. Mostly to make ready for debugging
		/// the phrase collection.
		/// </summary>
		public static void Reset()
		{
			Instance.Reset_();
		}

		/// <summary>
		/// This method saves the current dictionary to file
		/// </summary>
		public static void Persist()
		{
			// The root element is "Dictionary", taken from XmlRoot. The file is written as UTF-16.
			XmlSerializer xmlSerializer = new XmlSerializer(typeof (Translator));

			// This overwrites the file at xmlPath. After an extraction, that is the copy in the
			// working directory.
			using (XmlTextWriter writer = new XmlTextWriter(xmlPath, Encoding.Unicode))
			{
				writer.Formatting = Formatting.Indented;
                writer.Indentation = 1;
                writer.IndentChar = '\t';

				// THIS IS THE OLD, SIMPLE WAY WITHOUT ANY PREFIX:
				xmlSerializer.Serialize(writer, Instance);
			}
		}
		#endregion Public conveniance methods#

		#region Applying and reading the dictionary..
		
		/// <summary>
		/// Location of the file. 
		/// </summary>
		static string path;

		/// <summary>
		/// Full path to the file...
		/// </summary>
		static string xmlPath;

		/// <summary>
		/// Restores a file from embedded resources and places it on the disk on the location given.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="outputFolder"></param>
		private static void RestoreFileFromResource(string fileName, string outputFolder)
		{
			if (!Directory.Exists(outputFolder))
				Directory.CreateDirectory(outputFolder);

			// Get the static manifest resource

			Assembly myAssembly = Assembly.GetExecutingAssembly();

			// Take a look.. 

			string resourceName = "";
			foreach (string entry in myAssembly.GetManifestResourceNames())
			{
				// The first resource name that contains fileName wins. With no match the name
				// stays empty and the stream is null.
				if (entry.Contains(fileName) && resourceName == "")
					resourceName = entry;
			}

			// Read byte array 
			Stream input = myAssembly.GetManifestResourceStream(resourceName);
			byte[] Buffer = new byte[input.Length];
			// The resource is assumed to be read in one call. A short Read would leave trailing
			// zero bytes.
			input.Read(Buffer, 0, (int)input.Length);

			// Save file
			File.WriteAllBytes(Path.Combine(outputFolder, fileName), Buffer);
		}

		/// <summary>
		/// Reads the dictionary from file, the culture to match and the "plain text" to match (identify source code-element)
		/// </summary>
		/// <returns></returns>
		public static void Load()
		{
			var log = new SimpleLog("TranslatorLog", false);

			try
			{
				// Make sure we have a file to deserialize

				if (xmlPath.StartsWith(@"file:\"))
					xmlPath = xmlPath.Replace(@"file:\", "");

                if (!File.Exists(xmlPath))
                {
                    log.Log("Extracting dictionary from assembly");

                    // Extract from assembly to the current location.
                    path = Directory.GetCurrentDirectory();

                    // Update the location as well...
                    xmlPath = Path.Combine(path, TRANSLATION_XML_FILE);

                    RestoreFileFromResource(TRANSLATION_XML_FILE, path);
                }
                else {
                    log.Log("Reusing existing dictionary");
                }

                // Create the xmlserializer
				XmlSerializer deserializer = new XmlSerializer(typeof(Translator));
				
				// Find the schema name
				path = Directory.GetCurrentDirectory();
				// This path is not kept in the static 'path' field for the schema alone. It is
				// overwritten with the working directory on every Load.
				var xmlSchema = Path.Combine(path, TRANSLATION_XML_SCHEMA);
                var schemas = new XmlSchemaSet();
                schemas.Add("", xmlSchema);

                // Setup validation settings for the xml file - use the scheme in doing so
                var xmlSettings = new XmlReaderSettings();
                // A schema validation error throws inside ReadXml. That exception is caught there
                // and resets the dictionary, so it never reaches the catch below.
                xmlSettings.ValidationType = ValidationType.Schema;
                xmlSettings.Schemas = schemas;

				// Deserialize and store the result so that we can confirm everything is as expected.
				log.Log("File read: " + xmlPath);

				using (XmlReader reader = XmlReader.Create(xmlPath, xmlSettings))
				{
                    var dict = (Translator) deserializer.Deserialize(reader);
                    var lastSentence = string.Empty;
                    Phrase phrase;

                	// The lookup only feeds the log line. An empty last sentence means that key is
                	// missing.
                	if (Instance.m_Phrases.TryGetValue(") does not exist.", out phrase))
					{
						lastSentence = phrase.Key;
					}

					log.Log("No. of phrases: " + Instance.m_Phrases.Count + ", last sentence = " + lastSentence);
				}

			}
            catch (Exception exp)
            {
                log.Log("Exception: " + exp);

            	// Every failure is rethrown as FileNotFoundException, with the original exception
            	// written into the message text.
            	throw new FileNotFoundException("Translation file " + xmlPath + " could not be read. Exception was:\n\n" + exp);
            }
		}

		/// <summary>
		/// This method causes the translator to reload the translation file.
		/// Use this method to refresh configurations and start-up parameters. 
		/// </summary>
		public static void Reload()
		{
			// A fresh instance is installed first, so that Load fills an empty dictionary. Code
			// holding the old Instance keeps the old phrases.
			Instance = new Translator();
			Load();
		}

		/// <summary>
		/// Clear all entries before a session where phrases are prepared using prepare.
		/// </summary>
		public static void StartUpdateSession()
		{
			Instance.StartUpdateSession_();
		}

		/// <summary>
		/// This method generates a list of phrases where the references have been lost and returns all such phrases
        /// cleanUp: If the dictionary should delete unusable phrases
		/// </summary>
		public static List<Phrase> EndUpdateSession(bool cleanUp)
		{
			return Instance.EndUpdateSession_(cleanUp);
		}
		#endregion Applying and reading the dictionary.

	}
}
