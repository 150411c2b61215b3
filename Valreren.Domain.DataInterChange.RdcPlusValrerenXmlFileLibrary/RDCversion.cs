/*
 * Holds the RDC software version and file format version, turns them into XML text with
 * XmlSerializer and back, and writes that text to disk. BuildXmlFileContent serializes the whole
 * object, so any public read/write property added here ends up in the file. ReadXmlFileContent is
 * the static reverse and reports its outcome through its return value and the failure out
 * parameter.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using OS_Info;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    [System.Serializable]
    public class RDCversion
    {
        // CTOR
        public RDCversion()
        {
            // A new instance describes RDCplus at format v1_0; the serializer runs this
            // constructor first, so elements absent from the XML keep these values.
            RDCswVersion = RDCversions.RDCplus;
            FileFormatVersion = FileFormatVersions.v1_0;
        }
        // Methods
        public string BuildXmlFileContent()
        {
            XmlSerializer formatter = new XmlSerializer(typeof(RDCversion));
            StringWriter writer = new StringWriter();
            formatter.Serialize(writer, this);
            return writer.ToString();
        }
        static public bool ReadXmlFileContent(string content, out RDCversion data, out ReadXmlFileContentFailures failure)
        {
            // Warning is the out value on success; any thrown exception turns it into Fatal and
            // returns false with data null.
            failure = ReadXmlFileContentFailures.Warning;
            XmlSerializer formatter = new XmlSerializer(typeof(RDCversion));
            try
            {
                StringReader reader = new StringReader(content);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so external entities in the content are
                // not loaded.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(reader, settings);
                data = (RDCversion)formatter.Deserialize(xmlReader);
                xmlReader.Close();
                reader.Close();
            }
            catch (Exception)
            {
                failure = ReadXmlFileContentFailures.Fatal;
                data = null;
                return false;
            }
            return true;
        }
        public void SaveToDisk()
        {
            SaveToDisk(
                System.IO.Path.Combine(Environment_.GetFolderPath(Environment.SpecialFolder.Personal), CRDCfolderName),
                CVersionFileName);
        }
        public void SaveToDisk(string folder, string fileName)
        {
            string content = this.BuildXmlFileContent();
            string path = folder;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            path = Path.Combine(path, fileName);
            // Any existing file is deleted before CreateText writes the new content.
            if (File.Exists(path))
                File.Delete(path);
            StreamWriter sw = File.CreateText(path);
            sw.Write(content);
            sw.Close();
        }
        // Constants
        static public string CRDCfolderName = "RDC";
        static public string CVersionFileName = "Version.xml";
        // Properties
        private RDCversions _RDCswVersion;
        public RDCversions RDCswVersion
        {
            get { return _RDCswVersion; }
            set { _RDCswVersion = value; }
        }
        private FileFormatVersions _FileFormatVersion;
        public FileFormatVersions FileFormatVersion
        {
            get { return _FileFormatVersion; }
            set { _FileFormatVersion = value; }
        }
    }
}
