using System;
using System.Linq;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Framework.Business.Interfaces
{
    /// <summary>
    /// Reads the packed firmware version string "C:nnnn,DC:nnnn" and uses the Carrier type code
    /// plus the controller firmware number to tell model generations apart.
    /// </summary>
    public class CarrierTypeInterpreter
    {
        #region software version.
        /// <summary>  
        /// Concatenate the controller and datacorder software version into a string (used in legacy structure)
        /// </summary>
        public static string FormatSoftwareVersionString(double ctrlSW, double DCSW)
        {
            // Each version is formatted with "0000", giving at least four digits, for example 52
            // becomes "0052". Fractions are rounded away, and values of five or more digits are
            // not cut, so the parser below would read only the first four.
            return string.Format("C:{0},DC:{1}", ctrlSW.ToString("0000"), DCSW.ToString("0000"));
        }

        /// <summary>
        /// Extracts the controller software version from a concatenated string. (e.g. "C:5208,DC:2008" )
        /// Returns controller software  version number. -1 if no string. -2 if no match. -3 if other error
        /// </summary>
        public static int GetControllerSoftwareVersion(string softwareVersionString)
        {
            return GetSoftwareVersion(softwareVersionString, false);
        }

        /// <summary>
        /// Extracts the datacorder software version from a concatenated string. (e.g. "C:5208,DC:2008" )
        /// Returns datacorder software version number. -1 if no string. -2 if no match. -3 if other error
        /// </summary>
        public static int  GetDatacorderSoftwareVersion(string softwareVersionString)
        {
            return GetSoftwareVersion(softwareVersionString, true);
        }

        /// <summary>
        /// Shared parser. The return value is the four-digit number after the tag, or -1 for a null
        /// or blank string, -2 if the tag is missing, and -3 if the string is too short or the four
        /// characters are not a number. All error codes are negative, so callers can test for &lt;
        /// 0.
        /// </summary>
        private static int GetSoftwareVersion(string softwareVersionString, bool dataCorder)
        {
            if (string.IsNullOrWhiteSpace(softwareVersionString))
                return -1;

            // "C:" is also found inside "DC:". In "C:5208,DC:2008", IndexOf finds the first "C:"
            // at 0, which is correct. If the string began with "DC:", the controller lookup would
            // match inside it and return the data recorder value.
            string swt = "C:";
            if (dataCorder)
                swt = "DC:";
            int ix = softwareVersionString.IndexOf(swt);
            if (ix < 0)
                return -2;
            // There must be at least four characters after the tag. For example, "C:52" gives -3
            // instead of Substring throwing.
            if (softwareVersionString.Length < ix + swt.Length + 4)
                return -3;
            string val = softwareVersionString.Substring(ix + swt.Length, 4);
            // TryParse also accepts a sign or surrounding spaces, for example "C:-123" gives -123.
            // ix is reused here for the parsed value.
            if (int.TryParse(val, out ix))
                return ix;
            else
                return -3;
        }
        #endregion

        #region Carrier Controller Types

        /// <summary>
        /// Determines more specific controller type specific to CARRIER containers, based on the 'old' ReeferController type, and the software version
        /// </summary>
        public static CarrierControllerTypes CarrierControllerType(ReeferControllerType cType, string cSWversion)
        {
            CarrierControllerTypes retVal = CarrierControllerTypes.Unknown;
            // A missing or broken string gives a negative csw, which falls outside the ML2i range
            // below and results in ML2i_or_ML3.
            int csw = GetControllerSoftwareVersion(cSWversion);
            switch (cType)
            { 
                case ReeferControllerType.CarrierML1:
                    {
                        retVal = CarrierControllerTypes.ML1;
                    }
                    break;
                case ReeferControllerType.CarrierML2:
                case ReeferControllerType.CarrierML2_DC:
                case ReeferControllerType.CarrierML2_DC_CA:
                    {
                        retVal = CarrierControllerTypes.ML2;
                    }
                    break;
                case ReeferControllerType.CarrierML2simML1:
                    {
                        retVal = CarrierControllerTypes.ML2simML1;
                    }
                    break;
                case ReeferControllerType.CarrierML2i_3std:
                case ReeferControllerType.CarrierML2i_3_DC_ED:
                case ReeferControllerType.CarrierML2i_3_DC_CA_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_DC_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_Limited:
                    {
                        // Only firmware from 5155 to 5299, or 5355 and above, is taken as
                        // definitely ML2i. For example, 5208 gives ML2i, while 5320 or 5100 give
                        // the ambiguous ML2i_or_ML3.
                        if (csw >= 5155 && (csw < 5300 || (csw >= 5355)))
                            retVal = CarrierControllerTypes.ML2i;
                        else
                            retVal = CarrierControllerTypes.ML2i_or_ML3;
                    }
                    break;
                case ReeferControllerType.CarrierML3_Std:
                case ReeferControllerType.CarrierML3_CA:
                case ReeferControllerType.CarrierML3_Naturaline:
                    {
                        retVal = CarrierControllerTypes.ML3;
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// True only for the two plain ML2 types with a DC suffix. The ML2i/3 "DC" types return
        /// false.
        /// </summary>
        public static bool HasExternalDatacorder(ReeferControllerType cType)
        {
            bool retVal = false;
            switch (cType)
            {
                case ReeferControllerType.CarrierML2_DC:
                case ReeferControllerType.CarrierML2_DC_CA:
                    retVal = true;
                    break;

            }
            return retVal;
        }

        /// <summary>
        /// Returns True if the reefer is a ThinLINE. Othervice else False
        /// </summary>
        public static bool IsThinLINE(ReeferControllerType cType, string cSWversion)
        {
            // ThinLINE and Elite/PrimeLINE split the same ML2i/3 and ML3 types at firmware 5300,
            // so for these types exactly one of the two is true.
            switch (cType)
            {
                case ReeferControllerType.CarrierML1:

                case ReeferControllerType.CarrierML2:
                case ReeferControllerType.CarrierML2_DC:
                case ReeferControllerType.CarrierML2_DC_CA:

                case ReeferControllerType.CarrierML2simML1:
                    return false;

                case ReeferControllerType.CarrierML2i_3std:
                case ReeferControllerType.CarrierML2i_3_DC_ED:
                case ReeferControllerType.CarrierML2i_3_DC_CA_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_DC_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_Limited:
                case ReeferControllerType.CarrierML3_Std:
                case ReeferControllerType.CarrierML3_CA:
                    {
                        int swver = GetControllerSoftwareVersion(cSWversion);

                        // An unreadable version gives a negative code, which is below 5300, so the
                        // unit counts as ThinLINE.
                        return swver < 5300;
                    }
                case ReeferControllerType.CarrierML3_Naturaline:
                    return false;

                default:
                    return false;
            }
        }


        /// <summary>
        /// Returns true if this ReeferController type supports ISO checksum in telegrams, and also supports the newer ISO telegrams (s_dcds_iso_lib.h)
        /// (The milestone for this was that the API needed to support 5155, but firmware version "5155" might have no checksums,
        /// then "5156" had no checksums, "5300" has ISO checksums)
        /// </summary>
        public static bool IsEliteOrPrimeLINE(ReeferControllerType cType, string cSWversion)
        {
            // For the ML2i/3 and ML3 types other than Naturaline, this is the exact opposite of
            // IsThinLINE. Naturaline and non-Carrier types are false in both.
            switch (cType)
            {
                case ReeferControllerType.CarrierML1:

                case ReeferControllerType.CarrierML2:
                case ReeferControllerType.CarrierML2_DC:
                case ReeferControllerType.CarrierML2_DC_CA:

                case ReeferControllerType.CarrierML2simML1:
                    return false;

                case ReeferControllerType.CarrierML2i_3std:
                case ReeferControllerType.CarrierML2i_3_DC_ED:
                case ReeferControllerType.CarrierML2i_3_DC_CA_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_DC_ED:
                case ReeferControllerType.CarrierML2i_3_Scroll_Limited:
                case ReeferControllerType.CarrierML3_Std:
                case ReeferControllerType.CarrierML3_CA:
                    {
                        int swver = GetControllerSoftwareVersion(cSWversion);

                        // Error codes are negative, so a missing or unreadable version string
                        // never counts as Elite or PrimeLINE.
                        return swver >= 5300;
                    }
                case ReeferControllerType.CarrierML3_Naturaline:
                    return false;

                default:
                    return false;
            }
        }

        #endregion Carrier Controller Types

    }
}
