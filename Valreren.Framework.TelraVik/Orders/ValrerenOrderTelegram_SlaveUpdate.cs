using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using Valreren.Framework.Utilities;

namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// 
    /// The purpose of this class is to inform the LHV of any scanned IDs that satisfy the
    /// filtering requirements of VALREREN_DEVICECOMM.
    /// 
    /// The information in this class will end up in the Order Queue of the Monitor
    /// 
    /// It contains information about the slave ContainerID, the routing and location infermation.
    /// 
    /// KnownType = true, that the containerid matched a know ID in the LHV's configuration. This knowledge
    /// when combined with the locatino infromation can be used to make decision on the processing available for
    /// the slave in question.
    /// 
    /// The kind of processing makes the difference between try/fail,
    /// Those slaves which match a known type and are in a routable location, will be sent to the
    /// processor(LHV). Whereas the other slaves will get a fail sign, and will be handled by the infeed operator.
    /// 
    /// Location and ROuting is informatino is provided by the DEVICECOMM - based on calculation on the 
    /// slavepath from the config-file as well as laser information.
    /// </summary>
    public class ValrerenOrderTelegram_SlaveUpdate : ValrerenOrderTelegram
    {
        private String m_contID;
        private bool m_knownType;
        private TelegramRoutingType m_routing;
        private String m_location;
        private bool m_isRML;
        private byte m_LastMaster_NetNo;
        private byte m_LastMaster_NodeNo;
        

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.SlaveUpdate; }
        }

        public ValrerenOrderTelegram_SlaveUpdate(String contId, bool knownType, String location, TelegramRoutingType routing, bool isRML, byte lastMaster_NetNo, byte lastMaster_NodeNo)
        {
            m_contID = contId;
            m_knownType = knownType;
            m_location = location;
            m_routing = routing;
            m_isRML = isRML;
            m_LastMaster_NetNo = lastMaster_NetNo;
            m_LastMaster_NodeNo = lastMaster_NodeNo;
        }

        public ValrerenOrderTelegram_SlaveUpdate(byte[] bytes)
        {
            if (TelegramType != (ValrerenOrderTelegramType)(bytes[0] * 256 + bytes[1]))
                throw new Exception(
                    $"Attempted to construct {TelegramType} OrderType from bytearray beginning with : {bytes[0]} {bytes[1]}");

            // Same fixed layout as the other orders: type at 0-1, container ID at 2-12.
            m_contID = "";
            for (int i = 0; i < 11; i++)
                m_contID += (char)bytes[i + 2];

            // Any nonzero byte counts as true.
            if (bytes[13] == 0)
                m_knownType = false;
            else
                m_knownType = true;

            // The routing byte is cast without checking that the value is defined, so an unknown
            // value passes through unchanged.
            m_routing = (TelegramRoutingType)bytes[14];

            if (bytes[15] == 0)
                m_isRML = false;
            else
                m_isRML = true;
            
            m_LastMaster_NetNo = bytes[16];
            m_LastMaster_NodeNo = bytes[17];

            // The location has no length field; it takes every byte from offset 18 to the end, so
            // it must come last.
            int n = 18;
            m_location = "";
            while (n < bytes.Length)
            {
                m_location += (char)bytes[n];
                n++;
            }
        }

        public override byte[] Bytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TypeAsBytes);

            // The ID is always written as exactly eleven bytes; a shorter ID is padded with zero
            // bytes and logged, and characters beyond the eleventh are dropped.
            for (int i = 0; i < 11; i++)
            {
                // A null ID throws here.
                if (m_contID.Length >= i + 1)
                    bytes.Add((byte)m_contID[i]);
                else
                {
                    TextLog.WriteErrorLog("ValrerenOrdertelegram_SlaveUpdate foud to short containerID: " + m_contID);
                    bytes.Add(0);
                }
            }

            bytes.Add(m_knownType ? (byte)1 : (byte)0);
            bytes.Add((byte)m_routing);
            bytes.Add(m_isRML ? (byte)1 : (byte)0);
            bytes.Add(m_LastMaster_NetNo);
            bytes.Add(m_LastMaster_NodeNo);
            // Each character is cut to its low byte, so only characters up to 255 survive
            // decoding.
            foreach (char c in m_location)
                bytes.Add((byte)c);

            return bytes.ToArray();

        }

        public override string ToString()
        {
            return TelegramType + ": ContID=" + m_contID + "  KnownType=" + m_knownType.ToString() + "  Routing=" + m_routing.ToString() + "  Location=" + m_location + "  IsRML=" + m_isRML;
        }

        public String ContID
        {
            get { return m_contID; }
        }

        public bool KnownType
        {
            get { return m_knownType; }
        }

        public TelegramRoutingType Routing
        {
            get { return m_routing; }
        }

        public String Location
        {
            get { return m_location; }
        }

        public Byte LastMasterUsed_NetNo
        {
            get { return m_LastMaster_NetNo; }
        }

        public Byte LastMasterUsed_NodeNo
        {
            get { return m_LastMaster_NodeNo; }
        }

        public bool IsRML
        {
            get { return m_isRML; }
        }


    }
}
