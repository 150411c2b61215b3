/*
 * Screen coordinate pair, serialized as the XML attributes X and Y.
 */
using System.Xml.Serialization;
using System;

namespace ContainerPlanModel
{
    [Serializable]
    public struct ScreenPosition
    {
        [XmlAttribute]
        public Int32 X;
        [XmlAttribute]
        public Int32 Y;
    }
}
