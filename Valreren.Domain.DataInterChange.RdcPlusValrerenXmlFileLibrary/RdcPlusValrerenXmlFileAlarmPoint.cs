/*
 * Serializable alarm record pairing an alarm number with its AlarmTypes severity; it has a
 * parameterless constructor so serializers can create it.
 */
using System;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
    [System.Serializable]
    public class RdcPlusValrerenXmlFileAlarmPoint
    {
        // Local fields
        private int _AlarmNumber;
        private AlarmTypes _AlarmType;
        // Local properties
        public int AlarmNumber
        {
            get { return _AlarmNumber; }
            set { _AlarmNumber = value; }
        }
        public AlarmTypes AlarmType
        {
            get { return _AlarmType; }
            set { _AlarmType = value; }
        }
        // Constructor
        public RdcPlusValrerenXmlFileAlarmPoint() {}
        // Validation
        public bool Validate(bool toRdc)
        {
            // Every alarm point passes, in either direction.
            return true;
        }
    }
}
