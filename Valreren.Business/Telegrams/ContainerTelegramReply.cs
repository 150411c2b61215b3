using System;
using System.Collections.Generic;

using Valreren.Utilities;
using Valreren.Framework.TelraVik;
using Valreren.Framework.TelraVik.Events;


namespace Valreren.Business.Telegrams
{
    public class ContainerTelegramReply : ContainerTelegram
    {
        private string m_ContID;
        private ReplyType m_ReplyType = ReplyType.Unknown;

        private List<byte> m_SlaveData;

        /// <summary>The network that was used for this reading</summary>
        private byte m_NetUsed = 0;

        /// <summary>The node that was used for this reading</summary>
        private byte m_NodeUsed = 0;

        /// <summary>
        /// Create a Container Telegram reply
        /// </summary>
        /// <param name="contID">Container ID, as text</param>
        /// <param name="replyType">Type of reply</param>
        /// <param name="someData">Payload, information from the container</param>
        /// <param name="netUsed">Network it was read with</param>
        /// <param name="nodeUsed">radio id used</param>
        public ContainerTelegramReply(string contID, ReplyType replyType, byte[] someData, byte netUsed, byte nodeUsed)
        {
            m_ContID = contID;
            m_ReplyType = replyType;
            // The list is a copy, so later changes to someData do not affect the reply.
            m_SlaveData = new List<byte>(someData);
            m_NetUsed = netUsed;
            m_NodeUsed = nodeUsed;
        }

        /// <summary>
        /// Holds reply information about event messages received from a slave reefer container
        /// </summary>
        /// <param name="eventTelegram"></param>
        public ContainerTelegramReply(ValrerenEventTelegram_FromSlave eventTelegram)
        {
            m_ContID = eventTelegram.ContainerID;
            m_ReplyType = eventTelegram.ReplyType;
            m_SlaveData = new List<byte>(eventTelegram.Payload());
            m_NetUsed = eventTelegram.Network;
            m_NodeUsed = eventTelegram.Node;
        }

        public string ContainerID
        {
            get { return m_ContID; }
        }

        public ReplyType ReplyType
        {
            get { return m_ReplyType;}
            set { m_ReplyType = value;}
        }
        public byte Network
        {
            get { return m_NetUsed; }
        }

        public byte Node
        {
            get { return m_NodeUsed; }
        }

        public byte[] SlaveData
        {
            get { return m_SlaveData.ToArray(); }
        }

        /// <summary>
        /// Gets the byte array, starting at the first matching byte up to the end of the
        /// telegram.  Returns NULL if matching bytes were not found.
        /// </summary>
        public byte[] GetSlaveDataStartingFrom(int maxPositionsToSearch, params byte[] bytesToMatch)
        {
            // The search cap works as in IndexOf; a match is sought only at start indexes below
            // maxPositionsToSearch.
            int start = this.IndexOf(maxPositionsToSearch, bytesToMatch);
            if (start >= 0)
            {
                // The result runs from the match to the end of the data, so it includes the
                // matched bytes; a match at index 2 in 10 bytes gives 8 bytes.
                byte[] payload = new byte[m_SlaveData.Count - start];
                Array.Copy(this.m_SlaveData.ToArray(), start, payload, 0, payload.Length);
                return payload;
            }
            else
                return null;
        }

        /// <summary>
        /// Gets the byte array, starting at the first matching byte up to the end of the
        /// telegram.  Returns NULL if matching bytes were not found.
        /// </summary>
        public byte[] GetSlaveDataStartingFrom(int maxPositionsToSearch, string bytesToMatch)
        {
            List<byte> bytes = new List<byte>();
            // Characters are reduced to their low byte, as in the base-class string search.
            foreach (char c in bytesToMatch)
                bytes.Add((byte)c);
            return this.GetSlaveDataStartingFrom(maxPositionsToSearch, bytes.ToArray());
        }


        protected override List<byte> Data
        {
            get { return this.m_SlaveData; }
        }


    }
}
