/*
 * Views a 27-byte block as three 9-byte temperature fields, USDA1 to USDA3 at offsets 0, 9 and 18.
 * Getters hand out copies, so edits must be assigned back through the setters, which overwrite
 * exactly 9 bytes each.
 */
using System;
using System.Linq;
using System.Diagnostics.Contracts;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class ExtAttributes : AbstractData,IFragment, IExtAttributes
    {
        public const int ArrayLength = 27;

        /// <summary>
        /// The array is kept as given with no null or length check, unlike Attributes, which
        /// replaces null with a zeroed buffer.
        /// </summary>
        public ExtAttributes(byte[] bytes)
        {
            RawData = bytes;
        }

        public ITemperature USDA1
	    {
#pragma warning disable 612,618
            get { return new Temperature { RawData = RawData.Take(9).ToArray() }; }
            set { Buffer.BlockCopy(Temperature.GetRawData(value), 0, RawData, 0, 9); }
#pragma warning restore 612,618
	    }

        public ITemperature USDA2
        {
#pragma warning disable 612,618
            get { return new Temperature { RawData = RawData.Skip(9).Take(9).ToArray() }; }
            set { Buffer.BlockCopy(Temperature.GetRawData(value), 0, RawData, 9, 9); }
#pragma warning restore 612,618
        }

        public ITemperature USDA3
        {
#pragma warning disable 612,618
            get { return new Temperature { RawData = RawData.Skip(18).Take(9).ToArray() }; }
            set { Buffer.BlockCopy(Temperature.GetRawData(value), 0, RawData, 18, 9); }
#pragma warning restore 612,618
        }
    }
}
