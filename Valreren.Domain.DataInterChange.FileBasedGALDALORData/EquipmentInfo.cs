/*
 * Holds one container's equipment details as strings and flags, keyed by a container ID that is
 * fixed at construction. The constructor runs CreateData with Reset, so no string field starts as
 * null. CreateData always clears every field before applying its variant.
 */
using System;

namespace Valreren.Domain.DataInterChange.FileBasedGALDALORData
{
    public class EquipmentInfo
    {
        public EquipmentInfo(string containerID)
        {
            ContainerID = containerID;
            // Reset matches no case in the switch, so only the clearing at the top of CreateData
            // applies.
            CreateData ( CreateDataVariants.Reset);
        }

        public string ContainerID { get; // ReSharper disable UnusedMember.Global
            private set; // ReSharper restore UnusedMember.Global
        }

        public string ControllerType { get; set; }

        public string ModemType { get; set; }
        public string ModemSerial { get; set; }
        public string LastKnownComm { get; set; }
        public string EquipmentHexValue { get; set; }
        public string ControllerSoftware { get; set; }
        public bool IsRMMplus { get; set; }
        public bool ModemExpected { get; set; }

        public void CreateData( CreateDataVariants variant)
        {
            ControllerType = String.Empty;
            ModemType = String.Empty;
            ModemSerial = String.Empty;
            LastKnownComm = String.Empty;
            EquipmentHexValue = String.Empty;
            ControllerSoftware = String.Empty;
            IsRMMplus = false;
            ModemExpected = false;
            // TestAllData sets four strings and ModemExpected to fixed sample values.
            // EquipmentHexValue and ControllerSoftware stay empty, and IsRMMplus stays false.
            switch (variant)
            {
                case (CreateDataVariants.TestAllData):
                    ControllerType = "TestControllerType";
                    ModemType = "TestModemType";
                    ModemSerial = "TestModemSerial";
                    LastKnownComm = "2011-12-09 14:42:55 Holme Container Terminal (test)";
                    ModemExpected = true;
                    break;
            }
        }

        public enum CreateDataVariants
        {
            Reset,
            TestAllData
        }
    }
}
