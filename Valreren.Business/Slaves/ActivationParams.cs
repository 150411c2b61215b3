using Valreren.Remoting.Configuration;
using System;
using System.Linq;

namespace Valreren.Business.Slaves
{
    /// <summary>
    /// This structure propagates the slave assembly and module name from Controller Module
    /// down to Business Layer (ContainerHandler.Trigger) because only there exists connection
    /// to referenced assembly in "SelectLanguageHandler.TelegramHandlerTpUCInfo".
    /// </summary>
    [Serializable]
    public class ActivationParams
    {
        public string AssemblyName;
        public string ClassName;

        public ActivationParams()
        { }
    }
}
