/*
 * Decodes a whole BAPLIE file, cuts it into container groups at a delimiter tag, and builds one
 * BaplieContainer per group, keeping every one of them in Containers. The text before the first
 * delimiter is kept as the header. Results for the caller go into the ReaderStatusData: a summary
 * of at most five failed records, and a flag when no record held useful data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Domain.LoadData.BaplieReader
{
    /// <summary>
    /// This class reads and interprets a BAPLIE message format file.
    /// </summary>
    [DataContract]
    public class BaplieMessage
    {
        /// <summary>
        /// Always true, so CR LF pairs are always removed before splitting.
        /// </summary>
        private const Boolean MetaData_RemoveCrLf = true;

        /// <summary>
        /// Shared with BaplieContainer, which uses these to split a group into segments and a
        /// segment into elements.
        /// </summary>
        public static readonly char[] SegmentDelimiter = { '\'' };
        public static readonly char[] CompositDelimiter = { '+' };

        [DataMember]
        public readonly string MetaData_SourceFileName;
        [DataMember]
        public readonly string MetaData_HeaderAsText;
        [DataMember]
        public string MetaData_MessageParseLog;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawMessageContent"></param>
        /// <param name="lds"></param>
        /// <param name="rsd"></param>
        public BaplieMessage(byte[] rawMessageContent, LoadDataStatus lds, ReaderStatusData rsd)
        {
            // Cleared first because the loop below appends to it.
            rsd.TopOfErrorLog = string.Empty;

            // Groups normally start at the position segment; the check below switches to the
            // equipment segment when EQD+CN+ occurs before the first LOC+147+.
            ContainerGroupDelimiterArray = new[] { "LOC+147+" }; //this is the normal case


            MetaData_SourceFileName = lds.FileName;

            //Convert from bytes[] to string
            string rxTemp = Encoding.Default.GetString(rawMessageContent);

            if (MetaData_RemoveCrLf) // remove CR LF from text
            {
                string removeCrLf = string.Empty + '\r' + '\n';
                // Only CR LF pairs are removed; a lone CR stays and BaplieContainer later turns it
                // into a separator.
                rxTemp = rxTemp.Replace(removeCrLf, string.Empty);
            }

            //Deal with content with a different order
            if (rxTemp.IndexOf("EQD+CN+") < rxTemp.IndexOf("LOC+147+"))
            {
                ContainerGroupDelimiterArray = new[] { "EQD+CN+" };
            }





            //split items in file by container group
            string[] itemsInFileSplitByGroup = rxTemp.Split(ContainerGroupDelimiterArray, StringSplitOptions.None);

            // Fewer than two parts means the delimiter never occurred, so no group exists and
            // Containers stays empty.
            if (itemsInFileSplitByGroup.Length < 2)
            {
                rsd.TopOfErrorLog = "Not a recognized BAPLIE-file according to http://www.gefeg.com/edifact/d08b/s4/mt/ms6.htm";
                return;
            }

            MetaData_HeaderAsText = itemsInFileSplitByGroup[0];

            Boolean messageHeaderFound = false;
            int errorCount = 0;
            for (int index = 1; index < itemsInFileSplitByGroup.Length; index++) //item at index 0 is the messageheader
            {

                // Split removes the delimiter, so it is put back in front of each group for
                // BaplieContainer to find the segment the group starts with.
                BaplieContainer ctr = new BaplieContainer((ContainerGroupDelimiterArray[0] + itemsInFileSplitByGroup[index]), lds);
                // messageHeaderFound ends up true if any container parsed with useful data.
                if (ctr.MetaData_HasUsefulData)
                    messageHeaderFound = true;
                else if (errorCount < 5)
                {
                    // Only the first five failed records are described, each with its raw text and
                    // parse log.
                    rsd.TopOfErrorLog = rsd.TopOfErrorLog + Environment.NewLine +"Errors detected in following record";
                    rsd.TopOfErrorLog = rsd.TopOfErrorLog + Environment.NewLine + ContainerGroupDelimiterArray[0] + itemsInFileSplitByGroup[index];
                    rsd.TopOfErrorLog = rsd.TopOfErrorLog + Environment.NewLine + "Error description: " + ctr.MetaData_ParseLog;
                    errorCount++;
                }
                // Failed records are added too, so Containers can include entries whose
                // MetaData_HasUsefulData is false.
                Containers.Add(ctr);
            }
            if (!messageHeaderFound)
                rsd.ContentButNoRecords = true;

            if (errorCount > 0)
                rsd.TopOfErrorLog = "Error when applying Baplie reader to file" + Environment.NewLine + rsd.TopOfErrorLog;
        }

        /// <summary>
        /// Static, so every instance shares it and it holds the delimiter chosen by the most
        /// recently run constructor.
        /// </summary>
        internal static string [] ContainerGroupDelimiterArray;

        [DataMember]
        public readonly IList<BaplieContainer> Containers = new List<BaplieContainer>();
    }
}
