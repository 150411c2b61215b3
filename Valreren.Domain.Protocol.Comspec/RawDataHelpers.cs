/*
 * Turns planning-interface messages into fixed-width ASCII records for a chosen protocol version.
 * The dispatcher picks an encoder for each message and reports which MessageType it chose. Each
 * encoder builds a list of fixed-width field fragments from nested helpers for idents, locations,
 * attributes, values and plain text. ToByteArray then joins the fragments into an array of the
 * record's declared length. Absent parts mostly become runs of ASCII spaces of the same width, so
 * field offsets stay fixed, and newer versions add fields to carrier info and monitor records.
 */
using Valreren.Domain.Protocol.Comspec.Messages;
using Valreren.Domain.Protocol.IMessages;
using Valreren.Domain.Protocol.IMessages.Fragments;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Valreren.Domain.Protocol.Comspec
{
  public static class RawDataHelpers
  {
    #region Public Methods

    /// <summary>
    /// Interfaces are tested in a fixed order and the first match wins, so an object implementing
    /// several of them is encoded as the earliest one listed. Initialize and ImAlive are never
    /// produced here, and any other type throws.
    /// </summary>
    public static byte[] GetRawData(this IPlanningInterfaceMessage message, ProtocolVersion protocolVersion, out MessageType messageType)
    {
      if (message is IReeferChangeKeyMessage)
      {
        messageType = MessageType.ReeferKeyChange;
        return (message as IReeferChangeKeyMessage).GetRawData(protocolVersion);
      }
      else if (message is IReeferDataMessage)
      {
        messageType = MessageType.ReeferData;
        return (message as IReeferDataMessage).GetRawData(protocolVersion);
      }
      else if (message is IReeferDeleteMessage)
      {
        messageType = MessageType.ReeferDelete;
        return (message as IReeferDeleteMessage).GetRawData(protocolVersion);
      }
      else if (message is IReeferMonitorMessage)
      {
        messageType = MessageType.ReeferMonitor;
        return (message as IReeferMonitorMessage).GetRawData(protocolVersion);
      }
      else if (message is IReeferMonitorRequestMessage)
      {
        messageType = MessageType.ReeferMonitorRequest;
        return (message as IReeferMonitorRequestMessage).GetRawData(protocolVersion);
      }
      else if (message is IReloadAllReeferDataMessage)
      {
        messageType = MessageType.ReloadAllReeferData;
        return (message as IReloadAllReeferDataMessage).GetRawData(protocolVersion);
      }
      else
      {
        throw new Exception("Unknown message type");
      }
    }

    /// <summary>
    /// The layout is timestamp, old ident (14 bytes) and new ident (14 bytes), 42 bytes in all. A
    /// null message yields 42 spaces.
    /// </summary>
    public static byte[] GetRawData(this IReeferChangeKeyMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(3);
      if (message != null)
      {
        buffer.Add(Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity));
        buffer.Add(message.Ident.GetRawData());
        buffer.Add(message.NewIdent.GetRawData());
      }
      else
      {
        buffer.Add(SpaceArray(42));
      }
      return buffer.ToByteArray(42);
    }

    /// <summary>
    /// The layout is timestamp, ident, 27-byte location, 185-byte attributes and carrier info. The
    /// total length comes from ReeferDataCommand, so it follows the version just as carrier info
    /// does.
    /// </summary>
    public static byte[] GetRawData(this IReeferDataMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(5)
      {
        Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity),
        message.Ident.GetRawData(),
        message.Location.GetRawData(),
        message.Attributes.GetRawData(),
        message.CarrierInfo.GetRawData(protocolVersion)
      };
      return buffer.ToByteArray(ReeferDataCommand.GetArrayLength(protocolVersion));
    }

    /// <summary>
    /// The 28 bytes hold the timestamp followed by the 14-byte ident.
    /// </summary>
    public static byte[] GetRawData(this IReeferDeleteMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(2)
      {
        Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity),
        message.Ident.GetRawData()
      };
      return buffer.ToByteArray(28);
    }

    /// <summary>
    /// Fields are layered by version: V1_4 has timestamp, ident and attributes, V1_5 appends 27
    /// bytes of extended attributes, and V1_6 then appends first and last communication timestamps.
    /// The checks use enum order, so each later version keeps every earlier field.
    /// </summary>
    public static byte[] GetRawData(this IReeferMonitorMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>();
      if (message != null)
      {
        buffer.Add(Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity));
        buffer.Add(message.Ident.GetRawData());
        buffer.Add(message.Attributes.GetRawData());
      }
      else
      {
        buffer.Add(SpaceArray(ReeferMonitorCommand.GetArrayLength(protocolVersion)));
      }
      if (protocolVersion >= ProtocolVersion.V1_5)
      {
        if (message != null)
          buffer.Add(message.ExtAttributes.GetRawData());
        else
          buffer.Add(SpaceArray(27));
      }
      if (protocolVersion >= ProtocolVersion.V1_6)
      {
        buffer.Add(Messages.Fragments.TimeStamp.ToTimeStamp(message.FirstCommunication));
        buffer.Add(Messages.Fragments.TimeStamp.ToTimeStamp(message.LastCommunication));
      }
      return buffer.ToByteArray(ReeferMonitorCommand.GetArrayLength(protocolVersion));
    }

    /// <summary>
    /// This uses the same 28-byte timestamp-plus-ident layout as the delete record.
    /// </summary>
    public static byte[] GetRawData(this IReeferMonitorRequestMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(2)
      {
        Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity),
        message.Ident.GetRawData()
      };
      return buffer.ToByteArray(28);
    }

    /// <summary>
    /// The record is only a timestamp, sized to 14 bytes.
    /// </summary>
    public static byte[] GetRawData(this IReloadAllReeferDataMessage message, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(1)
      {
        Messages.Fragments.TimeStamp.ToTimeStamp(message.TimeOfActivity)
      };
      return buffer.ToByteArray(14);
    }

    #endregion Public Methods

    #region Internal Methods

    /// <summary>
    /// A measured value becomes 9 ASCII bytes: the number with one decimal in invariant culture,
    /// right-aligned to 8 characters, then the unit's first character. For example, 4.5 with unit
    /// "C" gives "     4.5C" and -18.0 gives "   -18.0C". A null value or null number yields 9
    /// spaces.
    /// </summary>
    internal static byte[] GetRawData(this IValue value)
    {
      var buffer = SpaceArray(9);
      if (value != null && value.Value != null)
      {
        var numerator = "0";
        if (-99999.9 <= value.Value && value.Value <= 99999.9)
          numerator = value.Value.Value.ToString("0.0", CultureInfo.InvariantCulture).PadLeft(8);
        var unit = value.Unit.Substring(0, 1);
        buffer = Encoding.ASCII.GetBytes(numerator + unit);
      }
      return buffer;
    }

    /// <summary>
    /// The 27 bytes are terminal (3), location type (8) and yard location (16), each space-padded
    /// or truncated to its width.
    /// </summary>
    internal static byte[] GetRawData(this ILocation location)
    {
      var buffer = new List<byte[]>(2);
      if (location != null)
      {
        buffer.Add(location.Terminal.GetRawData(3));
        buffer.Add(location.LocationType.GetRawData(8));
        buffer.Add(location.YardLocation.GetRawData(16));
      }
      else
      {
        buffer.Add(SpaceArray(27));
      }
      return buffer.ToByteArray(27);
    }

    /// <summary>
    /// Inbound and outbound carriers take 12 bytes each, and from V1_5 on a 35-byte contents field
    /// follows. A null carrier info becomes spaces of the version's full length.
    /// </summary>
    internal static byte[] GetRawData(this ICarrierInfo carrierInfo, ProtocolVersion protocolVersion)
    {
      var buffer = new List<byte[]>(3);
      if (carrierInfo != null)
      {
        buffer.Add(carrierInfo.Inbound.GetRawData(12));
        buffer.Add(carrierInfo.Outbound.GetRawData(12));
        if (protocolVersion >= ProtocolVersion.V1_5)
          buffer.Add(carrierInfo.Contents.GetRawData(35));
      }
      else
      {
        buffer.Add(SpaceArray(Messages.Fragments.CarrierInfo.GetArrayLength(protocolVersion)));
      }
      return buffer.ToByteArray(Messages.Fragments.CarrierInfo.GetArrayLength(protocolVersion));
    }

    /// <summary>
    /// Fragments are added in wire order, and their summed length must be 185 before copying. A
    /// fragment of the wrong width therefore throws ArgumentException instead of shifting the
    /// fields after it.
    /// </summary>
    internal static byte[] GetRawData(this IAttributes attributes)
    {
      var buffer = new List<byte[]>();
      if (attributes != null)
      {
        buffer.Add(attributes.ExpectedSetpoint.GetRawData());
        buffer.Add(attributes.ActualSetpoint.GetRawData());
        buffer.Add(attributes.MeasuredSupplyTemperature.GetRawData());
        buffer.Add(attributes.MeasuredReturnTemperature.GetRawData());
        buffer.Add(attributes.MinimumTemperatureAllowed.GetRawData());
        buffer.Add(attributes.MaximumTemperatureAllowed.GetRawData());
        buffer.Add(attributes.Humidity.GetRawData());
        buffer.Add(attributes.Vent.GetRawData());
        buffer.Add(attributes.Drains.GetRawData(1));
        buffer.Add(attributes.BulpMode.GetRawData(1));
        buffer.Add(attributes.FanSetting.GetRawData(1));
        buffer.Add(attributes.DefrostTemperature.GetRawData());
        buffer.Add(attributes.DefrostInterval.GetRawData());
        buffer.Add(attributes.Client.GetRawData(3));
        buffer.Add(attributes.SizeType.GetRawData());
        buffer.Add(attributes.FacType.GetRawData(1));
        buffer.Add(attributes.ComMode.GetRawData(1));
        buffer.Add(attributes.Alarm.GetRawData());
        buffer.Add(attributes.Remark.GetRawData(80));
      }
      else
      {
        buffer.Add(SpaceArray(185));
      }
      var bufferLength = buffer.Sum(b => b.Length);
      if (bufferLength != 185)
        throw new ArgumentException("Array length mismatch.");
      return buffer.ToByteArray(185);
    }

    /// <summary>
    /// Three 9-byte values make 27 bytes, and a null input gives spaces.
    /// </summary>
    internal static byte[] GetRawData(this IExtAttributes extAttributes)
    {
      var buffer = new List<byte[]>();
      if (extAttributes != null)
      {
        buffer.Add(extAttributes.USDA1.GetRawData());
        buffer.Add(extAttributes.USDA2.GetRawData());
        buffer.Add(extAttributes.USDA3.GetRawData());
      }
      else
      {
        buffer.Add(SpaceArray(27));
      }
      return buffer.ToByteArray(27);
    }

    /// <summary>
    /// The 14 bytes are a 5-character prefix, then a 9-character number.
    /// </summary>
    internal static byte[] GetRawData(this IIdent ident)
    {
      var buffer = new List<byte[]>(2);
      if (ident != null)
      {
        buffer.Add(ident.Prefix.GetRawData(5));
        buffer.Add(ident.Number.GetRawData(9));
      }
      else
      {
        buffer.Add(SpaceArray(14));
      }
      return buffer.ToByteArray(14);
    }

    /// <summary>
    /// Three 2-character codes for length, height and container type make 6 bytes.
    /// </summary>
    internal static byte[] GetRawData(this ISizeType sizeType)
    {
      var buffer = new List<byte[]>(3);
      if (sizeType != null)
      {
        buffer.Add(sizeType.Length.GetRawData(2));
        buffer.Add(sizeType.Height.GetRawData(2));
        buffer.Add(sizeType.ContainerType.GetRawData(2));
      }
      else
      {
        buffer.Add(SpaceArray(6));
      }
      return buffer.ToByteArray(6);
    }

    /// <summary>
    /// The result is a single byte, "Y" or "N".
    /// </summary>
    internal static byte[] GetRawData(this bool b)
    {
      return b ? "Y".GetRawData(1) : "N".GetRawData(1);
    }

    /// <summary>
    /// Null becomes spaces; otherwise the decimal text is left-aligned and padded, so 42 at width 3
    /// gives "42 ". A number wider than the field keeps only its leading digits.
    /// </summary>
    internal static byte[] GetRawData(this int? i, int totalWidth)
    {
      return i == null ? string.Empty.GetRawData(totalWidth) : i.ToString().GetRawData(totalWidth);
    }

    /// <summary>
    /// The text is padded with spaces on the right, then cut to exactly totalWidth, so "AB" at
    /// width 5 gives "AB   " and "ABCDEFG" gives "ABCDE". The ASCII encoder replaces non-ASCII
    /// characters.
    /// </summary>
    internal static byte[] GetRawData(this string s, int totalWidth)
    {
      return s == null ? SpaceArray(totalWidth) : Encoding.ASCII.GetBytes(s.PadRight(totalWidth).Substring(0, totalWidth));
    }

    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Fragments are copied back to back into a new array of finalLength. If they fall short, the
    /// tail stays zero bytes, not spaces; if they run over, Buffer.BlockCopy throws.
    /// </summary>
    private static byte[] ToByteArray(this IEnumerable<byte[]> buffer, int finalLength)
    {
      var rawData = new byte[finalLength];
      var rawDataIndex = 0;
      foreach (var bytes in buffer)
      {
        Buffer.BlockCopy(bytes, 0, rawData, rawDataIndex, bytes.Length);
        rawDataIndex += bytes.Length;
      }
      return rawData;
    }

    /// <summary>
    /// Every byte is 0x20, the ASCII space used as filler for absent fields.
    /// </summary>
    private static byte[] SpaceArray(int length)
    {
      var array = new byte[length];
      for (var i = 0; i < length; i++)
      {
        array[i] = 0x20;
      }
      return array;
    }

    #endregion Private Methods
  }
}
