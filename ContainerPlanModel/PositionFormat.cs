using System;
using System.Xml.Serialization;

namespace ContainerPlanModel
{
    /// <summary>
    /// How a socket's full name is built from up to four fields (area, slice, row, tier) and the
    /// delimiters between them. A struct, so two formats with the same settings are equal.
    /// </summary>
    [Serializable]
    public struct PositionFormat
    {
        [XmlAttribute]
        public String Delimiter1;
        [XmlAttribute]
        public String Delimiter2;
        [XmlAttribute]
        public String Delimiter3;
        [XmlAttribute]
        public PositionField FormatField1;
        [XmlAttribute]
        public PositionField FormatField2;
        [XmlAttribute]
        public PositionField FormatField3;
        [XmlAttribute]
        public PositionField FormatField4;
        [XmlAttribute]
        public Int32 FormatMaxRowLength;
        [XmlAttribute]
        public Int32 FormatMaxTierLength;
        [XmlAttribute]
        public Boolean FormatZerosInRow;
        [XmlAttribute]
        public Boolean FormatZerosInTier;

        /// <summary>
        /// Bay, two-digit row, two-digit tier with no delimiters, for example "0120304".
        /// </summary>
        public static readonly PositionFormat BBBRRTT = new PositionFormat()
        {
            Delimiter1 = String.Empty,
            Delimiter2 = String.Empty,
            Delimiter3 = String.Empty,
            FormatField1 = PositionField.Slice,
            FormatField2 = PositionField.Row,
            FormatField3 = PositionField.Tier,
            FormatField4 = PositionField.None,
            FormatMaxRowLength = 2,
            FormatMaxTierLength = 2,
            FormatZerosInRow = true,
            FormatZerosInTier = true
        };

        public String PrepareRow(String row)
        {
            return Prepare(row, FormatZerosInRow, FormatMaxRowLength);
        }

        public String PrepareTier(String tier)
        {
            return Prepare(tier, FormatZerosInTier, FormatMaxTierLength);
        }

        /// <summary>
        /// Leading zeros are dropped, then padded back to the maximum length when the format keeps
        /// zeros: row "3" gives "03", or "3" without zeros.
        /// </summary>
        static String Prepare(String value, Boolean zeros, Int32 maxLength)
        {
            String trimmed = value.Trim().TrimStart('0');
            if (trimmed.Length == 0) trimmed = "0";
            return zeros ? trimmed.PadLeft(maxLength, '0') : trimmed;
        }

        /// <summary>
        /// The fields in format order, each after its delimiter; a None field and the delimiter
        /// before it are left out.
        /// </summary>
        public String GetFullName(String areaName, String sliceId, String row, String tier)
        {
            PositionField[] fields = { FormatField1, FormatField2, FormatField3, FormatField4 };
            String[] delimiters = { String.Empty, Delimiter1, Delimiter2, Delimiter3 };
            String name = String.Empty;
            for (int i = 0; i < fields.Length; i++)
            {
                String value;
                switch (fields[i])
                {
                    case PositionField.Area: value = areaName; break;
                    case PositionField.Slice: value = sliceId; break;
                    case PositionField.Row: value = row; break;
                    case PositionField.Tier: value = tier; break;
                    default: continue;
                }
                if (name.Length > 0) name += delimiters[i];
                name += value;
            }
            return name;
        }
    }
}
