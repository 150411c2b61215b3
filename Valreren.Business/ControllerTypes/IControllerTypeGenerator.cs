using System.Collections.Generic;

namespace Valreren.Business.ControllerTypes
{
    /// <summary>
    /// One manufacturer's table of controller type byte patterns, collected by ControllerTypeEngine.
    /// </summary>
    interface IControllerTypeGenerator
    {
        List<ControllerType> GenerateControllerTypes();
    }
}
