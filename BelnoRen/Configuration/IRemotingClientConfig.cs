using Valreren.Framework.Remoting.IConfiguration;
using Valreren.ModelViewController;

namespace BelnoRen.Configuration
{
    /// <summary>
    /// The monitor's remoting configuration: besides the brokers it hands each view its controller.
    /// </summary>
    public interface IRemotingClientConfig : IRemotingConfig
    {
        IMVCController CreateController(IMVCView view);
    }
}
