using System;
using System.Collections.Generic;

using Valreren.Utilities;

namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// This class is the base class for either request or reply telegrams.
    /// </summary>
    public abstract class ContainerTelegram
    {
        /// <summary>
        /// Gets the payload of the telegram as a byte array.  Different for send and receive telegrams.
        /// </summary>
        protected abstract List<Byte> Data
        {
            get;
        }

        /// <summary>
        /// This method checks to find the location of a sequence of bytes within the data.  Must find the bytes
        /// within the specified number of bytes (as pisition), or returns -1 if the bytes are not found in order.
        /// </summary>
        public int IndexOf(int maxPositionsToSearch, params byte[] bytesToMatch)
        {
            // find the max number where the match could start and still find the bytes.
            int maxPos = this.Data.Count - bytesToMatch.Length + 1;

            // cut down to specfied number if fewer
            if (maxPositionsToSearch < maxPos)
                maxPos = maxPositionsToSearch;

            // maxPositionsToSearch caps the number of start positions tried, not the bytes read:
            // with a cap of 2 and a 3-byte pattern, bytes up to index 4 are compared.
            for (int i = 0; i < maxPos; i++)
            {
                bool found = true;
                for (int j = 0; j < bytesToMatch.Length; j++)
                {
                    if (Data[i + j] != bytesToMatch[j])
                    {
                        found = false;
                        break;
                    }
                }

                if (found)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Convenience method for string match, does not include null terminator in match.
        /// </summary>
        public int IndexOf(int maxPositionsToSearch, string bytesToMatch)
        {
            // Each char is cast to a byte, so only its low 8 bits are kept; characters above 255
            // do not match as themselves.
            List<byte> bytes = new List<byte>();
            foreach (char c in bytesToMatch)
                bytes.Add((byte)c);
            return this.IndexOf(maxPositionsToSearch, bytes.ToArray());
        }


    }
}
