/*
 * Declares an enabled flag, a per-container monitoring check and a read trigger for ILGPRSnode
 * objects.
 */
using Valreren.Framework.Business.Interfaces;
using Valreren.Utilities;

namespace Valreren.Framework.Business.IBroker
{
  public interface ILGPRSbroker : IBroker<ILGPRSnode>, ICommandable, IBrokerBase
  {
    bool IsEnabled { get;}
    bool IsContainerMonitored(string containerID);
    void HastenT33read();
  }
}
