/*
 * Command parameters that pass a target container Guid and container ID unchanged to
 * ContainerCommandParams.
 */
namespace Valreren.Framework.Business.IBroker
{
    using System;

    using Valreren.Utilities;

    [Serializable]
    public class QuickPollParams : ContainerCommandParams
    {
        public QuickPollParams(Guid targetContainer, string contID)
            : base(targetContainer, contID)
        {
        }
    }
}
