/*
 * Holds a fragment's raw bytes and exposes them as ASCII text, with RawString empty when RawData
 * is null.
 */
using System.Text;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Diagnostics.Contracts;
namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public abstract class AbstractData : IFragment
    {

        public byte[] RawData { get; set; }

        public string RawString
        {
            get
            {
                return RawData != null ? Encoding.ASCII.GetString(RawData) : string.Empty;
            }
        }
    }
}
