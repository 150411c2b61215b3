/*
 * Builds and parses the order that adds a network, whose wire layout depends on the transmission
 * type in byte 3. The parsing constructor reads only the fields that belong to that type: RS2Lan
 * takes an IP and port from offsets 4..9, WDM_Danbuss takes node, UART, baud and the slave table
 * from offsets 10..144, and other types get zeros. Bytes() writes every field at fixed offsets
 * whatever the type, so a parsed object always goes back out in the full layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Valreren.Framework.TelraVik.Orders
{
    /// <summary>
    /// AddNetwork order; Bytes() always writes 145 bytes: 17 header bytes plus a 128-byte
    /// slaves-to-poll table at offset 17.
    /// </summary>
    public class ValrerenOrderTelegram_AddNetwork : ValrerenOrderTelegram
    {
        private byte m_network;
        private NetworkTransmissionType m_netType;
        /// <summary>
        /// The first constructor keeps the caller's array itself, not a copy, so later changes to
        /// it show up in Bytes().
        /// </summary>
        private byte[] m_ip;
        private Int16 m_port;
        private byte m_OwnNodeNo;
        private Int16 m_Uart_BaseAddress;
        private Int16 m_Uart_Irq;
        private Int16 m_BaudRate;
        private byte[] m_SlavesToPoll;

        public override ValrerenOrderTelegramType TelegramType
        {
            get { return ValrerenOrderTelegramType.AddNetwork; }
        }


        /// <summary>
        /// Values are stored as given without checks; ip needs at least four bytes or Bytes()
        /// throws when copying it.
        /// </summary>
        public ValrerenOrderTelegram_AddNetwork(NetworkTransmissionType netType, byte networkID, byte[] ip, Int16 port, byte ownNodeNo, Int16 uartBaseAddress, Int16 uartIRQ, Int16 baudRate, byte[] slavesToPoll)
        {
            m_network = networkID;
            m_netType = netType;
            m_ip = ip;
            m_port = port;
            m_OwnNodeNo = ownNodeNo;
            m_Uart_BaseAddress = uartBaseAddress;
            m_Uart_Irq = uartIRQ;
            m_BaudRate = baudRate;
            m_SlavesToPoll = slavesToPoll;
        }

        public ValrerenOrderTelegram_AddNetwork(byte[] bytes)
        {
            // A mismatched type code throws before any field is read; only bytes 0 and 1 are
            // touched by this check.
            if ((Int16)(bytes[0] * 256 + bytes[1]) != (Int16)this.TelegramType)
                throw new System.Exception("Attempted to construct " + this.TelegramType + " OrderType from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_network = bytes[2];
            // The cast is not range-checked, so an unknown value falls through to the branch that
            // zeroes everything else.
            m_netType = (NetworkTransmissionType)bytes[3];
            // Only RS2Lan reads an IP and port; its node, UART, baud and slave fields keep their
            // defaults of zero and null.
            if (m_netType == NetworkTransmissionType.RS2Lan)
            {
                (m_ip = new byte[4])[0] = bytes[4];
                m_ip[1] = bytes[5];
                m_ip[2] = bytes[6];
                m_ip[3] = bytes[7];
                // Read as a signed 16-bit value: bytes 0xC3 0x50 give -15536 rather than 50000,
                // and Bytes() casts through UInt16, so they go back out as 0xC3 0x50.
                m_port = (Int16)(bytes[8] * 256 + bytes[9]);
            }
            else
            {
                // Non-RS2Lan messages carry no address, so fixed values fill IP and port, keeping
                // m_ip non-null for Bytes() and the IP getter.
                m_ip = new byte[]{0,1,2,3};
                m_port = 4;
                if (m_netType == NetworkTransmissionType.WDM_Danbuss)
                {
                    m_OwnNodeNo = bytes[10];
                    m_Uart_BaseAddress = (Int16)(bytes[11] * 256 + bytes[12]);
                    m_Uart_Irq = (Int16)(bytes[13] * 256 + bytes[14]);
                    m_BaudRate = (Int16)(bytes[15] * 256 + bytes[16]);
                    m_SlavesToPoll = new byte[128];
                    // Needs the full 145 bytes; Array.Copy throws if fewer than 128 bytes follow
                    // offset 17.
                    Array.Copy(bytes, 17, m_SlavesToPoll, 0, 128);
                }
                else
                {
                    m_OwnNodeNo =0;
                    m_Uart_BaseAddress = 0;
                    m_Uart_Irq = 0;
                    m_BaudRate = 0;
                    m_SlavesToPoll = null;
                }
            }
        }

        public override byte[] Bytes()
        {
            byte[] ret = new byte[145];
            TypeAsBytes.CopyTo(ret, 0);
            ret[2] = m_network;
            ret[3] = (byte)m_netType;
            // Copies exactly four bytes; a null or shorter m_ip makes Array.Copy throw.
            Array.Copy(m_ip, 0, ret, 4, 4);
            // 16-bit fields go out big-endian, so port 502 becomes 0x01 0xF6.
            ret[8] = (byte)((UInt16)m_port >> 8);
            ret[9] = (byte)((UInt16)m_port & 0xFF);
            ret[10] = m_OwnNodeNo;
            // For values 0..32767 division gives the same big-endian pair as the shifts used for
            // port and baud: 1000 becomes 3 and 232.
            ret[11] = (byte)(m_Uart_BaseAddress / 256);
            ret[12] = (byte)(m_Uart_BaseAddress % 256);
            ret[13] = (byte)(m_Uart_Irq / 256);
            ret[14] = (byte)(m_Uart_Irq % 256);
            ret[15] = (byte)((UInt16)m_BaudRate >> 8);
            ret[16] = (byte)((UInt16)m_BaudRate & 0xFF);
            // A null table leaves offsets 17..144 zero; a table longer than 128 bytes makes
            // Array.Copy throw.
            if (m_SlavesToPoll != null)
                Array.Copy(m_SlavesToPoll, 0, ret, 17, m_SlavesToPoll.Length);
            return ret;
        }

        public override string ToString()
        {
            string ret = TelegramType + ": Network " + m_network + ", netType " + m_netType;
            // Only RS2Lan shows its address; other types print network and type alone.
            if (m_netType == NetworkTransmissionType.RS2Lan)
                ret += ", ip " + m_ip[0] + "." + m_ip[1] + "." + m_ip[2] + "." + m_ip[3] + ", port " + m_port;
            return ret;
        }


        public Byte Network
        {
            get { return m_network; }
        }
        public NetworkTransmissionType TransmissionType
        {
            get {return m_netType; }
        }

        /// <summary>
        /// Returns the stored array, so changes by the caller alter what Bytes() sends.
        /// </summary>
        public byte[] IP
        {
            get { return m_ip; }
            
        }

        public Int16 Port
        {
            get { return m_port; }
            
        }


        public byte OwnNodeNo
        {
            get
            {
                return m_OwnNodeNo;
            }
        }
        
       
        public Int16 Uart_BaseAddress
        {
            get { return m_Uart_BaseAddress; }
        }
       
        public Int16 Uart_Irq
        {
            get { return m_Uart_Irq; }
        }
        
        public Int16 BaudRate
        {
            get { return m_BaudRate; }
        }
        
        /// <summary>
        /// Null for any parsed type other than WDM_Danbuss; otherwise exactly 128 bytes when
        /// parsed.
        /// </summary>
        public byte[] SlavesToPoll
        {
            get { return m_SlavesToPoll; }
        }

    }
}
