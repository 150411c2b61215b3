using System;
using System.Collections.Generic;
using System.Linq;
using Valreren.Utilities;
using System.Runtime.Serialization;

namespace Valreren.Domain.LoadData.GenericCsvReader
{
    /// <summary>
    /// Relates the number of a column, from a CSV, XLS, XML file, etc., to the name of a DataPoint a the VALREREN Host.    
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class ColumnNumber2DataPoint
    {
        /// <summary>
        /// Zero unless set; the dictionary key carries the column number too.
        /// </summary>
        [DataMemberAttribute]
        internal UInt16 SourceColumnNumber = 0;

        /// <summary>
        /// When this string is serialized, we store by its value, not by their Name given via ContainerDataPointName. This is important if we want
        /// to add more supported Container DataPoints in future! :-)
        /// </summary>
        [DataMemberAttribute]
        string PersistentDataPointName = null;

        #region Search & Replace

        [DataMemberAttribute]
        public string Search = string.Empty;

        [DataMemberAttribute]
        public string Replace = string.Empty;

        #endregion Search & Replace

        /// <summary>
        /// Parameterless constructor kept private for serializers; fields then keep their
        /// initializers or deserialized values.
        /// </summary>
        ColumnNumber2DataPoint()
        {
        }

        public ColumnNumber2DataPoint(string containerDataPointName, Type toSetTypeFullName)
        {
            TypeFullName = toSetTypeFullName.FullName;
            // Throws KeyNotFoundException for a name not listed in
            // SupportedContainerDataPointString2PersistentStringValue; only the mapped value is
            // stored.
            PersistentDataPointName = SupportedContainerDataPointString2PersistentStringValue[containerDataPointName];
        }

        [IgnoreDataMember]
        public string ContainerDataPointName
        {
            // Reverse lookup by stored value; Single throws if no entry or more than one entry
            // holds that value, so persisted values must stay unique.
            get
            {
                // Now we persist only the VALUE of the Dictionary SupportedContainerDataPointString2PersistentStringValue.
                return (from z in ColumnNumber2DataPoint.SupportedContainerDataPointString2PersistentStringValue
                        where z.Value.Equals(this.PersistentDataPointName)
                        select z).Single().Key;
            }
        }

        /// <summary>
        /// Only these types pass the TypeFullName setter; anything else throws.
        /// </summary>
        [IgnoreDataMember]
        public static readonly Type[] SupportedTypes = new Type[] { typeof(double), typeof(bool), typeof(string), typeof(Int32) };

        /// <summary>
        /// Key: Name of DataPoint in the reefer container.
        /// Value: Name that we store and later lookup via the obove Key.
        /// </summary>
        [IgnoreDataMember]
        public static readonly Dictionary<string, string> SupportedContainerDataPointString2PersistentStringValue = new Dictionary<string, string>()
        {
            { "* Container ID *", "ContainerID" },
            { "Generic_LoadData_Temperature", "Temperature" },
            { "Generic_LoadData_Location", "Location" },
            { "Generic_LoadData_LoadPort", "LoadPort" },
            { "Generic_LoadData_DischargePort", "DischargePort" },
            { "Generic_LoadData_FreeText", "FreeText" },
            { "Generic_LoadData_NatureOfCargo", "NatureOfCargo" },
            { "Generic_LoadData_Size", "Size" },
            { "Generic_LoadData_Humidity", "Humidity" },
            { "Generic_LoadData_CO2", "CO2" },
            { "Generic_LoadData_O2", "02" },
            { "Generic_LoadData_FreshAirExchangeRelative", "FreshAirExchangeRelative" },
            { "Generic_LoadData_FreshAirExchangeAbsolute", "FreshAirExchangeAbsolute" },
            { "Generic_LoadData_ClientCode", "Client code" },
            { "Generic_LoadData_FanSetting", "Fan setting" },
            { "Generic_LoadData_Drain", "Drain" },
            { "Generic_LoadData_BulpMode", "Bulb mode" },
            { "Generic_LoadData_DefrostTemperature", "Defrost temperature" },
            { "Generic_LoadData_DefrostInterval", "Defrost interval" }
        };

        /// <summary>
        /// Defaults to System.String so a mapping without a stored type is read as text.
        /// </summary>
        [IgnoreDataMember]
        string _typeFullName = typeof(string).FullName;

        /// <summary>
        /// Serialized as the type's full name; deserialization runs the setter, so an unsupported
        /// stored name fails the load.
        /// </summary>
        [DataMemberAttribute]
        public string TypeFullName
        {
            get
            {
                return _typeFullName;
            }
            set
            {
                // Exact, case-sensitive comparison with Type.FullName.
                if (ColumnNumber2DataPoint.SupportedTypes.Any(z => z.FullName.Equals(value)))
                {
                    _typeFullName = value;
                }
                else
                {
                    // Show all supported Types
                    string exceptionText = "Unsupported System.Type.FullName! The supported types are: " + string.Concat(ColumnNumber2DataPoint.SupportedTypes.Select(z => z.FullName + ", "));
                    throw new Exception(exceptionText);
                }
            }
        }
    }
}
