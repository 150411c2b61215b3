/*
 * Read-only view of a 27-byte location: a 3-character terminal, an 8-character location type, and
 * a yard location made of every byte after offset 11.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics.Contracts;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class Location : AbstractData, ILocation
    {
        public const int ArrayLength = 27;


        /// <summary>
        /// Stores the array as given; a null array makes each getter throw from Skip or Take.
        /// </summary>
        public Location(byte[] rl)
        {
            RawData = rl;
        }

        public string Terminal
        {
            get {
                ASCIIEncoding enc = new ASCIIEncoding();
                return enc.GetString(RawData.Take(3).ToArray()).Trim();
            }
        }

        public string LocationType
        {
            get
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                return enc.GetString(RawData.Skip(3).Take(8).ToArray()).Trim();
            }
        }

        public string YardLocation
        {
            get
            {
                ASCIIEncoding enc = new ASCIIEncoding();
                // Unlike the other getters this one isn't trimmed, so for a 27-byte block it
                // returns all 16 characters with their padding.
                return enc.GetString(RawData.Skip(3).Skip(8).ToArray());
            }
        }
    }
}
