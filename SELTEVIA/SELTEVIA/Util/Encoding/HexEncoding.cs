using Valreren.Utilities;

namespace SELTEVIA.Util.Encoding {
    /// <summary>
    /// Bytes as upper-case hex text, two digits a byte.
    /// </summary>
    public static class HexEncoding {
        public static string ToString(byte[] bytes) {
            return HexUtils.GetHexStringFromBytes(bytes, 0, bytes.Length);
        }
    }
}
