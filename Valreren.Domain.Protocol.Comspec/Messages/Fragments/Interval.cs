/*
 * Interval is a 9-byte value that counts as valid only when its number parses and its unit is H.
 */
using System.Diagnostics.Contracts;

namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    using IMessages.Fragments;

    public class Interval : AbstractValue, IInterval
    {
        public override bool IsValid()
        {
            return base.IsValid() && Unit == "H";
        }
    }
}
