/*
 * Static helpers for decoding device byte buffers: two raw bytes to 16-bit values in either byte
 * order, and ASCII hex characters to bytes, shorts or strings. Others turn raw bytes back into hex
 * text or trimmed ASCII. The Try methods check the buffer length and every character before
 * parsing, and return false instead of throwing. The Get methods index the array directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Valreren.Utilities {
    public class HexUtils {
        private HexUtils() {
        }

        public static double GetShortFrom2Bytes(byte[] bytes, int pos) {
            // Builds four hex digits, high byte first, and parses them as signed: 0xFF,0x38 gives
            // FF38, which is -200, returned as a double.
            return Convert.ToInt16(bytes[pos].ToString("X2") + bytes[pos + 1].ToString("X2"), 16);
        }

        public static double GetShortFrom2BytesLsbMsb(byte[] bytes, int pos) {
            // Same, but the byte at pos is the low byte: 0x38,0xFF gives -200.
            return Convert.ToInt16(bytes[pos + 1].ToString("X2") +
                                                 bytes[pos].ToString("X2"), 16);
        }

        public static ushort GetUShortFrom2BytesLsbMsb(byte[] bytes, int pos) {
            // Unsigned variant: 0x38,0xFF gives 0xFF38, which is 65336.
            return ushort.Parse(bytes[pos + 1].ToString("X2") +
                                                 bytes[pos].ToString("X2"), NumberStyles.HexNumber);
        }

        /// <summary>
        /// Reads two ASCII hex characters at pos, e.g. '3','F' gives 0x3F; val stays 0 when it
        /// returns false.
        /// </summary>
        public static bool TryGetByteFromAsciiHex(byte[] bytes, int pos, out byte val) {
            string byte_as_hex = "";
            val = 0;
            for (int i = pos; i < pos + 2; i++) {
                if (i >= bytes.Length)
                    return false;
                char c = (char)bytes[i];
                if (ValidAsciiHexChar(c))
                    byte_as_hex += (char)bytes[i];
                else
                    return false;
            }
            val = byte.Parse(byte_as_hex, NumberStyles.HexNumber);
            return true;
        }

        public static bool TryGetShortFromAsciiHex(byte[] bytes, int pos, out double val) {
            string short_as_hex = "";
            val = 0;
            for (int i = pos; i < pos + 4; i++) {
                if (i >= bytes.Length)
                    return false;
                char c = (char)bytes[i];
                if (ValidAsciiHexChar(c))
                    short_as_hex += (char)bytes[i];
                else
                    return false;
            }
            // Four hex digits are parsed as two's complement, so FFFF gives -1.
            val = short.Parse(short_as_hex, NumberStyles.HexNumber);
            return true;
        }

        public static bool TryGetShortFromAsciiHexLsbMsb(byte[] bytes, int pos, out double val) {
            val = 0;
            byte b2;
            byte b1;
            if (!TryGetByteFromAsciiHex(bytes, pos, out b1) ||
                !TryGetByteFromAsciiHex(bytes, pos + 2, out b2))
                return false;
            // The first character pair is the low byte: 3412 gives b1 0x34 and b2 0x12, which is
            // 0x1234 on a little-endian machine.
            val = BitConverter.ToInt16(
                new byte[] {
                    b1, b2
                }, 0);
            return true;
        }

        public static bool TryGetShortFromAsciiHex(byte[] bytes, int pos, out double val, double factor) {
            bool isOk = TryGetShortFromAsciiHex(bytes, pos, out val);
            // Scaling also runs on failure, but val is 0 then, so it stays 0.
            val = val * factor;
            return isOk;
        }

        public static bool TryGetShortFromAsciiHex(byte[] bytes, int pos, out double val, double factor, double minVal, double maxVal) {
            // The range check is inclusive and applies after scaling: 0064 with factor 0.5 gives
            // 50, accepted for 0 to 100. When false, val keeps the out-of-range value.
            if (TryGetShortFromAsciiHex(bytes, pos, out val, factor))
                if (minVal <= val && val <= maxVal)
                    return true;
            return false;
        }

        /// <summary>
        /// Keeps the hex characters themselves, unconverted. On false, val holds the characters
        /// accepted so far.
        /// </summary>
        public static bool TryGetStringFromAsciiHex(byte[] bytes, int pos, int length, out string val) {
            val = string.Empty;
            for (int i = pos; i < pos + length; i++) {
                if (i >= bytes.Length)
                    return false;
                char c = (char)bytes[i];
                if (ValidAsciiHexChar(c))
                    val += (char)bytes[i];
                else
                    return false;
            }
            return true;
        }

        private static bool ValidAsciiHexChar(char c) {
            return (('0' <= c && c <= '9') ||
                    ('A' <= c && c <= 'F') ||
                    ('a' <= c && c <= 'f'));
        }

        public static string GetHexStringFromBytes(byte[] bytes, int pos, int length) {
            string str = string.Empty;
            // No bounds check: a pos or length outside the array throws.
            for (int i = pos; i < pos + length; i++)
                str += bytes[i].ToString("X2");
            return str;
        }

        /// <summary>
        /// Each hex digit becomes its ASCII code, so every input byte yields two output bytes: 0x3F
        /// gives 0x33,0x46.
        /// </summary>
        public static byte[] GetAsciiHexArrayFromBytes(byte[] bytes, int pos, int length) {
            string str = GetHexStringFromBytes(bytes, pos, length);
            List<byte> b = new List<byte>();
            foreach (char c in str)
                b.Add((byte)c);
            return b.ToArray();
        }

        public static string GetStringFromBytes(byte[] bytes, int pos, int length) {
            // Bytes above 0x7F decode to '?' under the ASCII encoding.
            string returnString = Encoding.ASCII.GetString(bytes, pos, length);
            returnString = returnString.Replace("\0", ""); // remove null terminator
            returnString = returnString.Trim(); // whitespaces have 7th bit = 0, 0x20
            return returnString;
        }
    }
}
