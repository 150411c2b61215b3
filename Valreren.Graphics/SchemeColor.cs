using System;
using System.Drawing;

namespace Valreren.Graphics
{
    /// <summary>
    /// Class that describes a color of a scheme, bound to the type of host object
    /// (desktops, controls etc) it belongs to.
    /// </summary>
    public class SchemeColor
    {
        /// <summary> Describes the type of host object for the color </summary>
        private ColorElement element;
        /// <summary> The red part of the RGB triple </summary>
        private byte m_Red;
        /// <summary> The green part of the RGB triple </summary>
        private byte m_Green;
        /// <summary> The blue part of the RGB triple </summary>
        private byte m_Blue;


        /// <summary> Empty constructor. </summary>
        public SchemeColor() : base()
        {
        }


        /// <summary>
        /// Creates a SchemeColor object.
        /// </summary>
        /// <param name="colorElement"> Type of host object for the color </param>
        /// <param name="valueAsRgb">   RGB value represented as signed integer </param>
        public SchemeColor(ColorElement colorElement, int valueAsRgb) : base()
        {
            // Unpacks the low three bytes of valueAsRgb with red lowest, and the top byte is
            // dropped. Example: 0x563412 gives red 0x12, green 0x34, blue 0x56.
            SchemeColor localSchemeColor = this;
            localSchemeColor.element = colorElement;
            localSchemeColor.m_Red = SchemeColor.GetRValue(valueAsRgb);
            localSchemeColor.m_Green = SchemeColor.GetGValue(valueAsRgb);
            localSchemeColor.m_Blue = SchemeColor.GetBValue(valueAsRgb);
        }


        /// <summary>
        /// Creates a SchemeColor object.
        /// </summary>
        /// <param name="colorElement"> Type of host object for the color </param>
        /// <param name="red">          Red RGB value represented as unsigned integer </param>
        /// <param name="green">        Green RGB value represented as unsigned integer </param>
        /// <param name="blue">         Blue RGB value represented as unsigned integer </param>
        public SchemeColor(ColorElement colorElement, byte red, byte green, byte blue)
            : base()
        {
            SchemeColor localSchemeColor = this;
            localSchemeColor.element = colorElement;
            localSchemeColor.m_Red = red;
            localSchemeColor.m_Green = green;
            localSchemeColor.m_Blue = blue;
        }


        /// <summary> Type of host object for the color </summary>
        public ColorElement Element
        {
          get { return element; }
          set { element = value; }
        }

        /// <summary> Red RGB value represented as unsigned integer </summary>
        public byte Red
        {
          get { return m_Red; }
          set { m_Red = value; }
        }

        /// <summary> Green RGB value represented as unsigned integer </summary>
        public byte Green
        {
          get { return m_Green; }
          set { m_Green = value; }
        }

        /// <summary> Blue RGB value represented as unsigned integer </summary>
        public byte Blue
        {
          get { return m_Blue; }
          set { m_Blue = value; }
        }

        /// <summary> Combined RGB value as a signed integer </summary>
        public int Value
        {
          // Computed on each read, so it always reflects the current Red, Green and Blue. The
          // result lies in 0..16777215 and is never negative, so a valueAsRgb of -1 comes back as
          // 16777215, not -1.
          get { return SchemeColor.RGB(m_Red, m_Green, m_Blue); }
        }


        /// <summary>
        /// Gets the value of the given rgb value, minus its green and blue values
        /// </summary>
        private static byte GetRValue(int rgb)
        {
            return (byte)(rgb & 255);
        }


        /// <summary>
        /// Gets the value of the given rgb value, minus its red and blue values
        /// </summary>
        private static byte GetGValue(int rgb)
        {
            // Shift binds tighter than &, so this is (rgb >> 8) & 255.
            return (byte)(rgb >> 8 & 255);
        }


        /// <summary>
        /// Gets the value of the given rgb value, minus its red and green values
        /// </summary>
        private static byte GetBValue(int rgb)
        {
            // A negative input is harmless here because the mask keeps only bits 16 to 23.
            return (byte)(rgb >> 16 & 255);
        }


        /// <summary>
        /// Each color consists of red, green and blue values in a triple value.
        /// This method combines three unsigned integers into one RGB signed integer. The integer
        /// consists of three RGB-bytes. Eg .rgb = 00000000(Blue)00000000(Green)00000000(Red)
        /// </summary>
        /// <param name="rValue">   Red color signed integer </param>
        /// <param name="gValue">   Green color signed integer </param>
        /// <param name="bValue">   Blue color signed integer </param>
        /// <returns> An integer of the RGB-values </returns>
        private static int RGB(byte rValue, byte gValue, byte bValue)
        {
            // Uses the same byte order as the unpacking methods, so any three bytes round-trip
            // through Value. Example: red 18, green 52, blue 86 give 18 + 13312 + 5636096 =
            // 5649426 (0x563412). The parts never overlap, so + acts as |.
            int rgb = (int)rValue + ((int)gValue << 8) + ((int)bValue << 16);

            return rgb;
        }
    }
}
