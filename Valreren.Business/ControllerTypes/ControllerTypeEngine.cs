/*
 * Merges the rows from a list of generators into one table and translates four identification
 * bytes to a ReeferControllerType and back. Lookups are linear and take the first match, so where
 * rows share bytes or types, the row from the earlier generator, or earlier in its list, wins.
 */
using System.Collections.Generic;

using Valreren.Framework.Business.Interfaces;

namespace Valreren.Business.ControllerTypes
{
    class ControllerTypeEngine
    {
        private List<ControllerType> m_controllerTypes;

        public ControllerTypeEngine(List<IControllerTypeGenerator> generators)
        {
            m_controllerTypes = new List<ControllerType>();
            
            foreach (IControllerTypeGenerator generator in generators)
                m_controllerTypes.AddRange(generator.GenerateControllerTypes());
        }

        public void RemoveFMM()
        {
            // Removes only the first YORK_FMM row; afterwards its bytes (0, 0x18, 1, 0 in the YORK
            // table) fall back to IAC_actcont.
            ControllerType FMM = m_controllerTypes.Find(delegate(ControllerType type) { return type.Type == ReeferControllerType.YORK_FMM; });
            if (FMM != null)
                m_controllerTypes.Remove(FMM);
        }

        public ReeferControllerType GetTypeFromBytes(byte byte1, byte byte2, byte byte3, byte byte4)
        {
            ControllerType controllerType =
                m_controllerTypes.Find(
                delegate(ControllerType type)
                {
                    return
                        type.Byte1 == byte1 &&
                        type.Byte2 == byte2 &&
                        type.Byte3 == byte3 &&
                        type.Byte4 == byte4;
                });

            // IAC_actcont doubles as the no-match answer.
            if (controllerType != null)
                return controllerType.Type;
            else
                return ReeferControllerType.IAC_actcont;
        }

        public ReeferControllerType GetTypeFromBytes(byte[] bytes)
        {
            // An array of any length other than four also gets the no-match type.
            if (bytes.Length == 4)
                return GetTypeFromBytes(bytes[0], bytes[1], bytes[2], bytes[3]);
            else
                return ReeferControllerType.IAC_actcont;
        }

        public byte[] GetBytesFromType(ReeferControllerType controllerType)
        {
            ControllerType type =
                m_controllerTypes.Find(
                delegate(ControllerType t)
                {
                    return t.Type == controllerType;
                });

            // An unknown type gives four 0xEE bytes, a value no row in these tables uses.
            if (type != null)
                return new byte[] { type.Byte1, type.Byte2, type.Byte3, type.Byte4 };
            else
                return new byte[] { 0xEE, 0xEE, 0xEE, 0xEE };
        }
    }
}
