using System;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    /// <summary>
    /// Pairs a four-byte signature with the controller type it identifies. All fields are set only
    /// in the constructor and no member writes them afterwards, so an instance never changes once
    /// built.
    /// </summary>
    class ControllerType
    {
        private byte m_byte1;
        private byte m_byte2;
        private byte m_byte3;
        private byte m_byte4;
        private ReeferControllerType m_type;

        /// <summary>
        /// The bytes are stored in the order given, so callers must pass them as Byte1 to Byte4. No
        /// check is made on the values or on the type.
        /// </summary>
        public ControllerType(byte byte1, byte byte2, byte byte3, byte byte4,
            ReeferControllerType type)
            {
                m_byte1 = byte1;
                m_byte2 = byte2;
                m_byte3 = byte3;
                m_byte4 = byte4;
                m_type = type;
            }

        /// <summary>
        /// Getter method for byte 1
        /// </summary>
        public byte Byte1
        {
            get
            {
                return m_byte1;
            }
        }

        /// <summary>
        /// Getter method for byte 2
        /// </summary>
        public byte Byte2
        {
            get
            {
                return m_byte2;
            }
        }

        /// <summary>
        /// Getter method for byte 3
        /// </summary>
        public byte Byte3
        {
            get
            {
                return m_byte3;
            }
        }

        /// <summary>
        /// Getter method for byte 4
        /// </summary>
        public byte Byte4
        {
            get
            {
                return m_byte4;
            }
        }

        /// <summary>
        /// Getter method for type
        /// </summary>
        public ReeferControllerType Type
        {
            get
            {
                return m_type;
            }
        }


    }
}
