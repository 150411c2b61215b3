using System;
using System.Collections.Generic;
using System.Text;

using Valreren.Utilities;
using Valreren.Framework.TelraVik;
using System.Xml.Serialization;


namespace Valreren.Business.Telegrams
{
    /// <summary>
    /// A container telegram is a full communciation message betwen .  It holds a short description of the purpose of the telegram as well as 
    /// the full set of bytes that are to be sent/received.  Note that each subclass has a different payload.
    /// </summary>
    public class ContainerTelegramRequest : ContainerTelegram
    {
        

        /// <summary>
        /// Comments below use M301 for the transmit type in which InteractDelay and ReplyLength
        /// apply; this class stores them without checking.
        /// </summary>
        private TelegramCommandType m_xmitType;
        
        /// <summary>
        /// Time to wait after sending a M301 xmit telegram before checking for reply.  Valid values are in
        /// 0.2 sec increments, between zero and maximum of 25 seconds.  Value is ignored and forced to 
        /// zero for other command types.
        /// </summary>
        private TimeSpan m_interactDelay = new TimeSpan();

        /// <summary>
        /// If zero then no reply is expected.  Overrides History Length when present.
        /// Ignored for commands other than M301.  Optional for M301, defaults to maximum reply length.
        /// </summary>
        private int m_replyLength = 0;



        /// <summary>
        /// This creates an empty telegram.  Typically the Payload is then set by calling the appropriate
        /// helper methods (defined in subclasses).
        /// </summary>
        public ContainerTelegramRequest(TelegramCommandType xmitType)
        {
            m_xmitType = xmitType;
        }

        /// <summary>
        /// Going through the InteractDelay setter enforces the 25 s limit; replyLength is stored
        /// without any check.
        /// </summary>
        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, int replyLength, params byte[] payload)
        {
            m_xmitType = xmitType;
            this.InteractDelay = interactDelay;
            m_replyLength = replyLength;

            m_payload.AddRange(payload);
        }

        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, int replyLength, string payload)
        {
            m_xmitType = xmitType;
            this.InteractDelay = interactDelay;
            m_replyLength = replyLength;

            this.PayLoadAsString = payload;
        }

        /// <summary>
        /// The RCD message type byte is always the first payload byte, ahead of the given payload.
        /// </summary>
        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, int replyLength, RCDCommand RCDMessageType, params byte[] payload)
        {
            m_xmitType = xmitType;
            this.InteractDelay = interactDelay;
            m_replyLength = replyLength;
            m_payload.Add((byte)RCDMessageType);
            m_payload.AddRange(payload);
        }

        /// <summary>
        /// The header byte goes first, ahead of the RCD message type byte and the given payload.
        /// </summary>
        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, ValrerenTelegramHeader header, RCDCommand RCDMessageType, int replyLength, params byte[] payload)
            : this(xmitType, interactDelay, replyLength, RCDMessageType, payload)
        {
            m_payload.Insert(0, (byte)header);
        }

        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, int replyLength, RCDCommand RCDMessageType, string payload)
        {
            m_xmitType = xmitType;
            this.InteractDelay = interactDelay;
            m_replyLength = replyLength;
            m_payload.Add((byte)RCDMessageType);
            // Each char is cast to a byte, keeping the low 8 bits; text outside 0–255 is altered.
            foreach (char c in payload)
                m_payload.Add((byte)c);
        }

        /// <summary>
        /// The same telegram with the fields named as the slave sees them: the master command, if
        /// any, goes first in the payload, ahead of the slave data.
        /// </summary>
        public ContainerTelegramRequest(TelegramCommandType commandType, TimeSpan maxDuration, int slaveTargetAddress, byte[] slaveData, RCDCommand? masterCommand = null)
            : this(commandType, maxDuration, slaveTargetAddress, masterCommand, slaveData)
        {
        }

        public ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan timeout, byte container, byte[] slaveData, RCDCommand? command = null)
            : this(xmitType, timeout, container, command, slaveData)
        {
        }

        private ContainerTelegramRequest(TelegramCommandType xmitType, TimeSpan interactDelay, int replyLength, RCDCommand? rcdCommand, byte[] payload)
        {
            m_xmitType = xmitType;
            this.InteractDelay = interactDelay;
            m_replyLength = replyLength;
            if (rcdCommand.HasValue)
                m_payload.Add((byte)rcdCommand.Value);
            m_payload.AddRange(payload);
        }

        /// <summary>
        /// Xmit telegram type.
        /// </summary>
        public TelegramCommandType XmitType
        {
            get { return m_xmitType; }
            set { m_xmitType = value; }
        }

        /// <summary>
        /// Time to wait after sending a M301 xmit telegram before checking for reply.  Valid values are in
        /// 0.2 sec increments, between zero and maximum of 25 seconds.  Value is ignored and forced to 
        /// zero for other command types.
        /// </summary>
        public TimeSpan InteractDelay
        {
            get { return m_interactDelay; }
            set
            {
                // Only the upper limit is checked here. Negative values and steps other than 0.2 s
                // are accepted, and 25 s itself passes.
                if (value.TotalSeconds > 25)
                    throw new System.ArgumentException("No more than 25s can be represented when sending InteractiveDelay. Value was " + value);
                m_interactDelay = value;
            }
        }

        /// <summary>
        /// If zero then no reply is expected.  Overrides History Length when present.
        /// Ignored for commands other than M301.  Optional for M301, defaults to maximum reply length.
        /// </summary>
        public int ReplyLength
        {
            get { return m_replyLength; }
            set { m_replyLength = value; }
        }

        /// <summary>
        /// Byte representation of the payload (without header).
        /// </summary>
        public byte[] Payload
        {
            // Returns a copy, so changes to the array do not reach the telegram; use the setter or
            // AddPayloadBytes instead.
            get { return m_payload.ToArray(); }
            set
            {
                m_payload.Clear();
                m_payload.AddRange(value);
            }
        }
        /// <summary>
        /// Convenience method for getting sending a telegram as a string (body data).
        /// Caution: returns a string - real telegram payload is a sequence of bytes.
        /// </summary>
        public string PayLoadAsString
        {
            get
            {
                StringBuilder res = new StringBuilder();

                foreach (byte c in m_payload)
                {
                    // Each byte maps to the char with the same code (0–255), so a round trip
                    // through the setter keeps the bytes.
                    res.Append((char)c);
                }
                return res.ToString();
            }

            set
            {
                m_payload.Clear();
                foreach (char c in value)
                    m_payload.Add((byte)c);
            }
        }


        protected override List<byte> Data
        {
            // This is the live list, so base-class searches see appended bytes straight away.
            get { return this.m_payload; }
        }
        #region Helper Methods and helper variables

        /// <summary>
        /// This is the actual payload to be sent.
        /// </summary>
        private List<byte> m_payload = new List<byte>();

        public void AddPayloadBytes(params byte[] bytes)
        {
            foreach (byte b in bytes)
                m_payload.Add(b);
        }

        public void AddPayloadBytes(params char[] bytes)
        {
            foreach (char b in bytes)
                m_payload.Add((byte)b);
        }

        /// <summary>
        /// A zero or negative repeats value adds nothing.
        /// </summary>
        public void AddPayloadBytes(byte byteToAdd, int repeats)
        {
            for (int i = 0; i < repeats; i++)
                m_payload.Add(byteToAdd);
        }

        /// <summary>
        /// This method converts an array of bytes into an array of doublets (or two char) hex ascii formatted chars.  
        /// i.e. {0x61,0x48} becomes "6148".
        /// This is an internal function used only by the protocols - low-level.
        /// </summary>
        public void AppPayloadAsciiBytes(params byte[] bytes)
        {
            // Appends the ASCII hex text, two bytes per input byte, not the raw bytes; e.g. 3
            // input bytes add 6.
            this.AddPayloadBytes(HexUtils.GetAsciiHexArrayFromBytes(bytes, 0, bytes.Length));
        }
        #endregion
    }
}
