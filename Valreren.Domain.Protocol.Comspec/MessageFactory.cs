/*
 * Maps between wire message types and message objects in both directions. GetMessage turns a
 * MessageType and its raw bytes into the matching concrete message, and GetMessageType recovers
 * the MessageType from an existing message by type tests. A new message kind needs a case in the
 * switch and a test in the if chain, or one direction will miss it. Both methods are static and
 * keep no state.
 */
using System;
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.IMessages;
using System.Diagnostics.Contracts;

namespace Valreren.Domain.Protocol.Comspec
{
    public class MessageFactory
    {
        /// <summary>
        /// Only ReeferData and ReeferMonitor receive protocolVersion; the other kinds parse
        /// RawMessage without it. Any checking of RawMessage is left to each constructor.
        /// </summary>
        public static IReeferMessage GetMessage(MessageType MessageType, ProtocolVersion protocolVersion, byte[] RawMessage)
        {
            IReeferMessage message = null;
            switch (MessageType)
            {
                case MessageType.Initialize:
                    message = new InitializeMessage(RawMessage);
                    break;
                case MessageType.ImAlive:
                    message = new ImAliveMessage(RawMessage);
                    break;
                case MessageType.ReeferData:
                    message = new ReeferDataCommand(RawMessage, protocolVersion);
                    break;
                case MessageType.ReeferDelete:
                    message = new ReeferDeleteCommand(RawMessage);
                    break;
                case MessageType.ReeferKeyChange:
                    message = new ReeferKeyChangeCommand(RawMessage);
                    break;
                case MessageType.ReeferMonitor:
                    message = new ReeferMonitorCommand(RawMessage, protocolVersion);
                    break;
                case MessageType.ReloadAllReeferData:
                    message = new ReloadAllReeferDataCommand(RawMessage);
                    break;
                case MessageType.ReeferMonitorRequest:
                    message = new ReeferMonitorRequestCommand(RawMessage);
                    break;
                // An unlisted MessageType gives null rather than an exception, so callers must
                // check the result.
                default:
                    message = null;
                    break;
            }
            return message;
        }



        /// <summary>
        /// The first passing test wins, so a message that implements several of these interfaces
        /// gets the earliest type, and IReeferDataMessage is tested last. A null message fails
        /// every is test and reaches the NotImplementedException, as does any unlisted type.
        /// </summary>
        public static MessageType GetMessageType(IReeferMessage message)
        {
            if (message is InitializeMessage)
                return MessageType.Initialize;
            else
                if (message is ImAliveMessage)
                    return MessageType.ImAlive;
                else
                    if (message is IReloadAllReeferDataMessage)
                        return MessageType.ReloadAllReeferData;
                    else
                        if (message is IReeferChangeKeyMessage)
                            return MessageType.ReeferKeyChange;
                        else
                            if (message is IReeferDeleteMessage)
                                return MessageType.ReeferDelete;
                            else
                                if (message is IReeferMonitorMessage)
                                    return MessageType.ReeferMonitor;
                                else
                                    if (message is IReeferMonitorRequestMessage)
                                        return MessageType.ReeferMonitorRequest;
                                    else
                                        if (message is IReeferDataMessage)
                                            return MessageType.ReeferData;
                                        else
                                            throw new NotImplementedException("The message type was not recognized");
        }

    }
}
