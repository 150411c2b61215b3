using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.Slaves
{
    /// <summary>
    /// A container as the server's own code handles it: besides what clients read, its data
    /// points are written from the polling sequences, planning data and the brokers.
    /// </summary>
    public interface IReeferContainerBusiness : IControllerSequenceHandlerOwner
    {
        new bool IsSpecialReefer { get; set; }
    }
}
