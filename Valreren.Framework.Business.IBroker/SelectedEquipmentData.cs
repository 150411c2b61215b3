/*
 * Holds the display fields for one container's equipment: a set of strings plus a modem flag. The
 * class is Serializable, so an instance can be serialized and returned as a whole, and every
 * property stays settable after construction.
 */
using System;

namespace Valreren.Framework.Business.IBroker
{
  [Serializable]
  public class SelectedEquipmentData
  {
    public string ContainerID { get; set; }
    public string ControllerType { get; set; }
    public string ModemSerial { get; set; }
    public string LastKnownComm { get; set; }
    public string ControllerSoftware { get; set; }
    public bool ModemExpected { get; set; }

    /// <summary>
    /// Sets every text field other than ContainerID to an empty string, not null, so callers can
    /// use those strings without null checks.
    /// </summary>
    public SelectedEquipmentData(string containerID)
    {
      ContainerID = containerID;
      ControllerType = string.Empty;
      ModemSerial = string.Empty;
      LastKnownComm = string.Empty;
      ControllerSoftware = string.Empty;
      ModemExpected = false;
    }

    /// <summary>
    /// Copies each argument unchanged, so any null passed in stays null.
    /// </summary>
    public SelectedEquipmentData(string containerID, string controllerType, string modemSerial, string lastKnownComm, string controllerSoftware, bool modemExpected)
    {
      ContainerID = containerID;
      ControllerType = controllerType;
      ModemSerial = modemSerial;
      LastKnownComm = lastKnownComm;
      ControllerSoftware = controllerSoftware;
      ModemExpected = modemExpected;
    }
  }
}
