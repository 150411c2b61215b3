/*
 * Turns a planning-interface message into an outgoing Package by putting a 10-byte header in front
 * of the body that RawDataHelpers serializes.
 */
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.IMessages;
using System;
using System.Net;

namespace Valreren.Domain.Protocol.Comspec
{
    public class PackageBuilder
    {
        public static Package BuildPackage(IPlanningInterfaceMessage msg, ProtocolVersion protocolVersion, IPEndPoint point)
        {
            MessageType messageType;
            byte[] reeferDataBytes =RawDataHelpers.GetRawData(msg, protocolVersion, out messageType);

            // Length, opcode and sub-opcode stay zero here for Package to fill; 0x3B, 0x16 and
            // 0x32 sit at ComputerDestination, ComputerSource and TaskSource.
            byte[] packageData = new byte[] { 0, 0, 0, 0, 0x3B, 0, 0x16, 0x32, 0, 0 };

            int size = packageData.Length + reeferDataBytes.Length;
            byte[] data = new byte[size];

            Buffer.BlockCopy(packageData, 0, data, 0, packageData.Length);
            Buffer.BlockCopy(reeferDataBytes, 0, data, packageData.Length, reeferDataBytes.Length);

            // The constructor writes the total length, e.g. 10 + 18 = 28, and setting MessageType
            // writes opcode and sub-opcode.
            Package package = new Package(data, point, protocolVersion);
            package.MessageType = messageType;

            return package;
        }
    }
}
