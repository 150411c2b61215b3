/*
 * Splits a 14-byte ident into a 5-byte prefix and a number made of all remaining bytes, reading
 * and writing ASCII in place.
 */
using System;
using System.Linq;
using System.Diagnostics.Contracts;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    using System.Text;

    using IMessages.Fragments;

    public class Ident : AbstractData, IIdent
    {
        public const int ArrayLength = 14;

        public Ident(byte[] rawIdent)
        {
            // A null array becomes 14 zero bytes; Trim doesn't remove zero characters, so such an
            // Ident reads a 5-character Prefix of zero characters and ToString throws.
            if (rawIdent == null)
                rawIdent = new byte[ArrayLength];
            RawData = rawIdent;
        }

        public string Prefix
        {
            get
            {
                try
                {
                    ASCIIEncoding enc = new ASCIIEncoding();
                    // Any failure, such as a null RawData, reads as an empty prefix.
                    return enc.GetString(RawData.Take(5).ToArray()).Trim();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                // A longer value is cut to its first 5 characters by the copy below.
                byte[] bb = enc.GetBytes(value.PadRight(5));
                // Pads to 5 characters, then copies exactly 5 bytes.
                Buffer.BlockCopy(bb, 0, RawData, 0, 5);
            }
        }

        public string Number
        {
            get
            {
                try
                {
                    ASCIIEncoding enc = new ASCIIEncoding();
                    return enc.GetString(RawData.Skip(5).ToArray()).Trim();
                }
                catch (Exception)
                {
                    // Unlike Prefix, a failure here gives null rather than an empty string.
                    return null;
                }
            }
            set
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                int len = RawData.Length - 5;
                var bb = enc.GetBytes(value.PadRight(len));

                // Pads and writes every byte after offset 5, matching the getter.
                Buffer.BlockCopy(bb, 0, RawData, 5, len);
            }
        }

        /// <summary>
        /// Requires a 4-character trimmed prefix and left-pads the number with zeros to 7: prefix
        /// "ABCD " and number "12345" give "ABCD0012345". A number longer than 7 characters is kept
        /// whole.
        /// </summary>
        public override string ToString()
        {
            var p = Prefix.Trim();
            var n = Number.ToString().PadLeft(7, '0');
            if (p.Length != 4)
                throw new ArgumentException("Prefix must be excactly 4 characters.");
            return p + n;
        }
    }
}
