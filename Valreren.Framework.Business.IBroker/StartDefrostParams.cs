/*
 * Command parameters that hand a target container Guid and container ID straight to
 * ContainerCommandParams, adding no fields.
 */
namespace Valreren.Framework.Business.IBroker
{
    using System;

    using Valreren.Utilities;

    [Serializable]
    public class StartDefrostParams : ContainerCommandParams
    {
        public StartDefrostParams(Guid targetContainer, string contID)
            : base(targetContainer, contID)
        {
        }
    }
}
