using System;
using System.IO;
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;


namespace Valreren.Business.Alarms
{ 
    /// <summary>
    /// Summary description for AlarmActionCategoryFromR5x: Returns the alarm action category to
    /// used by Valreren 6.x from the limited set of so far known information from 5.x fixed
    /// installations!
    /// </summary>
    public class AlarmActionCategoryFromR5x
    {
        #region Original members
        bool m_Inited = false;
        bool m_GivenUp = false;
        const string c_theFilesName = @"alrmcat.ini";
        const string c_R5xPlatformFolder = @"f:\Marine\Projects\Valreren\Platform\Releases";
        const string c_LastKnown5xRelease="Valreren.554";
        const string c_DefaultsFolder = "Defaults";
        const string c_LocalTempFolder = @"c:\temp";
        /// <summary>
        /// Group name, then alarm name, then the category number as written in the file. Groups are
        /// stored under their converted names, alarm names as read.
        /// </summary>
        Dictionary<string, Dictionary<string, int>> m_FileContents = new Dictionary<string, Dictionary<string, int>>();
        #endregion


        #region Constructors and destructors
        public AlarmActionCategoryFromR5x()
        {
            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a zero based category for the given group and alarm names, or the default
        /// category when the file is missing, unreadable or holds no match.
        /// </summary>
        public int GetValreren5xCategory(string groupName, string alarmText)
        {
            //Do a few special cases first
            if (groupName == @"Container Alarms (Valreren)" && alarmText == @"Modem not connected to controller")
                return 1;

            //Read category information, but only first time!
            if (!m_Inited)
            {
                // The file is read at most once per instance; a failed read is remembered and not
                // retried.
                m_GivenUp = !InitValreren5xCategories();
                m_Inited = true;
            }
            if (!m_GivenUp)
            {
                Dictionary<string, int> theCategories = null;
                // Lookups convert the new names to the old spelling, because the dictionary keys
                // keep the file's alarm names.
                if (m_FileContents.TryGetValue(MakeHardcodedConversionR6toR5(groupName), out theCategories))
                {
                    int retval = -1;
                    // The file numbers categories from 1 and the result from 0, so a stored 3
                    // gives 2.
                    if (theCategories.TryGetValue(MakeHardcodedConversionR6toR5(alarmText), out retval))
                        return (retval - 1);//Remember R5 and R6 uses different indexing for categories!
                }
            }
            return AlarmActionCategory.DefaultActionCategory;
        }

        /// <summary>
        /// Just store this little helpfull info right away!
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        string MakeHardcodedConversionR6toR5(string source)
        {
            // The comparison is exact and case sensitive, so only this spelling is mapped.
            if (source == "Actual and expected setpoints differ")
                return "Actual and Expected setpoint differs"; //Note lowercase and Expected when needed!!!
            else if (source == "Container Alarms (Valreren)")
                return "Non slave";
            return source;
        }
        
        /// <summary>
        /// and this is used when reading the file
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        string MakeHardcodedConversionR5toR6(string source)
        {
            // Applied to section names as they are read, so stored groups use the new names.
            if (source == "MCI StarCool")
                return "StarCool";
            else if (source == "MPC2000 Type 5/6 download with USDA/DeepFreeze")
                return "MP3000";
            else if (source == "DAIKIN DECOS IIIb/c")
                return "Daikin";
            else if (source == "Carrier ML2i")
                return "Carrier";
                        
            return source;
        }
        
        /// <summary>
        /// Reads the categories from the file in the local temp folder.
        /// This is not persistant between loads of Valreren6 so it will do this
        /// each time.
        /// </summary>
        /// <returns>True if successfull</returns>
        bool InitValreren5xCategories()
        {
            // Only the local temp folder is searched; if it or the file is missing, the read
            // fails.
            string source = string.Empty;
            if (Directory.Exists(c_LocalTempFolder))
                source = c_LocalTempFolder;
           
            if (source.Equals(string.Empty))
                return false;

            source = Path.Combine(source, c_theFilesName);
            if (!File.Exists(source))
                return false;

            bool restSuccess = false;
            try
            {
                string lastGroupname = string.Empty;
                Dictionary<string, int> lastGroup = null;

                // Read alrmcat.ini
                using(StreamReader theReader = new StreamReader(source))
                {
                    String str;
                    while ((str = theReader.ReadLine()) != null)
                    {
                        // A new section first stores the group collected so far, but only if it
                        // has entries.
                        if (str.StartsWith(@"[")) //Has info's only in section like [Battery status]
                        {
                            if (!lastGroupname.Equals(string.Empty))
                            {
                                // Empty groups are never stored, so every stored group has at
                                // least one alarm.
                                if (lastGroup != null)
                                    if ( lastGroup.Count > 0)//don't add empty collections
                                        m_FileContents.Add(lastGroupname,lastGroup);
                            }
                            // A section line with no closing bracket, or "[]" alone, ends the
                            // whole read as a failure.
                            int index = str.IndexOf(']');
                            if (index <= 0)//never in first position or missing totally
                                return false;
                            // A name seen in two sections makes Add throw, and the catch below
                            // turns that into a failure.
                            lastGroupname = MakeHardcodedConversionR5toR6(str.Substring(1, index - 1));
                            lastGroup = new Dictionary<string, int>();
                        }
                        else //Lines with actions and numbers are stored like this
                        {
                            // LastIndexOf keeps any '=' that is part of the alarm name; for
                            // "A=B=2" the name is "A=B" and the value 2.
                            int index = str.LastIndexOf('=');
                            // Lines without '=' or with it in position 0 or 1 are skipped, so a
                            // name needs at least two characters.
                            if (index <= 1)//same conditions as above
                                continue;//not an error - likely empty line

                            //Convert to integer
                            int number = -1;
                            if (!int.TryParse(str.Substring(index + 1), out number))
                                continue;

                            // Lines before the first section have no group to go into and are
                            // dropped.
                            if (lastGroup == null) //Missing overall container for sub values
                                continue;

                            //Name part - check for extra * used in conjunction with small sets
                            string alarmName = str.Substring(0, index);
                            // Only one trailing '*' is removed; "Name*" and "Name" become the same
                            // key.
                            if (alarmName.EndsWith("*"))
                                alarmName = alarmName.Substring(0, alarmName.Length - 1);

                            if (alarmName.Trim().Equals(string.Empty))
                                continue;
                            
                            // The read only counts as a success once one alarm line has been
                            // accepted.
                            restSuccess = true;
                            // A repeated alarm name in one section makes Add throw, which fails
                            // the whole read.
                            lastGroup.Add(alarmName, number);
                        }
                    }
                    // The last section has no following header, so it is stored here after the
                    // loop ends.
                    if (!lastGroupname.Equals(string.Empty))
                    {
                        if (lastGroup != null)
                            if (lastGroup.Count > 0)//don't add empty collections
                                m_FileContents.Add(lastGroupname, lastGroup);
                    }
                    
                }//Using reader
            }
            catch (Exception)
            {
                return false;
            }

            if (restSuccess)
                return true;
            return false;
        }

        /// <summary>
        /// For "Valreren.554" this returns 554; without a dot after the first character or a number
        /// after it, it returns -1.
        /// </summary>
        private int GetVersionNo(string folderName)
        {
            int pos = folderName.IndexOf(@".");
            if (pos > 0)
            {
                if (int.TryParse(folderName.Substring(pos + 1), out pos))
                    return pos;
            }
            return -1;
        }

        #endregion
    }
}
