/*
 * Decodes a 6-byte size/type code into three 2-character ASCII strings: length, height and
 * container type.
 */
using System.Diagnostics.Contracts;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Text;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class SizeType : AbstractData, ISizeType
    {
        public const int ArrayLength = 6;

        /// <summary>
        /// Needs at least 6 bytes; a shorter or null array makes GetString throw. RawData is never
        /// set here, so RawString stays empty.
        /// </summary>
        public SizeType(byte[] bytes)
        {
            var enc = Encoding.ASCII;

            Length = enc.GetString(bytes, 0, 2);
            Height = enc.GetString(bytes, 2, 2);
            ContainerType = enc.GetString(bytes, 4, 2);
        }

        public string Length { get; set; }

        public string Height { get; set; }

        public string ContainerType { get; set; }
    }
}
