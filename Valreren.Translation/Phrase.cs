using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Threading;

namespace Valreren.Translation
{
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <summary>
	/// This class is the backbone of the language translation system. It takes an english string as an input and returns that string in the local language if there is a correct translation available.
	/// </summary>
	public class Phrase:IXmlSerializable
	{
		/// <summary>
		/// This string is used to mark that a certain phrase is not correctly translated
		/// </summary>
		static string MISSING_MARK = @"? Missing ?";

		/// <summary>
		/// The prefix, phrase and culture strings identify the original english phrase
		/// The target culture determines the storage location for m_translations
		/// </summary>
		private string m_Prefix;
		private string m_Phrase;
		private string m_File;
		private int m_Line;
		private bool m_Referenced;
		private bool m_Added;
		private Dictionary<string, string> m_Translations;

		/// <summary>
		/// English always exists - so why not store a value..?
		/// </summary>
		static string US_CULTURE = "en-US";

		/// <summary>
		/// Separates the prefix from the phrase itself
		/// </summary>
		static char SPLIT_MARK = '~';

		/// <summary>
		/// The constructor takes a phrase as an input string and filles in prefix and destring on this string.
		/// </summary>
		/// <param name="originalPhrase"></param>
		public Phrase(string originalPhrase, string file, int line)
		{
			// Only the first '~' is treated as a prefix separator. A phrase with two or more '~'
			// falls to the last branch and is kept whole, so "A~B~C" gets an empty prefix.
			string[] s = originalPhrase.Split(SPLIT_MARK);

			if(s.Length == 1) // No defined prefix
			{
				m_Prefix = "";
				m_Phrase = s[0];
			}
			else if(s.Length == 2) // There IS a prefix - so unwrap it
			{
				// The '~' stays on the prefix so that Key rebuilds the exact original string. For
				// example, "Menu~Open" becomes the prefix "Menu~" and the phrase "Open", and the
				// key is again "Menu~Open".
				m_Prefix = s[0] + SPLIT_MARK;
				m_Phrase = s[1];
			}
			else // Something went wrong - so don't support any prefix then
			{
				m_Prefix = "";
				m_Phrase = originalPhrase;
			}

			// Store location information.
			m_File = file;
			m_Line = line;
			// A new Phrase counts as added and unreferenced until Prepare or StartUpdateSession
			// changes these flags.
			m_Added = true;
			m_Referenced = false;


			// Translate into the selected foreign languages
			m_Translations = new Dictionary<string, string>();

			// Every new phrase starts with these three cultures marked missing, so a saved file
			// lists them for translators to fill in.
			m_Translations["da-DK"] = MISSING_MARK;
			m_Translations["en-US"] = MISSING_MARK; // US is the default language
			m_Translations["de-DE"] = MISSING_MARK;
		}

		/// <summary>
		/// Output the key to the dictionary
		/// </summary>
		public string Key { get { return m_Prefix + m_Phrase; } }

		/// <summary>
		/// Translate the current phrase into the current language.
		/// </summary>
		/// <returns></returns>
		public string Translate()
		{
			// Default to english language
			string retval = m_Phrase;

			// Get the current local from the thread context
			string culture = US_CULTURE; // Defaults to "en-US"
			// With no usable culture the lookup falls back to "en-US". A culture that has no slot
			// yet gets one, so it appears on the next save.
			CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
			if (ci!=null)
				culture = ci.Name;

			// Find translation in selected language
			if(m_Translations.ContainsKey(culture))
			{
				retval = m_Translations[culture];
			}
			else // Value not yet assigned to this
			{
				// Translating in an unseen culture adds a missing entry here, which is a side
				// effect on the shared dictionary.
				m_Translations[culture] = MISSING_MARK;
			}


			// A culture that holds the missing mark still shows the English phrase rather than the
			// marker text.
			if (retval == MISSING_MARK) // the value exists but is not translated
				retval = m_Phrase;

			
			return retval;
		}

		/// <summary>
		/// Used by the system while it is initialized and learning phrases from the source code.
		/// </summary>
		/// <param name="culture"></param>
		/// <param name="inForeignLanguage"></param>
		public void Learn(string culture, string inForeignLanguage)
		{
			// Allow overriding...
			if (m_Translations.ContainsKey(culture))
				m_Translations.Remove(culture);

			// Add the new information
			m_Translations[culture] = inForeignLanguage;
		}

		#region Properties
		/// <summary>
		/// Indicates if this entry has been added to the dictionary.xml file.
		/// </summary>
		public bool Added
		{
			get
			{
				return m_Added;
			}
			set
			{
				m_Added = value;
			}
		}

		/// <summary>
		/// Indicates if this entry was referenced in the source code - or is obsolete.
		/// </summary>
		public bool Referenced
		{
			get
			{
				return m_Referenced;
			}
			set
			{
				m_Referenced = value;
			}
		}

		/// <summary>
		/// The source code file where the Translator.Translate was called
		/// </summary>
		public string File { get { return m_File; } }

		/// <summary>
		/// The line number in the source code file
		/// </summary>
		public int Line
		{
			get
			{
				return m_Line;
			}
			set
			{
				m_Line = value;
			}
		}
		#endregion Properties

		#region Xml Serialization method implementations
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			
		}
		public void WriteXml(XmlWriter writer)
		{
			// <Phrase text="One"><Translation culture="da-DK">Et</Translation></Phrase>
			writer.WriteStartElement("Phrase");
			// The key and every translation are escaped the same way, so that ReadXml can reverse
			// them with ConvertSpecialCharacters(..., false).
			string key = Translator.ConvertSpecialCharacters(Key, true);
			writer.WriteAttributeString("text", key);
			// Only the file name is stored, without a directory. Prepare_ compares against a file
			// name for that reason.
			writer.WriteAttributeString("file", Path.GetFileName(m_File));
			writer.WriteAttributeString("line", m_Line.ToString());

			foreach(KeyValuePair<string, string> Entry in m_Translations)
			{
				writer.WriteStartElement("Translation");

				writer.WriteStartAttribute("culture");
				writer.WriteString(Entry.Key);
				writer.WriteEndAttribute();

				key = Translator.ConvertSpecialCharacters(Entry.Value, true);
				writer.WriteString(key);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
		#endregion Xml Serialization method implementations
	}
}
