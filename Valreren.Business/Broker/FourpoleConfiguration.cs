/*
 * Holds the header text and the station entries of one four-pole configuration file, and converts
 * the whole to and from its line-based text form. Writing puts out the header and then each
 * station's own block. Reading keeps the lines before the first station header as the header. It
 * then has FourpoleStationConfiguration parse blocks one after another through a shared line
 * index, until that parser returns null. While reading, plug locations are checked across all
 * stations, and a station whose number is already present is not added.
 */
using System;
using System.Collections.Generic;

namespace Valreren.Business.Broker
{
    class FourpoleConfiguration
    {
        #region Constants

        // A constant default header is used for new configuration files only
        private const string c_DefaultHeader =
            "[HEADER INFORMATION]\r\n" +
            ";\r\n" +
            ";This file is a configurations file for the four-pole stations being part of\r\n" +
            ";the VALREREN system. The four-pole stations are a number of boxes placed around\r\n" +
            ";the vessel or on the Terminal and are used for picking up the four-pole\r\n" +
            ";signals where no communication means with the reefer container is available.\r\n" +
            ";\r\n" +
            ";Each four-pole station has an ID (identification number) called the\r\n" +
            ";LOSU-number or the SlaveName. The ID can be found at a label on the unit and\r\n" +
            ";must macth one and only one SlaveName in the configuration below.\r\n" +
            ";Each four-pole station has a number of plugs, each with four wires / three signals.\r\n" +
            ";In VALREREN it is presupposed that each plug, and the four-pole cable attached to it,\r\n" +
            ";exactly matches one specific bay, row, tier location. This match must be carefully\r\n" +
            ";specified in the configuration below, for every single station and every single plug.\r\n" +
            ";\r\n" +
            ";CONFIGURATION\r\n" +
            ";=============\r\n" +
            ";\r\n" +
            ";MODULETYPE=\r\n" +
            ";This can be any of the following numbers:\r\n" +
            ";   5 means the FMM, numberofmodules=1, plugininfonumber=1..10\r\n" +
            ";\r\n" +
            ";NUMBEROFMODULES=\r\n" +
            ";This must always be 1.\r\n" +
            ";\r\n" +
            ";PLUGINFONUMBER=\r\n" +
            ";This can be from 1 to 10 and indicates how many four-pole plugs\r\n" +
            ";are in use at this station.\r\n" +
            ";\r\n" +
            ";SLAVENAME=\r\n" +
            ";This is the \"LOSU\" followed by 7 digits being the ID (minus the first digit)\r\n" +
            ";of the power line modem located in the station. This is a unique number\r\n" +
            ";and therefore each VALREREN system has its own configuration file.\r\n" +
            ";\r\n" +
            ";MASTERNO=\r\n" +
            ";This is a number between 0 and 255 and this is an option to\r\n" +
            ";indicate which RMM-MASTER the station must log on to.\r\n" +
            ";If the MASTERNO section is missing or the number\r\n" +
            ";is 255 the station will log onto the first RMM-MASTER found.\r\n" +
            ";\r\n" +
            ";ALTERNATIVENAME=\r\n" +
            ";Customer defined station name which will be shown in the BelnoRen.\r\n" +
            ";\r\n" +
            ";Having edited and saved the configuration, please remember to make a Backup from\r\n" +
            ";the File menu in the BelnoRen, because otherwise\r\n" +
            ";the information in the configuration file will be lost if VALREREN\r\n" +
            ";has to be reinstalled..\r\n" +
            ";\r\n" +
            ";This LOCATION.DAT file is used for: 'Default - please customize'\r\n" +
            ";\r\n" +
            ";Revision log: \r\n";
        #endregion

        #region Private fields

        /// <summary>
        /// Text written ahead of the station blocks: the default header for a new object, or the
        /// lines read before the first station header.
        /// </summary>
        string _usedHeader;
        List<FourpoleStationConfiguration> _stations;
        #endregion

        #region Properties
        public string UsedHeader
        {
            get { return _usedHeader; }
            set { _usedHeader = value; }
        }

        public List<FourpoleStationConfiguration> Stations
        {
            get { return _stations; }
            set { _stations = value; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// A new configuration has the default header and no stations, so GetPersistationString
        /// gives just the header and one line break.
        /// </summary>
        public FourpoleConfiguration()
        {
            UsedHeader = c_DefaultHeader;
            Stations = new List<FourpoleStationConfiguration>();
        }

        /// <summary>
        /// Used only while reading. Rejects null and any station whose StationNo is already
        /// present, returning false. The reader ignores that result, so a later block with a
        /// repeated number is dropped.
        /// </summary>
        private bool AddStation(FourpoleStationConfiguration station)
        {
            if (station == null)
                return false;

            // Default to make sure it is OK to use in all cases
            if (Stations == null)
                Stations = new List<FourpoleStationConfiguration>();

            // Exist already?
            if (GetStation(station.StationNo) != null)
                return false;

            Stations.Add(station);
            return true;

        }

        /// <summary>
        /// Renames the first station whose SlaveName equals oldStationName, using case-sensitive
        /// ordinal comparison, and keeps its number and plugs. Returns false and changes nothing if
        /// no station matches.
        /// </summary>
        public bool ReplaceStation(string oldStationName, string newStationName)
        {
            foreach (FourpoleStationConfiguration station in Stations)
                if (station.SlaveName.Equals(oldStationName))
                {
                    station.SlaveName = newStationName;
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Same as the overload above, but finds the station by its number.
        /// </summary>
        public bool ReplaceStation(int oldStationNo, string newStationName)
        {
            foreach (FourpoleStationConfiguration station in Stations)
                if (station.StationNo == oldStationNo)
                {
                    station.SlaveName = newStationName;
                    return true;
                }

            return false;
        }
        #endregion

        #region Get station
        /// <summary>
        /// Gives the first station with the given number, or null when the list is null, empty or
        /// has no match.
        /// </summary>
        public FourpoleStationConfiguration GetStation(int stationNo)
        {
            if (Stations == null || Stations.Count == 0)
                return null;

            FourpoleStationConfiguration station = Stations.Find(delegate(FourpoleStationConfiguration node)
                    {
                        if (node.StationNo == stationNo)
                            return true;
                        else
                            return false;
                    });

            return station;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Every station block and the header get an extra line break. A blank line therefore
        /// separates consecutive blocks, and with the default header, which already ends in a line
        /// break, one blank line comes before the first station.
        /// </summary>
        public string GetPersistationString()
        {
            string config = UsedHeader + "\r\n";

            foreach (FourpoleStationConfiguration station in Stations)
            {
                config +=  station.GetPersistationString() + "\r\n";
            }

            return config;
        }
        #endregion

        #region Unserialization
        /// <summary>
        /// Returns null when no line starts with the station prefix or when no station parses.
        /// Throws ArgumentException when two plugs share a location. A block the station parser
        /// rejects ends reading, and the stations before it are kept.
        /// </summary>
        public static FourpoleConfiguration ConstructFromGetPersistationString(string[] configLines)
        {
            // Find first station header and offload the first part
            int firstLineToCheck = FourpoleStationConfiguration.GetFirstStationHeaderLineNo(configLines);
            if (firstLineToCheck < 0)
            {
                return null;
            }
            else
            {
                string header = string.Empty;

                // Stops one line short of the first station header, so the line just before it is
                // dropped. That is the blank line GetPersistationString adds after the header, so
                // the header does not grow on each save and load. For example, with the first
                // station at index 5, indices 0 to 3 form the header. A station on the first line
                // gives an empty header.
                for (int i = 0; i < firstLineToCheck - 1; i++)
                {
                    header += configLines[i] + "\r\n";
                }

                FourpoleConfiguration conf = new FourpoleConfiguration();
                conf.UsedHeader = header;

                List<string> locations = new List<string>();

                FourpoleStationConfiguration station = null;
                // firstLineToCheck is passed by ref. The parser leaves it on the blank or comment
                // line that ended a block, and the next call starts from there.
                while (true)
                {
                    station = FourpoleStationConfiguration.ConstructFromGetPersistationString(
                        configLines,
                        ref firstLineToCheck);

                    if (station != null)
                    {
                        // Locations are gathered over all stations, so duplicates in different
                        // stations are caught too. This runs before AddStation, so a dropped
                        // repeated-number station still has its locations recorded.
                        foreach (FourpolePlugConfiguration plug in station.Plugs)
                        {
                            if (locations.Contains(plug.Location))
                            {
                                throw new ArgumentException("Duplicate location in Location.dat file: " + plug.Location);
                            }

                            locations.Add(plug.Location);
                        }

                        conf.AddStation(station);
                    }
                    else
                    {

                        // Reached at the end of the lines or at a rejected block. A file with no
                        // valid station yields null, not an empty configuration.
                        if (conf.Stations.Count > 0)
                        {
                            return conf;
                        }
                        else
                        {
                            return null;
                        }
                    }

                }
            }
        }
        #endregion

    }
}
