/*
 * Holds a container's nullable numeric readings and a Defrosting flag and writes them as a single
 * self-closing MeasuredData element. ModelBase reflects over every public property, so each one
 * with a value becomes an attribute named exactly like the property, and each null one is left out
 * rather than written as zero.
 */
using Galdalor.Interface.Valreren.Utilities;
using System.Xml;

namespace GALDALOR.Interface.Valreren.Model
{
    public class MeasuredData_Data : ModelBase
    {
        /// <summary>
        /// A set double is written with default ToString, so 4.5 appears as "4.5" under a culture
        /// that uses a period as the decimal separator.
        /// </summary>
        private double? m_Temp_SP;
        public double? Temp_SP
        {
            get { return this.m_Temp_SP; }
            set { this.m_Temp_SP = value; }
        }
        
        private double? m_Supply;
        public double? Supply
        {
            get { return this.m_Supply; }
            set { this.m_Supply = value; }
        }
        
        private double? m_Return;
        public double? Return
        {
            get { return this.m_Return; }
            set { this.m_Return = value; }
        }
        
        /// <summary>
        /// USDA1 to USDA4 are independent attributes; setting only USDA2, for example, writes just
        /// USDA2 and omits the other three.
        /// </summary>
        private double? m_USDA1;
        public double? USDA1
        {
            get { return this.m_USDA1; }
            set { this.m_USDA1 = value; }
        }
        
        private double? m_USDA2;
        public double? USDA2
        {
            get { return this.m_USDA2; }
            set { this.m_USDA2 = value; }
        }
        
        private double? m_USDA3;
        public double? USDA3
        {
            get { return this.m_USDA3; }
            set { this.m_USDA3 = value; }
        }

        private double? m_USDA4;
        public double? USDA4
        {
            get { return this.m_USDA4; }
            set { this.m_USDA4 = value; }
        }

        /// <summary>
        /// Renaming any of these properties also renames its XML attribute, since the property name
        /// is used as the attribute name.
        /// </summary>
        private double? m_FreshAirExchRel_SP;
        public double? FreshAirExchRel_SP
        {
            get { return this.m_FreshAirExchRel_SP; }
            set { this.m_FreshAirExchRel_SP = value; }
        }

        private double? m_FreshAirExchRel;
        public double? FreshAirExchRel
        {
            get { return this.m_FreshAirExchRel; }
            set { this.m_FreshAirExchRel = value; }
        }

        private double? m_FreshAirExchAbs_SP;
        public double? FreshAirExchAbs_SP
        {
            get { return this.m_FreshAirExchAbs_SP; }
            set { this.m_FreshAirExchAbs_SP = value; }
        }

        private double? m_FreshAirExchAbs;
        public double? FreshAirExchAbs
        {
            get { return this.m_FreshAirExchAbs; }
            set { this.m_FreshAirExchAbs = value; }
        }

        private double? m_Humidity_SP;
        public double? Humidity_SP
        {
            get { return this.m_Humidity_SP; }
            set { this.m_Humidity_SP = value; }
        }

        private double? m_Humidity;
        public double? Humidity
        {
            get { return this.m_Humidity; }
            set { this.m_Humidity = value; }
        }

        /// <summary>
        /// Each _SP property and its partner are written separately, so one can appear without the
        /// other.
        /// </summary>
        private double? m_O2_SP;
        public double? O2_SP
        {
            get { return this.m_O2_SP; }
            set { this.m_O2_SP = value; }
        }

        private double? m_O2;
        public double? O2
        {
            get { return this.m_O2; }
            set { this.m_O2 = value; }
        }

        private double? m_CO2_SP;
        public double? CO2_SP
        {
            get { return this.m_CO2_SP; }
            set { this.m_CO2_SP = value; }
        }

        private double? m_CO2;
        public double? CO2
        {
            get { return this.m_CO2; }
            set { this.m_CO2 = value; }
        }

        private double? m_N2;
        public double? N2
        {
            get { return this.m_N2; }
            set { this.m_N2 = value; }
        }

        /// <summary>
        /// A set value is written as lowercase "true" or "false" by ModelBase; null omits the
        /// Defrosting attribute.
        /// </summary>
        private bool? m_Defrosting;
        public bool? Defrosting
        {
            get { return this.m_Defrosting; }
            set { this.m_Defrosting = value; }
        }

        /// <summary>
        /// A new public property added to this class appears as an attribute without any change
        /// here; passing true closes the element so nothing can nest inside.
        /// </summary>
        public override void WriteXML(XmlWriter w)
        {
            // this element must be self-closing, so don't do any child element writing

            base.WritePropertiesAsAttributes(w, "MeasuredData", true);
        }
    }
}
