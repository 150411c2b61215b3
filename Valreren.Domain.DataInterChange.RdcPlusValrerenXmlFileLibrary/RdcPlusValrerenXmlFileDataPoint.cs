/*
 * Wraps one data point whose value is stored as an object, together with a kind and a validity
 * flag, and offers typed get and set pairs. Each getter reports success through its ref flag. It
 * returns NaN, an empty string or false when the point is invalid, when the kind does not fit, or
 * when the stored object cannot be cast. Each setter sets the flag from the new value.
 */
namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    using System;

    using System.Xml.Serialization;

    using Valreren.Domain.TechnicalServices.UserTasksCommon;

    [Serializable]
    public class RdcPlusValrerenXmlFileDataPoint
    {
        public ContainerDataPoint DataPointID { get; set; }

        public Kind DataPointType { get; set; }

        public object DataPointValue { get; set; }

        public bool IsValid { get; set; }

        public double GetValueAsDouble(ref bool isValid)
        {
            if (!IsValid)
            {
                isValid = false;
                return Double.NaN;
            }

            // These kinds are never read as double, even if the stored object is numeric.
            if ((DataPointType == Kind.Flag) 
                || (DataPointType == Kind.String) 
                || (DataPointType == Kind.Time) 
                || (DataPointType == Kind.TimeSpan))
            {
                isValid = false;
                return Double.NaN;
            }

            try
            {
                // An unboxing cast needs a boxed double exactly, so a boxed int 5 throws and ends
                // in the catch, which returns NaN with isValid false.
                double ret = (double)DataPointValue;

                isValid = true;
                return ret;
            }
            catch
            {
            }

            isValid = false;
            return Double.NaN;
        }

        public void SetValueAsDouble(double newVal)
        {
            // Storing NaN marks the point invalid, so a later GetValueAsDouble returns NaN with
            // isValid false.
            IsValid = !Double.IsNaN(newVal);
            DataPointValue = newVal;
        }

        public string GetValueAsString(ref bool isValid)
        {
            if (!IsValid)
            {
                isValid = false;
                return string.Empty;
            }

            try
            {
                // There is no kind check here, so any kind reads as text; a null value throws and
                // is caught, which gives an empty string.
                string ret = DataPointValue.ToString();
                isValid = true;
                return ret;
            }
            catch
            {
            }

            isValid = false;
            return string.Empty;
        }

        public void SetValueAsString(string newVal)
        {
            // A null or empty string marks the point invalid.
            IsValid = !string.IsNullOrEmpty(newVal);
            DataPointValue = newVal;
        }

        public bool GetValueAsBoolean(ref bool isValid)
        {
            if (!IsValid)
            {
                isValid = false;
                return false;
            }

            if (DataPointType != Kind.Flag)
            {
                isValid = false;
                return false;
            }

            try
            {
                bool ret = (bool)DataPointValue;

                isValid = true;
                return ret;
            }
            catch
            {
            }

            isValid = false;
            return false;
        }

        public void SetValueAsBoolean(bool newVal)
        {
            // The point is always marked valid, but the kind is left as it is, so
            // GetValueAsBoolean still fails unless DataPointType is Flag.
            IsValid = true;
            DataPointValue = newVal;
        }

        public bool Validate(bool toRdc)
        {
            return true;
        }
    }
}
