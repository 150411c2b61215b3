/*
 * Holds a numeric reading and its unit, with a check that both are usable.
 */
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class ConcreteValue : IValue
    {
        public double? Value { get; set; }
        public string Unit { get; set; }

        public virtual bool IsValid()
        {
            // Valid only when Value is set and Unit is exactly one character other than a space,
            // so "C" passes while "" or " " fails.
            return Value != null && Unit.Length == 1 && Unit != " ";
        }
    }
}
