using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.IMessages;
using System.Net;

namespace Valreren.Domain.Protocol.Comspec
{
    /// <summary>
    /// objectrepresentation of the Comspec package
    /// </summary>
    [Serializable]
    public class Package 
    {
        /// <summary>
        /// Header bytes: 0-1 length big-endian, 2 task, 3 opcode, 4-7 destination and source, 8
        /// suboperation, 9 unused here.
        /// </summary>
        private const int headerLength = 10;

        /// <summary>
        /// Empty package is header only, so its length field holds 10.
        /// </summary>
        public Package()
        {
            RawData = new byte[headerLength]{0,headerLength,0,0,0,0,0,0,0,0};
        }

        /// <summary>
        /// Length is rewritten from the buffer, so a wrong length field in rp never survives; rp
        /// must hold at least 2 bytes.
        /// </summary>
        public Package(byte[] rp, IPEndPoint point,ProtocolVersion protocolVersion)
        {
            this.activeProtocolVersion = protocolVersion;
            //pointdata can be edited, so i make a new point
            this.RemoteEndpoint = new IPEndPoint(point.Address, point.Port);
            RawData = rp;
            //overwrite the length with the actual length of the package
            Length = this.RawData.Length;
        }


        [XmlIgnore]
        public IPEndPoint RemoteEndpoint { get; set; }

        /// <summary>
        /// Used only when the constructor without arguments leaves it unset.
        /// </summary>
        ProtocolVersion activeProtocolVersion = ProtocolVersion.V1_6;
        

        /// <summary>
        /// this byte array will return the byte array in the format as it will be trasmitted over the network
        /// </summary>
        public byte[] RawData { get; private set; }

        /// <summary>
        /// will return the length of the package
        /// </summary>
        public int Length
        {
            // Only the two low bytes are read, in big-endian order: bytes 0x01, 0x2C give 300.
            get
            {
                if (RawData.Length >= headerLength)
                {
                    byte[] lenBytes = new byte[4];
                    lenBytes[0] = RawData[1];
                    lenBytes[1] = RawData[0];
                    return BitConverter.ToInt32(lenBytes, 0);
                }
                return 0;
            }
            // Only the low 16 bits are stored; lengths above 65535 are cut, e.g. 65546 is written
            // as 10.
            set
            {
                //returns in little endian
                byte[] bytes = BitConverter.GetBytes(value);
                //put little endian in big
                RawData[0] = bytes[1];
                RawData[1] = bytes[0];

            }

        }
        /// <summary>
        /// gets/sets the task
        /// </summary>
        public byte Task
        {
            get { return RawData[2]; }
            private set { RawData[2] = value; }
        }

        /// <summary>
        /// gets/sets the opcode
        /// </summary>
        public byte OpCode
        {
            get { return RawData[3]; }
            private set { RawData[3] = value; }
        }

        /// <summary>
        /// gets/sets the ComputerDestination
        /// </summary>
        public byte ComputerDestination
        {
            get { return RawData[4]; }
            private set { RawData[4] = value; }
        }

        /// <summary>
        /// gets/sets the TaskDestination
        /// </summary>
        public byte TaskDestination
        {
            get { return RawData[5]; }
            private set { RawData[5] = value; }
        }

        /// <summary>
        /// gets/sets the ComputerSource
        /// </summary>
        public byte ComputerSource
        {
            get { return RawData[6]; }
            private set { RawData[6] = value; }
        }

        /// <summary>
        /// gets/sets the TaskSource
        /// </summary>
        public byte TaskSource
        {
            get { return RawData[7]; }
            private set { RawData[7] = value; }
        }

        /// <summary>
        /// gets/sets the suboptype
        /// </summary>
        public byte SubOpCode
        {
            get { return RawData[8]; }
            private set { RawData[8] = value; }
        }

        IReeferMessage reeferMessage = null;

        /// <summary>
        /// gets/sets the reefer message
        /// </summary>
        public IReeferMessage ReeferMessage
        {
            get 
            {
                // Parsed once on first access and then cached, so later changes to RawData or
                // MessageType are not seen.
                if (reeferMessage == null)
                {
                    reeferMessage = MessageFactory.GetMessage(MessageType, activeProtocolVersion, RawData.Skip(headerLength).ToArray());
                }
                return this.reeferMessage;
            }
            set
            {
                this.reeferMessage = value;
            }
        }

        /// <summary>
        /// Opcode 2 carries only Initialize (suboperation 10) and ImAlive; every other opcode maps
        /// the suboperation directly to MessageType.
        /// </summary>
        public Messages.MessageType MessageType
        {
            get
            {
                //only the initialize and im alive messages have opcode 2
                if (OpCode == 2)
                {
                    // Suboperation 10 is compared through headerLength, which shares the value;
                    // changing the header size would break this test.
                    return SubOpCode == headerLength ? MessageType.Initialize : MessageType.ImAlive;
                }
                else
                    return (MessageType)SubOpCode;
            }
            set
            {
                //make sure the set the correct optype and subop
                switch (value)
                {
                    case MessageType.Initialize:
                        OpCode = 2;
                        // Written as headerLength, so this is the value 10 that the getter expects
                        // for Initialize.
                        SubOpCode = headerLength;
                        break;
                    case MessageType.ImAlive:
                        OpCode = 2;
                        SubOpCode = 4;
                        break;
                    // All other types use opcode 3, and the enum value must fit in one byte.
                    default:
                        OpCode = 3;
                        SubOpCode = (byte)value;
                        break;
                }
            }

        }
    }
}
