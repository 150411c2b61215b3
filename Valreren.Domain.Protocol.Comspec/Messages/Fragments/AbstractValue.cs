/*
 * Reads and writes a 9-byte value field in place: the first 8 ASCII characters hold a number and
 * byte 8 holds a one-character unit. Subclasses narrow IsValid to their allowed units.
 */
using System;
using System.Linq;
using System.Text;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Diagnostics.Contracts;
using System.Globalization;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class AbstractValue : AbstractData, IValue
    {
        /// <summary>
        /// Field width in bytes: 8 for the number plus 1 for the unit.
        /// </summary>
        public static int Length = 9;

        static ASCIIEncoding enc = new ASCIIEncoding();

        public double? Value
        {
            get
            {
                // Blank, non-numeric or missing RawData all end in the catch and give null.
                try
                {
                    var Valstr = enc.GetString(RawData.Take(8).ToArray()).Trim();
                    return double.Parse(Valstr, NumberFormatInfo.InvariantInfo);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                byte[] data;
                if (value != null)
                {
                    
                    // N2 adds two decimals and group separators: -18.5 becomes "-18.50  " after
                    // padding, while 12345.6 becomes "12,345.60", 9 characters, and is rejected
                    // below. The getter's double.Parse accepts the separator.
                    var charData = ((double)value).ToString("N2", CultureInfo.InvariantCulture.NumberFormat).PadRight(8).ToCharArray();
                    if (charData.Length > 8)
                        throw new ArgumentException("Max parsed value length is 8 characters.");
                    data = enc.GetBytes(charData);
                }
                else
                {
                    data = new byte[8] { 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20 };
                }
                // Writes over the existing array, so RawData must already hold at least 8 bytes;
                // the unit byte is left untouched.
                Buffer.BlockCopy(data, 0, RawData, 0, 8);

            }
        }

        public string Unit
        {
            get
            {
                try
                {
                    // Returns everything after byte 8, so a 9-byte field gives one character and a
                    // shorter one gives an empty string.
                    return enc.GetString(RawData.Skip(8).ToArray());
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                // An empty string also throws, because one character is always encoded below.
                char[] arr = value.ToCharArray();
                if (arr.Length > 1)
                    throw new ArgumentException("Max parsed unit length is 1 character.");
                var data = enc.GetBytes(arr, 0, 1)
                            .ToArray();
                RawData[8] = data[0];
            }
        }

        public virtual bool IsValid()
        {
            // A space unit counts as missing, so a blank field is never valid.
            return this.Value.HasValue && Unit.Length == 1 && Unit != " ";
        }

        public override string ToString()
        {
            // Uses the default number format, not N2, so the text can differ from the stored
            // bytes: a stored 5.00 with unit C is shown as "5C".
            if (this.Value.HasValue)
                return Value.Value.ToString(NumberFormatInfo.InvariantInfo) + Unit;
            else
                return string.Empty.PadLeft(8, ' ');
        }

        public static byte[] GetRawData(IValue value)
        {
            return RawDataHelpers.GetRawData(value);
        }
    }
}
