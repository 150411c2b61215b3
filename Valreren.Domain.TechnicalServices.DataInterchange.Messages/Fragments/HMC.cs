/*
 * Adds nothing to ConcreteValue beyond implementing IHMC; Attributes uses it for humidity.
 */
namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class HMC : ConcreteValue, Protocol.IMessages.Fragments.IHMC
    {
    }
}
