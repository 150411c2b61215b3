using System;

namespace Valreren.Business.Broker
{
    /// <summary>
    /// One plug line of a station in the 4-pole configuration file, e.g.
    /// "PLUG1=070202,BAY:07 ROW:02 TIER:02,1,0": plug number, location (bay, row, tier as two
    /// digits each), readable position, then the channels, kept as written.
    /// </summary>
    class FourpolePlugConfiguration
    {
        private const string c_Plug = "PLUG";

        public int PlugNo { get; set; }
        public int BayNo { get; set; }
        public int RowNo { get; set; }
        public int TierNo { get; set; }
        public string Channels { get; set; }

        /// <summary>
        /// The location follows bay, row and tier, so exchanging them moves the location too.
        /// </summary>
        public string Location
        {
            get { return BayNo.ToString("00") + RowNo.ToString("00") + TierNo.ToString("00"); }
        }

        public FourpolePlugConfiguration(int plugNo, int bayNo, int rowNo, int tierNo, string channels)
        {
            PlugNo = plugNo;
            BayNo = bayNo;
            RowNo = rowNo;
            TierNo = tierNo;
            Channels = channels;
        }

        public string GetPersistationString()
        {
            return c_Plug + PlugNo + "=" + Location + ",BAY:" + BayNo.ToString("00") + " ROW:" + RowNo.ToString("00")
                + " TIER:" + TierNo.ToString("00") + "," + Channels;
        }

        /// <summary>
        /// Returns null when the line is not a plug line or a number does not parse.
        /// </summary>
        public static FourpolePlugConfiguration ConstructFromPersistationString(string configLine)
        {
            if (configLine == null || !configLine.StartsWith(c_Plug))
                return null;
            int eq = configLine.IndexOf('=');
            if (eq < 0)
                return null;
            string[] fields = configLine.Substring(eq + 1).Split(new char[] { ',' }, 3);
            int plugNo, bay, row, tier;
            if (fields.Length < 2 || fields[0].Length != 6
                || !int.TryParse(configLine.Substring(c_Plug.Length, eq - c_Plug.Length), out plugNo)
                || !int.TryParse(fields[0].Substring(0, 2), out bay)
                || !int.TryParse(fields[0].Substring(2, 2), out row)
                || !int.TryParse(fields[0].Substring(4, 2), out tier))
                return null;
            return new FourpolePlugConfiguration(plugNo, bay, row, tier, fields.Length > 2 ? fields[2] : "");
        }
    }
}
