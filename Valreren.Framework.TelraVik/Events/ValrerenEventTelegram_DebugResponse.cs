/*
 * Holds a reply to a debug command: the command answered, its result, a container ID, network and
 * node numbers, four status flags, two fragment counters and an error text. Each value constructor
 * fills the subset that one case needs: entering or leaving debug mode, polling a slave, or
 * deleting a slave from its master. Fields left unset keep their initializers. The wire form is a
 * fixed 25-byte header followed by the error text, which runs to the end of the array with no
 * terminator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Valreren.Framework.TelraVik.Orders;

namespace Valreren.Framework.TelraVik.Events
{
    [Serializable]
    public class ValrerenEventTelegram_DebugResponse : ValrerenEventTelegram
    {
        public override ValrerenEventTelegramType TelegramType
        {
            get { return ValrerenEventTelegramType.DebugResponse; }
        }

        /// <summary>
        /// 0xFF stays as the network and node number whenever a constructor does not set them, as
        /// in the debug-mode case.
        /// </summary>
        private byte m_NetworkNo = 0xFF;
        private byte m_NodeNo = 0xFF;
        private bool m_Tuning = false;
        private bool m_HighPower = false;
        private bool m_Busy = false;
        private bool m_NoResponseNotGivenUp = false;

        /// <summary>
        /// Eleven spaces, so Bytes always has the 11 characters it copies even when no ID was
        /// supplied.
        /// </summary>
        private string m_ContainerID = "           ";
        private string m_ErrorText = "";

        private DebugCommand m_Command;
        private DebugResult m_Result;

        private short m_FragmentsTotal;
        private short m_FragmentsRepeated;

        /// <summary>
        /// Maps the flag to the matching command and result pair. Container ID, addresses, flags
        /// and counters keep their defaults.
        /// </summary>
        public ValrerenEventTelegram_DebugResponse(bool inDebugMode, string errorText)
        {
            if (inDebugMode)
            {
                m_Command = DebugCommand.EnterDebugMode;
                m_Result = DebugResult.EnteredDebugMode;
            }
            else
            {
                m_Command = DebugCommand.ExitDebugMode;
                m_Result = DebugResult.ExitedDebugMode;
            }
            m_ErrorText = errorText;
        }

        /// <summary>
        /// Used for a poll-slave reply: Command is fixed to PollSlave, and every other field comes
        /// from the arguments.
        /// </summary>
        public ValrerenEventTelegram_DebugResponse(DebugResult slaveResult, string containerID, byte networkNo, byte NodeNo,
            bool tuning, bool busy, bool hiPower, bool noResponseNotGivenUp, short fragmentsTotal, 
            short fragmentsRepeated, string errorText)
        {
            m_ContainerID = containerID;
            m_NetworkNo = networkNo;
            m_NodeNo = NodeNo;
            m_ErrorText = errorText;

            m_Command = DebugCommand.PollSlave;
            m_Result = slaveResult;
            m_Tuning = tuning;
            m_Busy = busy;
            m_HighPower = hiPower;
            m_NoResponseNotGivenUp = noResponseNotGivenUp;
            m_FragmentsTotal = fragmentsTotal;
            m_FragmentsRepeated = fragmentsRepeated;
        }

        /// <summary>
        /// Only the DeletedSlaveFromMaster result fills anything. For any other result every field
        /// keeps its initializer, and Command and Result stay at the zero value of their enums.
        /// </summary>
        public ValrerenEventTelegram_DebugResponse(DebugResult result, string containerID, byte networkNo, byte nodeNo, string errorText)
        {
            if (result == DebugResult.DeletedSlaveFromMaster)
            {
                m_Command = DebugCommand.DeleteSlaveFromMaster;
                m_Result = DebugResult.DeletedSlaveFromMaster;
                m_ContainerID = containerID;
                m_ErrorText = errorText;
                m_NetworkNo = networkNo;
                m_NodeNo = nodeNo;
            }
        }

        public ValrerenEventTelegram_DebugResponse(byte[] bytes)
        {
            if ((short)((bytes[0] * 256) + bytes[1]) != (short)TelegramType)
                throw new Exception("Attempted to construct " + TelegramType + " eventtype from bytearray beginning with : " + bytes[0] + " " + bytes[1]);

            m_ContainerID = "";
            // Bytes 2 to 12 hold the container ID as exactly 11 single-byte characters. Padding
            // spaces are kept.
            for (int i = 2; i < 13; i++)
                m_ContainerID += (char)bytes[i];
            m_Command = (DebugCommand)bytes[13];
            m_Result = (DebugResult)bytes[14];
            m_NetworkNo = bytes[15];
            m_NodeNo = bytes[16];
            m_Tuning = (bytes[17] != 0x00);
            m_Busy = (bytes[18] != 0x00);
            m_HighPower = (bytes[19] != 0x00);
            m_NoResponseNotGivenUp = (bytes[20] != 0x00);
            // The fragment counts use BitConverter's machine byte order at offsets 21 and 23,
            // unlike the big-endian type header.
            m_FragmentsTotal = BitConverter.ToInt16(bytes, 21);
            m_FragmentsRepeated = BitConverter.ToInt16(bytes, 23);
            m_ErrorText = "";
            // There is no length field or terminator, so the error text is every byte from offset
            // 25 to the end of the array.
            for (int i = 25; i < bytes.Length; i++)
                m_ErrorText += (char)bytes[i];
        }

        public override byte[] Bytes()
        {
            // 25 fixed bytes plus one per error character, so the error text "Timeout" gives 32
            // bytes. An empty error gives exactly 25.
            byte[] bytes = new byte[25 + m_ErrorText.Length];
            TypeAsBytes.CopyTo(bytes, 0);
            // Exactly 11 characters are copied. A container ID shorter than 11 throws
            // IndexOutOfRangeException, and characters past the eleventh are dropped.
            for (int i = 0; i < 11; i++)
                bytes[i + 2] = (byte)m_ContainerID[i];
            bytes[13] = (byte)m_Command;
            bytes[14] = (byte)m_Result;
            bytes[15] = m_NetworkNo;
            bytes[16] = m_NodeNo;
            // Each flag becomes 0x00 or 0x01, while the reader treats any non-zero byte as true.
            bytes[17] = 0x00; if (m_Tuning) bytes[17] = 0x01;
            bytes[18] = 0x00; if (m_Busy) bytes[18] = 0x01;
            bytes[19] = 0x00; if (m_HighPower) bytes[19] = 0x01;
            bytes[20] = 0x00; if (m_NoResponseNotGivenUp) bytes[20] = 0x01;
            // Each short yields 2 bytes, which fill offsets 21 to 22 and 23 to 24 and end the
            // fixed header.
            Array.Copy(BitConverter.GetBytes(m_FragmentsTotal), 0, bytes, 21, 2);
            Array.Copy(BitConverter.GetBytes(m_FragmentsRepeated), 0, bytes, 23, 2);
            for (int i = 0; i < m_ErrorText.Length; i++)
                bytes[i + 25] = (byte)m_ErrorText[i];

            return bytes;
        }

        #region Properties

        public string ContainerID
        {
            get { return m_ContainerID; }
        }

        public DebugCommand Command
        {
            get { return m_Command; }
        }

        public DebugResult Result
        {
            get { return m_Result; }
        }

        public byte NetworkNo
        {
            get { return m_NetworkNo; }
        }

        public byte NodeNo
        {
            get { return m_NodeNo; }
        }

        public bool Busy
        {
            get { return m_Busy; }
        }

        public bool Tuning
        {
            get { return m_Tuning; }
        }

        public bool HighPower
        {
            get { return m_HighPower; }
        }

        public bool NoRespoonseNotGivenUp
        {
            get { return m_NoResponseNotGivenUp; }
        }

        public short FragmentsTotal
        {
            get { return m_FragmentsTotal; }
        }

        public short FragmentsRepeated
        {
            get { return m_FragmentsRepeated; }
        }

        public string ErrorText
        {
            get { return m_ErrorText; }
        }

        public bool Error
        {
            // True only for a non-empty error text. A null or empty text both read as no error.
            get { return !String.IsNullOrEmpty(m_ErrorText); }
        }

        #endregion Properties

        #region Overrides

        public override string ToString()
        {
            // Gives the type name followed directly by fixed text, with no separator and no field
            // values.
            return TelegramType + "Not implemented";
        }

        #endregion
    }
}
