/*
 * Declares the broker contract for IWebServiceClient objects, adding to the broker and command
 * contracts a help-file fetch by name and a query and removal of offline devices.
 */
using System.Collections.Generic;
using Valreren.Business.IBroker;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Utilities;


namespace Valreren.Framework.Business.IBroker
{
    #region interface IWebServiceClientBroker

    public interface IWebServiceClientBroker :
        Valreren.Framework.Business.IBroker.IBroker<Valreren.Framework.Business.Interfaces.IWebServiceClient>,
        Valreren.Utilities.ICommandable
    {
        byte[] GetPlugInHelpFile(string fileName);
        List<string> GetOfflineDevices();
        int RemoveOfflineDevices(out List<string> itemsThatWereRemoved);
    }
    #endregion
}
    //interface IWebServiceClientBroker
