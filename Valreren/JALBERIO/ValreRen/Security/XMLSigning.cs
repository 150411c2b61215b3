using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.IO;

namespace JALBERIO.ValreRen.Security
{
    /// <summary>
    /// Provides operations for XML Signing and Signature validation.
    /// </summary>
    public class XMLSigning
    {
        /// <summary>
        /// Only the public half of the RSA key is embedded, so this class can check signatures but
        /// cannot create them; SignXML needs the matching private key passed in.
        /// </summary>
        private static String PublicKeyXml = "<RSAKeyValue><Modulus>03P+k5M8VpDSTDhy2hWS6bW9b4fVd/j5i39HX9Sor/xhHC3OC0fK/MQmcS701H1WBCdbgK0y4yQt2I8SgyEfGfP2bpgDNadbo1cknZjntlXc9eKvHTnHDL2lqu6CbNK1FfsW6f3ZtCGajzdtxtd8JI4fFlE/uhMqz0hEJ3mpEkU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Verifies the signing of an XML against the built-in public key.
        /// </summary>
        /// <param name="signedXML">The signed XML document.</param>
        /// <returns>
        /// True, if the signature validates against the public key;
        /// otherwise false.
        /// </returns>
        public static Boolean VerifySignedXML(String signedXML)
        {
            // Any failure, including malformed XML, a missing Signature element or a bad key, ends
            // up in the catch and yields false rather than an exception.
            try
            {
                // Create a new XML document to hold signed XML document
                XmlDocument doc = new XmlDocument();
                // Clearing the resolver stops the parser from fetching external DTDs or entities
                // named in the incoming document.
                doc.XmlResolver = null;

                // Read the signed XML document from the string
                doc.Load(new StringReader(signedXML));

                // Create a new RSA object
                RSA key = new RSACryptoServiceProvider();

                // Load the public key
                key.FromXmlString(PublicKeyXml);

                // Create a new SignedXml object and pass it
                // the XML document class.
                SignedXml signedXml = new SignedXml(doc);

                // Find the "Signature" node and create a new
                // XmlNodeList object.
                signedXml.LoadXml(doc.GetElementsByTagName("Signature")[0] as XmlElement);

                // Check the signature and return the result.
                if (signedXml.CheckSignature(key))
                    return true;
                else
                    return false;
            }
            catch   // we should not give any details about the error to the client as all errors here are programming errors
            {
                // Callers cannot tell a tampered document from unparsable input; both simply
                // return false.
                return false;
            }
        }
        /// <summary>
        /// Signs an XML document using a given signing key.
        /// </summary>
        /// <param name="unsignedXML">The XML document to sign.</param>
        /// <param name="SigningKey">The key to sign the document with.</param>
        /// <returns>The signed XML document.</returns>
        public static String SignXML(String unsignedXML, RSA SigningKey)
        {
            // Create a new XML document.
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver here keeps the document from pulling in external resources
            // before it is signed.
            doc.XmlResolver = null;

            // Load the passed XML string.
            using (StringReader reader = new StringReader(unsignedXML))
                doc.Load(reader);

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(doc);

            // Add the key to the SignedXml document.
            signedXml.SigningKey = SigningKey;

            // Create a reference to be signed.
            Reference reference = new Reference("");

            // Add an enveloped transformation to the reference.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            doc.DocumentElement.AppendChild(xmlDigitalSignature);

            // Save the signed XML document to a string.
            MemoryStream ms = new MemoryStream();
            // Saving to a stream serializes the document together with its appended signature, so
            // the text below is exactly what a receiver would verify.
            doc.Save(ms);
            // The stream is rewound because Save leaves the position at the end, and reading from
            // there would return an empty string.
            ms.Position = 0;
            using (StreamReader reader = new StreamReader(ms))
            { 
                string signedXML = reader.ReadToEnd();
                // The new signature is checked against the built-in public key, so only a key pair
                // matching it produces a returned document.
                if (VerifySignedXML(signedXML))
                    return signedXML;
            }
            
            // This is reached when the document was signed with a key other than the built-in
            // one's private half.
            throw new SigningWithWrongKeyException();
        }
    }
}
