/*
 * Validates an XML log against an XSD named Valreren_Data.xsd in the folder of the executing
 * assembly. The file overload reads the whole document through a validating reader and returns
 * false at the first schema violation. The stream overload copies the stream into a temporary file
 * and passes that file to the file overload.
 */
using System.IO;
using System.Reflection;
using System.Xml.Schema;

namespace GALDALOR.Interface.Valreren.Model.Validation
{
    /// <summary>
    /// Checks a log file against Valreren_Data.xsd, which must sit beside the executing assembly.
    /// </summary>
    public class XmlValidator
    {
        public static bool ValidateXmlAgainstSchema(string xmlFileName)
        {
            string exedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string schemaFileName = Path.Combine(exedir, "Valreren_Data.xsd");
                                       
            // Load schema
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add("", schemaFileName);
             
            bool isValid = true;
             
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
          
            // Fragment conformance lets the reader accept input that is not a single well-formed
            // document, such as several top-level elements.
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            settings.Schemas = schemaSet;
            // No ValidationEventHandler is attached, so a schema error surfaces as an
            // XmlSchemaValidationException during Read and ends the loop at the first error.
            // Warnings are not reported.
            settings.ValidationType = System.Xml.ValidationType.Schema;
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xmlFileName, settings);
 
            // Only XmlSchemaValidationException is caught. Other failures, such as malformed XML,
            // propagate to the caller, and the finally block still closes the reader.
            try
            {
               // Parse the file. 
                while (reader.Read()) ;
 
                System.Diagnostics.Debug.WriteLine("");
                System.Diagnostics.Debug.WriteLine("Xml file is ok!");
            }
            catch (XmlSchemaValidationException e)
            {
               // An error occurred.
                System.Diagnostics.Debug.WriteLine("");
                System.Diagnostics.Debug.WriteLine(e.Message);
                isValid = false;
            }
            finally
            {
                reader.Close();
            }
 
            return isValid;
        }
 
 
        public static bool ValidateXmlAgainstSchema(Stream xmlStream)
        {
            bool result = false;
 
            string tempFile = System.IO.Path.GetTempFileName();
            byte[] buffer = new byte[xmlStream.Length];
            // Rewinds to the start first, so the whole stream is copied whatever its current
            // position. The stream must therefore support Length and Seek.
            xmlStream.Seek(0, SeekOrigin.Begin);
            xmlStream.Read(buffer, 0, buffer.Length);
            System.IO.File.WriteAllBytes(tempFile, buffer);
 
            result = ValidateXmlAgainstSchema(tempFile);
 
            System.IO.File.Delete(tempFile);
                     
            return result;
        }
    }
}
