/*
 * Adds nothing to ConcreteValue beyond implementing IInterval; Attributes stores the defrost
 * interval in whole hours in it.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class Interval : ConcreteValue, Protocol.IMessages.Fragments.IInterval
    {
    }
}
