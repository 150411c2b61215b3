/*
 * Represents one station block: a numbered header line, key=value settings and a plug list,
 * converted to and from text. Writing puts out the keys in a fixed order, the plug list marker,
 * and the plugs sorted by number. Reading walks the lines from a caller-supplied index and fills
 * local values as keys appear. After the marker it hands lines to FourpolePlugConfiguration. It
 * returns a station only when a blank or comment line ends a complete block, and the shared index
 * lets the caller read consecutive blocks.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Business.Broker
{
    class FourpoleStationConfiguration
    {
        #region Constants
        /// <summary>
        /// The number and a closing bracket follow this prefix, as in "[RML STATION 1]". Its first
        /// occurrence also marks where the file header ends.
        /// </summary>
        private const string c_RML_STATION = "[RML STATION ";
        private const string c_ModuleType = "MODULETYPE=";
        private const string c_NoOfModules = "NUMBEROFMODULES=";
        private const string c_PlugInfoNo = "PLUGINFONUMBER=";
        private const string c_SlaveName = "SLAVENAME=";
        private const string c_MasterNo = "MASTERNO=";
        private const string c_AlternativeName = "ALTERNATIVENAME=";
        /// <summary>
        /// Starts with ';', so the reader meets it in the comment branch and only spots it there.
        /// Only lines after it are parsed as plugs.
        /// </summary>
        private const string c_PlugListStart = ";PLUG,POSITION,CHANNELS";
        #endregion

        #region Private fields

        // [RML STATION x] - 0-255
        int _stationNo;

        // MODULETYPE= - 5 for the moment
        int _moduleType;

        // NUMBEROFMODULES= - 1
        int _noOfModules;


        // SLAVENAME=LOSU - 7 digits Identification number of the slave, with last digit removed
        string _slaveName;

        // MASTERNO= - the master the station logs on to
        int _masterNo;

        // ALTERNATIVENAME Optional name of the station
        string _alternativeName;

        // _plugList is constructed with 1 to 10 _plugInfoList. Information from PLUGINFONUMBER= is not stored since it can be calculated
        List<FourpolePlugConfiguration> _plugList;

        #endregion

        #region Properties
        public int StationNo
        {
            get { return _stationNo; }
            set { _stationNo = value; }
        }

        public int ModuleType
        {
            get { return _moduleType; }
            set { _moduleType = value; }
        }

        public int NoOfModules
        {
            get { return _noOfModules; }
            set { _noOfModules = value; }
        }

        /// <summary>
        /// Derived from the plug list, so the PLUGINFONUMBER written always equals the plug count.
        /// It is 0 while Plugs is null.
        /// </summary>
        public int PlugInfoNo
        {
            get
            {
                if (Plugs == null)
                    return 0;

                return Plugs.Count;
            }
        }

        public string SlaveName
        {
            get { return _slaveName; }
            set { _slaveName = value; }
        }

        public int MasterNo
        {
            get { return _masterNo; }
            set { _masterNo = value; }
        }

        public string AlternativeName
        {
            get { return _alternativeName; }
            set { _alternativeName = value; }
        }

        public List<FourpolePlugConfiguration> Plugs
        {
            get { return _plugList; }
            set { _plugList = value; }
        }
        #endregion

        /// <summary>
        /// Leaves Plugs null; AddPlug creates the list on first use.
        /// </summary>
        public FourpoleStationConfiguration()
        {
        }

        public FourpoleStationConfiguration(int stationNo, int moduleType, int noOfModules, string slaveName, int masterNo, string alternativeName)
        {
            this.StationNo = stationNo;
            this.ModuleType = moduleType;
            this.NoOfModules = noOfModules;
            this.SlaveName = slaveName;
            this.MasterNo = masterNo;
            this.AlternativeName = alternativeName;
            this.Plugs = new List<FourpolePlugConfiguration>();
        }

        #region Serialization
        public bool AddPlug(FourpolePlugConfiguration plug)
        {
            if (plug == null)
                return false;

            // Default to make sure it is OK to use in all cases
            if (Plugs == null)
                Plugs = new List<FourpolePlugConfiguration>();

            Plugs.Add(plug);
            return true;
        }

        /// <summary>
        /// Creates the list even if the line does not parse. Returns false without adding when
        /// FourpolePlugConfiguration cannot build a plug from it.
        /// </summary>
        public bool AddPlug(string configLine)
        {
            // Default to make sure it is OK to use in all cases
            if (Plugs == null)
                Plugs = new List<FourpolePlugConfiguration>();

            FourpolePlugConfiguration plug = FourpolePlugConfiguration.ConstructFromPersistationString(configLine);

            if (plug == null)
                return false;

            Plugs.Add(plug);
            return true;
        }

        /// <summary>
        /// A null SlaveName or AlternativeName is written as an empty value, since string
        /// concatenation treats null as empty. The text ends with a line break after the last plug.
        /// </summary>
        public string GetPersistationString()
        {
            string config = c_RML_STATION + this.StationNo.ToString() + "]\r\n";
            config += c_ModuleType + this.ModuleType.ToString() + "\r\n";
            config += c_NoOfModules + this.NoOfModules.ToString() + "\r\n";
            config += c_PlugInfoNo + this.PlugInfoNo.ToString() + "\r\n";
            config += c_SlaveName + this.SlaveName + "\r\n";
            config += c_MasterNo + this.MasterNo.ToString() + "\r\n";
            config += c_AlternativeName + this.AlternativeName + "\r\n";
            config += c_PlugListStart + "\r\n";

            // Plugs are written in order of their numbers; every plug in the list is saved, so
            // the written count matches PLUGINFONUMBER.
            if (Plugs != null)
            {
                // Sorting a copy leaves Plugs in its own order. List.Sort is not stable, so plugs
                // sharing a PlugNo may come out in either order.
                List<FourpolePlugConfiguration> sortedPlugs = new List<FourpolePlugConfiguration>(Plugs);
                sortedPlugs.Sort((a, b) => a.PlugNo.CompareTo(b.PlugNo));
                foreach (FourpolePlugConfiguration plug in sortedPlugs)
                    config += plug.GetPersistationString() + "\r\n";
            }

            return config;
        }

        #endregion

        #region Unserialization
        /// <summary>
        /// Gives the index of the first line beginning with the station prefix, or -1 if there is
        /// none.
        /// </summary>
        public static int GetFirstStationHeaderLineNo(string[] configLines)
        {
            for (int n = 0; n < configLines.Length; n++)
                if (configLines[n].StartsWith(c_RML_STATION))
                    return n;
            return -1;
        }

        /// <summary>
        /// Returns null on a malformed header or number, on a SLAVENAME that is not 11 characters,
        /// or when the lines run out before a complete block. On success, firstLineToCheck is left
        /// on the line that ended the block.
        /// </summary>
        public static FourpoleStationConfiguration ConstructFromGetPersistationString(
            string[] configLines, ref int firstLineToCheck)
        {
            // Example of this.
            // [RML STATION 1]
            // MODULETYPE=5
            // NUMBEROFMODULES=1
            // PLUGINFONUMBER=1
            // SLAVENAME=LOSU0073246
            // MASTERNO=0
            // ALTERNATIVENAME=RML 4-pole station
            // ;PLUG,POSITION,CHANNELS
            // PLUG1=070202,BAY:70 ROW:17 TIER:82,1,0

            // We consider the element valid if:
            // 1) it starts with [RML STATION xx] where xx is a valid number
            if (configLines.Length <= firstLineToCheck)
                return null;

            // -1 and null mean "not seen yet", so a negative value read from the file counts as
            // missing.
            int stationNo = -1;
            int moduleType = -1;
            int noOfModules = -1;
            int plugInfoNo = -1;
            string slaveName = null;
            int masterNo = -1;
            string alternativeName = null;
            bool startedToReadPlugs = false;
            List<FourpolePlugConfiguration> plugs = new List<FourpolePlugConfiguration>(); ;

            // Lines matching no key are ignored before the marker and tried as plugs after it.
            // Plugs that fail to parse are dropped, so they count against the PLUGINFONUMBER
            // check.
            while (true)
            {
                // End of file, comment or empty line
                if (configLines.Length <= firstLineToCheck ||
                    configLines[firstLineToCheck].StartsWith(";") ||
                    string.IsNullOrWhiteSpace(configLines[firstLineToCheck]))
                {
                    // Check again as we should have found all information
                    if (startedToReadPlugs)
                    {
                        // Every key must be seen with a non-negative value, and the plug count
                        // must equal PLUGINFONUMBER; PLUGINFONUMBER=2 with one valid plug fails. A
                        // failing block is not rejected: scanning continues, and later keys,
                        // including those of the next station, overwrite earlier values.
                        if (stationNo >= 0 && moduleType >= 0 && noOfModules >= 0 && plugInfoNo == plugs.Count && slaveName != null && masterNo >= 0 && alternativeName != null)
                        {
                            return new FourpoleStationConfiguration(
                                stationNo, moduleType, noOfModules, slaveName, masterNo, alternativeName)
                            {
                                Plugs = plugs
                            };
                        }

                        if (configLines.Length <= firstLineToCheck)
                            return null;
                    }
                    else
                    {
                        if (configLines.Length <= firstLineToCheck)
                            return null;

                        // Blank lines and other comments before the marker are skipped.
                        if (configLines[firstLineToCheck].StartsWith(c_PlugListStart))
                            startedToReadPlugs = true;
                    }
                }

                else if (configLines[firstLineToCheck].StartsWith(c_RML_STATION))
                {
                    // For "[RML STATION 12]" this gives "12]".
                    string number = 
                        configLines[firstLineToCheck].Substring(
                        c_RML_STATION.Length);

                    // Trims trailing characters until the last one is a digit, e.g. "12]" becomes
                    // "12". A header with no digit after the prefix runs the string empty and
                    // returns null.
                    while (true)
                    {
                        if (number.Length == 0)
                            return null;

                        if (number[number.Length - 1] >= '0' &&
                            number[number.Length - 1] <= '9')
                        {
                            break;
                        }
                        else
                        {
                            number = number.Substring(0, number.Length - 1);
                        }
                    }

                    // The trimmed text must parse as a whole. "[RML STATION 1a2]" trims to "1a2",
                    // which fails, so null is returned.
                    if (!int.TryParse(number, out stationNo))
                        return null;
                }

                else if (configLines[firstLineToCheck].StartsWith(c_ModuleType))
                {
                    string number =
                        configLines[firstLineToCheck].Substring(
                        c_ModuleType.Length);

                    if (!int.TryParse(number, out moduleType))
                        return null; ;
                }
                else if (configLines[firstLineToCheck].StartsWith(c_NoOfModules))
                {
                    string number =
                        configLines[firstLineToCheck].Substring(
                        c_NoOfModules.Length);

                    if (!int.TryParse(number, out noOfModules))
                        return null; ;
                }
                else if (configLines[firstLineToCheck].StartsWith(c_PlugInfoNo))
                {
                    string number =
                        configLines[firstLineToCheck].Substring(
                        c_PlugInfoNo.Length);

                    if (!int.TryParse(number, out plugInfoNo))
                        return null; ;
                }
                else if (configLines[firstLineToCheck].StartsWith(c_SlaveName))
                {
                    slaveName =
                        configLines[firstLineToCheck].Substring(
                        c_SlaveName.Length);

                    // The value must be exactly 11 characters, as "LOSU0073246" is. Its content is
                    // not otherwise checked.
                    if (slaveName.Length != 11)
                        return null;
                }
                else if (configLines[firstLineToCheck].StartsWith(c_MasterNo))
                {
                    string number =
                        configLines[firstLineToCheck].Substring(
                        c_MasterNo.Length);

                    if (!int.TryParse(number, out masterNo))
                        return null;
                }
                else if (configLines[firstLineToCheck].StartsWith(c_AlternativeName))
                {
                    // May be empty; only the key has to be present.
                    alternativeName =
                        configLines[firstLineToCheck].Substring(
                        c_AlternativeName.Length);

                }
                else if (startedToReadPlugs)
                {
                    FourpolePlugConfiguration plug = FourpolePlugConfiguration.ConstructFromPersistationString(
                        configLines[firstLineToCheck]);

                    if (plug != null)
                        plugs.Add(plug);
                }

                // Each branch that does not return moves on one line, including a blank or comment
                // line after an incomplete block.
                firstLineToCheck++;
            }
        }
        #endregion

    }
}
