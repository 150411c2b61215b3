using System;
using Valreren.Domain.Protocol.IMessages.Fragments;

namespace Valreren.Domain.Protocol.IMessages
{
    public interface IReeferMonitorMessage : IReeferMessage
    {
        IAttributes Attributes { get; }

        IExtAttributes ExtAttributes { get; }

        DateTime FirstCommunication { get; }

        DateTime LastCommunication { get; }
    }
}
