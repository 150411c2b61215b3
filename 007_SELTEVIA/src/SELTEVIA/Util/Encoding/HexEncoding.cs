using System.Text;

namespace SELTEVIA.Util.Encoding {
    /// <summary>
    /// Hexadecimal text of byte arrays.
    /// </summary>
    public static class HexEncoding {
        /// <summary>
        /// Two upper-case digits a byte; null gives an empty string.
        /// </summary>
        public static string ToString(byte[] bytes) {
            StringBuilder sb = new StringBuilder();
            if (bytes != null)
                foreach (byte b in bytes) sb.Append(b.ToString("X2"));
            return sb.ToString();
        }
    }
}
