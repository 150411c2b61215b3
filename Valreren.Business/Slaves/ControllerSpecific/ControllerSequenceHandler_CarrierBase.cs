/*
 * Builds Carrier reefer controller queries and decodes their replies. Each GenerateTel_ method
 * returns a ContainerTelegramRequest with a query string, a two-second timeout and an expected
 * length, and binds a SlaveReplyHandler to the matching handler. Each handler takes the slave data
 * from offset 5 and drops replies that are not AcceptedAndProcessed or are too short. It then
 * decodes ASCII-hex or raw fields and writes them through UpdateDatapointValue or DoUpdateAlarm,
 * and every handler returns SequenceStatus.InProgress. Alarm and setpoint replies call Retransmit
 * instead of decoding when CheckMonitoredBytesChanged reports a change. AddCommonTelegrams sets
 * the external-datacorder flag that GenerateTel_AdditionalData waits for, and queues ?84 when
 * version data is stale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.Slaves;
using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;
using Valreren.Business.Broker;
using Valreren.Utilities;
using Valreren.Framework.Utilities;
using ValrerenTimeHandling;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// The Carrier base controller sequence handler is able to handle the group: Carrier class
    /// Abstract base class for APC_Base, TK80, class and ThinLINE.
    /// </summary>
    public abstract class ControllerSequenceHandler_CarrierBase : ControllerSequenceHandlerBase
    {
        /// <summary>
        /// Carrier specific alarm interpreter
        /// </summary>
        protected readonly CarrierAlarmInterpreter m_CarrierAlarmInterpreter;

        /// <summary>
        /// Constructor, initializes carrier alarm interpreter
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="cc"></param>
        /// <summary>
        /// How the current sequence is going where a reply handler cannot tell it alone, e.g.
        /// that an earlier telegram got no reply.
        /// </summary>
        protected SequenceStatus SequenceResult = SequenceStatus.Undefined;

        /// <summary>
        /// Hands owner and command to the base constructor and builds m_CarrierAlarmInterpreter
        /// from the same owner, so the interpreter exists before any reply handler that looks up
        /// alarm keys can run.
        /// </summary>
        protected ControllerSequenceHandler_CarrierBase(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
        {
            m_CarrierAlarmInterpreter = new CarrierAlarmInterpreter(owner);
        }

        #region   GenerateTel_00
        /// <summary>
        /// Sends ?00 with RCDCommand.ReadValues, where every other query here uses ReadSpecial,
        /// expecting 33 bytes within two seconds; sendTelegram is always true, so this query is
        /// never skipped.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_00(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {

            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_00);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          33, RCDCommand.ReadValues, "?00");
        }

        protected virtual SequenceStatus HandleTel_00(ContainerTelegramReply reply)
        {
            // A null payload is treated the same as a rejected reply below, so a reply without ?00
            // data leaves every datapoint untouched.
            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?00");
            double value;

            // Rejected or short replies return before any update, so earlier values survive;
            // fields start every 5 bytes from offset 4 to 29, which is why 33 bytes are required.
            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 33)
                return SequenceStatus.InProgress;

            // Each field is a short with a 0.1 factor and limits of -100.0 and 100.0, so a raw 250
            // becomes 25.0; a failed parse writes 0 with NeverHadData, so the datapoint is marked
            // as lacking data instead of keeping a stale value.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 4, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 9, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 14, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.FreshAir, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.FreshAir, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 19, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 24, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 29, out value, 0.1, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CondenserTemp, value, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CondenserTemp, 0, true, ErrorState.NeverHadData);

            // Returns InProgress whether or not any field decoded; this handler never ends the
            // sequence itself.
            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_00

        #region GenerateTel_02

        /// <summary>
        /// Queries ?02, the 64-bit alarm block, expecting 15 bytes; HandleTel_02 then demands
        /// exactly 19 payload bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_02(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_02);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          15, RCDCommand.ReadSpecial, "?02");
        }

        protected virtual SequenceStatus HandleTel_02(ContainerTelegramReply reply)
        {
            // Subtracted from the payload end, so the final byte takes part in neither the change
            // check nor the bit decoding.
            const int AlarmMaskEnd = 1; // first 2 1-bytes not used in alarm decoding
            byte val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?02");

            // Unlike most handlers this needs an exact length of 19, so a longer reply is ignored
            // as well as a shorter one.
            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length != 19)
                return SequenceStatus.InProgress;

            // With 19 bytes this is 19 - 3 - 1 = 15, covering offsets 3 to 17, the same span the
            // decode loop below reads.
            int monitored_length = full_payload.Length - 3 - AlarmMaskEnd;
            // The change check and retransmit come before decoding, so no alarm is updated from a
            // reply whose monitored bytes differ; decoding waits for the retransmitted reply.
            if (CheckMonitoredBytesChanged(full_payload, 3, monitored_length)) // retranmit if alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            var logic_bytes = new List<byte>();
            // Reads two ASCII-hex characters per byte at i = 3, 5 ... 17, giving 8 logic bytes;
            // one bad pair drops the whole reply, so alarms are never updated from partial data.
            for (int i = 3; i < (full_payload.Length - AlarmMaskEnd); i += 2)
            {
                // convert byte string to byte
                if (!HexUtils.TryGetByteFromAsciiHex(full_payload, i, out val))
                    return SequenceStatus.InProgress;

                logic_bytes.Add(val);
            }

            // Wraps the 8 decoded bytes without overlap so that bit i can be tested by
            // IsAlarmSet(i).
            var alarmBitHandler = new AlarmBitHandler(0, logic_bytes.Count,
                                                      AlarmBitHandler.AlarmBitDistribution.NotOverlapping,
                                                      logic_bytes.ToArray());

            // Bits 0 to 47 map to interpreter bits of the same number, and bits 48 to 63 are
            // shifted up by 64 to 112 to 127; for example, bit 50 is looked up as 114.
            for (int i = 0; i < 64; i++) //64
            {
                int alarm_bit;
                if (i < 48)
                    alarm_bit = i;
                else
                    alarm_bit = i + 64;

                // A null key means the interpreter has no alarm for that bit, and the bit is
                // skipped; every alarm found is reported at WarningLow.
                AlarmKey key = m_CarrierAlarmInterpreter.GetAlarmKey(alarm_bit);
                if (key != null)
                    DoUpdateAlarm(key, alarmBitHandler.IsAlarmSet(i), AlarmPriorityEnum.WarningLow);
            }

            return SequenceStatus.InProgress;
        }

        /// <summary>
        /// Returns true when the condition text names a CarrierAlarmTextConditions value that fits
        /// the owner's controller type and software version. Text that Enum.Parse rejects,
        /// including null or empty, returns false through the catch. The match is case-sensitive.
        /// </summary>
        protected bool IsConditionMet(string condition)
        {
            CarrierAlarmTextConditions alarmtyperestrictions;
            try
            {
                alarmtyperestrictions = (CarrierAlarmTextConditions)Enum.Parse(typeof(CarrierAlarmTextConditions),
                                                                             condition);
            }
            catch
            {
                return false;
            }

            // The controller type is worked out once from the owner's type and software version
            // and is shared by every case below.
            CarrierControllerTypes type = CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion);

            switch (alarmtyperestrictions)
            {
                // Unconditional and Otherwise both pass for every controller type.
                case CarrierAlarmTextConditions.Unconditional:
                case CarrierAlarmTextConditions.Otherwise: //Second string array element
                    {
                        return true;
                    }
                case CarrierAlarmTextConditions.ML1only:
                    {
                        if (type == CarrierControllerTypes.ML1)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML2simML1only:
                    {
                        if (type == CarrierControllerTypes.ML2sim)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML2only:
                    {
                        if (type == CarrierControllerTypes.ML2)
                            return true;
                        break;
                    }
                // Passes for ML2, or for ML2i_3r_secLevel1 when the parsed version is strictly
                // between 0 and 5154; version 5153 passes, while 5154 and 0 fail.
                case CarrierAlarmTextConditions.ML2orOld2i_3r:
                    {
                        int version = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
                        if (type == CarrierControllerTypes.ML2 || (type == CarrierControllerTypes.ML2i_3r_secLevel1 && version > 0 && version < 5154))
                            return true;
                        break;
                    }
                // Any of ML1, ML2 or ML2sim satisfies this condition.
                case CarrierAlarmTextConditions.ML1_ML2only:
                    {
                        if (type == CarrierControllerTypes.ML1
                            || type == CarrierControllerTypes.ML2
                            || type == CarrierControllerTypes.ML2sim)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML2inclML1sim:
                    {
                        if (type == CarrierControllerTypes.ML2 || type == CarrierControllerTypes.ML2sim)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML2ionly:
                    {
                        if (type == CarrierControllerTypes.ML2i)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML3only:
                    {
                        if (type == CarrierControllerTypes.ML3)
                            return true;
                        break;
                    }
                case CarrierAlarmTextConditions.ML2i_3only:
                    {
                        if (type == CarrierControllerTypes.ML2i_3r_secLevel1)
                            return true;
                        break;
                    }
                // ThinLINE and ElitePrimeLIN defer to CarrierTypeInterpreter with the raw owner
                // type and version instead of using the computed type.
                case CarrierAlarmTextConditions.ThinLINE:
                    {
                        return CarrierTypeInterpreter.IsThinLINE(OwnersType, OwnersSoftwareVersion);
                    }
                case CarrierAlarmTextConditions.ElitePrimeLIN:
                    {
                        return CarrierTypeInterpreter.IsEliteOrPrimeLINE(OwnersType, OwnersSoftwareVersion);
                    }
                // NaturaLINE compares the raw owner type, so the computed controller type plays no
                // part here.
                case CarrierAlarmTextConditions.NaturaLINE:
                    {
                        if (OwnersType == ReeferControllerType.Carrier_Natura_LINE)
                            return true;
                        break;
                    }
            }
            // Reached when a case's type test fails, and also when Enum.Parse accepted a value
            // that no case handles, such as an undefined numeric string.
            return false;
        }
        #endregion GenerateTel_02

        #region GenerateTel_03
        /// <summary>
        /// Queries ?03, expecting 7 bytes, for the controller time relative to now.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_03(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_03);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          7, RCDCommand.ReadSpecial, "?03");
        }

        protected virtual SequenceStatus HandleTel_03(ContainerTelegramReply reply)
        {
            double minutes;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?03");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 7)
                return SequenceStatus.InProgress;

            // The short at offset 3 is taken as unscaled minutes and added to ValrerenTime.UtcNow,
            // so a value of 30 records now plus 30 minutes. A failed parse writes nothing, unlike
            // the measurement handlers, which write NeverHadData.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 3, out minutes))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime,
                                       ValrerenTime.UtcNow.AddMinutes(minutes), true, ErrorState.HasData);

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_03

        #region GenerateTel_08
        /// <summary>
        /// Queries ?08, the alarm block read without bit remapping, expecting 15 bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_08(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_08);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          15, RCDCommand.ReadSpecial, "?08");
        }

        /// <summary>
        /// Accepts any payload of at least 11 bytes, so the number of alarm bytes depends on the
        /// reply length.
        /// </summary>
        protected virtual SequenceStatus HandleTel_08(ContainerTelegramReply reply)
        {
            const int AlarmMaskEnd = 1; // first 2 1-bytes not used in alarm decoding
            // Sets the default count of alarm bits: five alarm bytes' worth, unless exactly six
            // bytes arrive.
            const int AlarmBytesExpected = 0x5;
            byte val;


            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?08");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 11)
                return SequenceStatus.InProgress;

            // The monitored span runs from offset 3 and excludes the last byte, so 15 bytes give
            // 11 monitored bytes.
            var monitored_length = full_payload.Length - 3 - AlarmMaskEnd;
            if (CheckMonitoredBytesChanged(full_payload, 3, monitored_length)) // retranmit if alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            var logic_bytes = new List<byte>();
            // An 11-byte payload yields 4 logic bytes (i = 3, 5, 7, 9) and a 15-byte payload
            // yields 6 (i = 3 to 13); any bad hex pair drops the reply.
            for (int i = 3; i < (full_payload.Length - AlarmMaskEnd); i += 2)
            {
                // convert byte string to byte
                if (!HexUtils.TryGetByteFromAsciiHex(full_payload, i, out val))
                    return SequenceStatus.InProgress;

                logic_bytes.Add(val);
            }

            var alarmBitHandler = new AlarmBitHandler(0, logic_bytes.Count,
                                                                AlarmBitHandler.AlarmBitDistribution.NotOverlapping, logic_bytes.ToArray());
            // The bit count defaults to five bytes' worth of AlarmBitHandler.BitsInReesLogic;
            // exactly six decoded bytes override it to 42.
            int MaxAlarmBits = AlarmBytesExpected * AlarmBitHandler.BitsInReesLogic;
            if (logic_bytes.Count == 6) MaxAlarmBits = 32 + 10;
            for (int i = 0; i < MaxAlarmBits; i++)
            {
                // Unlike ?02, the bit index goes to the interpreter unchanged, and bits without a
                // key are skipped.
                AlarmKey key = m_CarrierAlarmInterpreter.GetAlarmKey(i);
                if (key != null)
                    DoUpdateAlarm(key,
                        alarmBitHandler.IsAlarmSet(i), AlarmPriorityEnum.WarningLow); ;
            }
            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_08

        #region GenerateTel_0C
        /// <summary>
        /// Queries ?0C, expecting 17 bytes, for the status byte that holds the defrost flag.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_0C(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_0C);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          17, RCDCommand.ReadSpecial, "?0C");
        }

        protected virtual SequenceStatus HandleTel_0C(ContainerTelegramReply reply)
        {
            byte status_byte;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?0C");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 17)
                return SequenceStatus.InProgress;

            // The status byte is the ASCII-hex pair at offset 13; if it does not parse, neither
            // defrost datapoint is touched.
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 13, out status_byte)) //3b hex
                return SequenceStatus.InProgress;

            string defrost;
            bool defrosting;
            // Only mask 0x02 is tested, so a status of 0x03 reports Defrosting while 0x01 reports
            // Normal; the text and the boolean are written together and always agree.
            if ((status_byte & 0x02) != 0) // Second bit in status byte indicates defrost mode
            {
                defrost = "Defrosting";
                defrosting = true;
            }
            else
            {
                defrost = "Normal";
                defrosting = false;
            }

            Owner.UpdateDatapointValue(ContainerDataPoint.DefrostStatus, defrost, true, ErrorState.HasData);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, defrosting, true, ErrorState.HasData);
            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_0C

        #region GenerateTel_80
        /// <summary>
        /// Queries ?80, expecting 18 bytes, for supply and return temperatures.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_80(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_80);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          18, RCDCommand.ReadSpecial, "?80");
        }

        protected virtual SequenceStatus HandleTel_80(ContainerTelegramReply reply)
        {
            double val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?80");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 18)
                return SequenceStatus.InProgress;

            // Uses the same offsets and datapoints as ?00 but a 0.01 factor, so a raw 2500 becomes
            // 25.00.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 4, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_SupplyTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 9, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, 0, true, ErrorState.NeverHadData);

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_80

        #region GenerateTel_83
        /// <summary>
        /// Queries ?83, expecting 53 bytes, for the setpoint and a run of measurements.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_83(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_83);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          53, RCDCommand.ReadSpecial, "?83");
        }

        protected virtual SequenceStatus HandleTel_83(ContainerTelegramReply reply)
        {
            double val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?83");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 53)
                return SequenceStatus.InProgress;

            // Watches only offsets 4 to 7, the setpoint field; a change there triggers a
            // retransmit before any datapoint in this reply is written.
            bool set_point_part_of_message_changed = CheckMonitoredBytesChanged(full_payload, 4, 4); // retranmit if interesting alarm status changed
            if (set_point_part_of_message_changed) // retranmit if interesting alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            // The fields are shorts every 5 bytes from offset 4 to 34, each with a 0.01 factor and
            // limits of -100.0 and 100.0; a failed field writes 0 with NeverHadData.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 4, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 9, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_AmbientTemp, 0, true, ErrorState.NeverHadData);

            // SuctionModuleRunHours is decoded with the same 0.01 factor and ±100 limits as the
            // temperatures.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 14, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.SuctionModuleRunHours, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.SuctionModuleRunHours, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 19, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_ReturnTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 24, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 24, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnEvap, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 29, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CondenserTemp, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_CondenserTemp, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 34, out val, 0.01, -100.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_DischargePressure, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_DischargePressure, 0, true, ErrorState.NeverHadData);

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_83

        #region GenerateTel_84
        /// <summary>
        /// Queries ?84, expecting 27 bytes, for identification data. AddCommonTelegrams queues this
        /// query when the stored software version is older than two days.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_84(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_84);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          27, RCDCommand.ReadSpecial, "?84");
        }

        protected virtual SequenceStatus HandleTel_84(ContainerTelegramReply reply)
        {
            double controller_machine_code;
            double controller_software_version;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?84");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 27)
                return SequenceStatus.InProgress;

            // The machine code at offset 11 and the version at offset 23 must both parse, or the
            // reply is dropped and nothing is written.
            if (!HexUtils.TryGetShortFromAsciiHex(full_payload, 11, out controller_machine_code))
                return SequenceStatus.InProgress;

            if (!HexUtils.TryGetShortFromAsciiHex(full_payload, 23, out controller_software_version))
                return SequenceStatus.InProgress;

            // CarrierTypeInterpreter.FormatSoftwareVersionString combines the version and machine
            // code into the stored version datapoint, which IsConditionMet and HandleTel_A1 depend
            // on indirectly or directly.
            var software_version = CarrierTypeInterpreter.FormatSoftwareVersionString(controller_software_version,
                                                                                      controller_machine_code);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerSoftwareVersion, software_version, false, ErrorState.HasData);

            // Takes 8 bytes from offset 15 as a string, without hex decoding, for ControllerID.
            string container_id = HexUtils.GetStringFromBytes(full_payload, 15, 8);
            Owner.UpdateDatapointValue(ContainerDataPoint.ControllerID, container_id, false, ErrorState.HasData);

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_84

        #region GenerateTel_85

        /// <summary>
        /// Queries ?85 for the controller clock; the request expects 27 bytes, but the handler
        /// needs only 13.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_85(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_85);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          27, RCDCommand.ReadSpecial, "?85");
        }

        protected virtual SequenceStatus HandleTel_85(ContainerTelegramReply reply)
        {
            byte month, day, year, hr, min;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?85");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                 || full_payload == null || full_payload.Length < 13)
                return SequenceStatus.InProgress;

            // Month, day, year, hour and minute are single ASCII-hex bytes at offsets 3, 5, 7, 9
            // and 11; the first one that fails to parse drops the reply.
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 3, out month))
                return SequenceStatus.InProgress;

            int nmonth = (int)month;
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 5, out day))
                return SequenceStatus.InProgress;

            int nday = (int)day;
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 7, out year))
                return SequenceStatus.InProgress;

            // Two-digit years above 50 fall in the 1900s and the rest in the 2000s, so 51 becomes
            // 1951 and 50 becomes 2050.
            var nyear = year > 50 ? year + 1900 : year + 2000;  // Like 01.01.1985 or 01.01.2025 or 01.01.2115
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 9, out hr))
                return SequenceStatus.InProgress;

            int nhour = (int)hr;
            if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 11, out min))
                return SequenceStatus.InProgress;

            int nminute = (int)min;

            // The DateTime constructor throws on values such as month 0, day 31 in a 30-day month,
            // or minute 60; the catch then stores a default DateTime with NeverHadData.
            try
            {
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime,
                                       new DateTime(nyear, nmonth, nday, nhour, nminute, 0),
                                       false, ErrorState.HasData);
            }
            catch
            {
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_ControllerTime, new DateTime(), false, ErrorState.NeverHadData);
            }

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_85

        #region GenerateTel_8A
        /// <summary>
        /// Queries ?8A, expecting 9 bytes, for three alarm bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_8A(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_8A);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          9, RCDCommand.ReadSpecial, "?8A");
        }

        protected virtual SequenceStatus HandleTel_8A(ContainerTelegramReply reply)
        {
            byte val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?8A");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 9)
                return SequenceStatus.InProgress;

            // Monitors six characters from offset 3, which are exactly the three hex pairs decoded
            // below.
            bool BytesChanged = CheckMonitoredBytesChanged(full_payload, 3, 6); // retranmit if alarm status changed

            if (BytesChanged) // retranmit if alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            var logic_bytes = new List<byte>();
            // Decodes pairs at 3, 5 and 7, so reaching the bit loop always means exactly three
            // logic bytes.
            for (int i = 3; i < 9; i += 2)
            {
                // convert byte string to byte
                if (!HexUtils.TryGetByteFromAsciiHex(full_payload, i, out val))
                    return SequenceStatus.InProgress;

                logic_bytes.Add(val);
            }

            var alarmBitHandler = new AlarmBitHandler(0, logic_bytes.Count,
                                                      AlarmBitHandler.AlarmBitDistribution.NotOverlapping,
                                                      logic_bytes.ToArray());

            // Bit i is reported as ContainerBase alarm i + 48, so bit 5 becomes alarm 53; with
            // three bytes, the guard admits every i from 0 to 21.
            for (int i = 0; i < 22; i++)
            {
                if ((logic_bytes.Count >= 1 && i >= 0 && i <= 7) || (logic_bytes.Count >= 2 && i >= 8 && i <= 15) || (logic_bytes.Count >= 3 && i >= 9 && i <= 21))
                {
                    DoUpdateAlarm(AlarmGroupEnum.ContainerBase, i + 48, alarmBitHandler.IsAlarmSet(i),
                        AlarmPriorityEnum.WarningLow);
                }
            }
            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_8A

        #region GenerateTel_90
        /// <summary>
        /// Queries ?90, expecting 11 bytes, for SupplyAir and ReturnAir.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_90(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_90);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          11, RCDCommand.ReadSpecial, "?90");
        }

        protected virtual SequenceStatus HandleTel_90(ContainerTelegramReply reply)
        {
            double val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?90");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 11)
                return SequenceStatus.InProgress;

            // Fields sit at offsets 3 and 7, four apart rather than five, with a 0.1 factor and
            // limits of 0 to 100, so any negative result is stored as NeverHadData.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 3, out val, 0.1, 0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.SupplyAir, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.SupplyAir, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 7, out val, 0.1, 0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnAir, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnAir, 0, true, ErrorState.NeverHadData);
            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_90

        #region GenerateTel_91
        /// <summary>
        /// Queries ?91, expecting 23 bytes, for the heating-related supply and return values.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_91(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_91);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          23, RCDCommand.ReadSpecial, "?91");
        }

        protected virtual SequenceStatus HandleTel_91(ContainerTelegramReply reply)
        {
            double val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?91");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 23)
                return SequenceStatus.InProgress;

            // Offsets 4 and 9 use a 0.1 factor and limits of 0.0 to 100.0; failures write 0 with
            // NeverHadData.
            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 4, out val, 0.1, 0.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.SupplyAirHeating, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.SupplyAirHeating, 0, true, ErrorState.NeverHadData);

            if (HexUtils.TryGetShortFromAsciiHex(full_payload, 9, out val, 0.1, 0.0, 100.0))
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnAirHeating, val, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(ContainerDataPoint.ReturnAirHeating, 0, true, ErrorState.NeverHadData);

            return SequenceStatus.InProgress;
        }

        #endregion GenerateTel_91

        #region GenerateTel_92
        /// <summary>
        /// Queries ?92, expecting 11 bytes, for four alarm bytes.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_92(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_92);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          11, RCDCommand.ReadSpecial, "?92");
        }

        protected virtual SequenceStatus HandleTel_92(ContainerTelegramReply reply)
        {
            byte val;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?92");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 11)
                return SequenceStatus.InProgress;

            // Monitors eight characters from offset 3, which are the four hex pairs decoded below.
            bool BytesChanged = CheckMonitoredBytesChanged(full_payload, 3, 8); // retranmit if alarm status changed

            if (BytesChanged) // retranmit if alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            var logic_bytes = new List<byte>();
            // Pairs at 3, 5, 7 and 9 give four logic bytes, so the guard below admits every bit
            // from 0 to 19.
            for (int i = 3; i < 11; i += 2)
            {
                // convert byte string to byte
                if (!HexUtils.TryGetByteFromAsciiHex(full_payload, i, out val))
                    return SequenceStatus.InProgress;

                logic_bytes.Add(val);
            }

            var alarmBitHandler = new AlarmBitHandler(0, logic_bytes.Count,
                                                      AlarmBitHandler.AlarmBitDistribution.NotOverlapping,
                                                      logic_bytes.ToArray());

            for (int i = 0; i < 20; i++) //20
            {
                if ((logic_bytes.Count >= 1 && i >= 0 && i <= 7) || (logic_bytes.Count >= 2 && i >= 8 && i <= 15) || (logic_bytes.Count >= 3 && i >= 16 && i <= 19))
                {
                    // Bit i is reported as ContainerBase alarm i + 80, giving alarms 80 to 99; for
                    // example, bit 4 becomes alarm 84.
                    DoUpdateAlarm(AlarmGroupEnum.ContainerBase, i + 80, alarmBitHandler.IsAlarmSet(i),
                        AlarmPriorityEnum.WarningLow);
                }
            }

            return SequenceStatus.InProgress;
        }
        #endregion GenerateTel_92

        #region GenerateTel_A1
        /// <summary>
        /// Unlike the other queries, ?A1 carries a payload and passes 65535 as the expected length;
        /// HandleTel_A1 takes the real length from the reply's own header.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_A1(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = new SlaveReplyHandler(HandleTel_A1);

            var telegram_to_request = new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific,
                                                                           TimeSpan.FromSeconds(2),
                                                                           65535, RCDCommand.ReadSpecial,
                                                                           "?A1");
            // The payload pieces are appended in a fixed order: eight 'F' characters, two bytes
            // through AppPayloadAsciiBytes, two ASCII groups, then 17 zero bytes.
            telegram_to_request.AddPayloadBytes((byte)'F', 8);
            // escape 0x7F
            telegram_to_request.AppPayloadAsciiBytes(new byte[] { 0x80, 0x00 });
            telegram_to_request.AddPayloadBytes("1AD7FF000000".ToCharArray());
            telegram_to_request.AddPayloadBytes("00".ToCharArray());
            telegram_to_request.AddPayloadBytes(0x00, 17);

            return telegram_to_request;
        }

        /// <summary>
        /// Decodes the ?A1 reply, which holds raw binary fields. Bytes from offset 19 are unescaped
        /// into info_bytes, and indexes 1 to 29 of that list feed sensors, setpoint and date.
        /// </summary>
        protected virtual SequenceStatus HandleTel_A1(ContainerTelegramReply reply)
        {
            double actual_length;

            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?A1");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed || full_payload == null)
                return SequenceStatus.InProgress;

            // The reply's own length is a short at offset 3, read least significant byte first; if
            // it cannot be read, the reply is dropped.
            if (!HexUtils.TryGetShortFromAsciiHexLsbMsb(full_payload, 3, out actual_length))
                return SequenceStatus.InProgress;

            List<byte> info_bytes = new List<byte>();
            // Counts escape sequences for the length check below; the loop after this copies bytes
            // from offset 19 up to actual_length - 4 into info_bytes.
            int escapeseqs = 0;
            //loops trough full payloads till end and checks for unwanted escape sequences inside the payload
            for (int i = 19; i < (actual_length - 4); )
            {
                // Drops the reply when it claims more bytes than the payload holds, logging both
                // lengths.
                if (full_payload.Length <= i)
                {
                    Valreren.Framework.Utilities.TextLog.WriteUnpleasantLog("Bad ?A1 reply from Carrier: bytes.length: " + full_payload.Length + ", replyLength " + actual_length);
                    return SequenceStatus.InProgress;
                }

                // 0xFF opens a three-byte escape whose next two bytes are ASCII hex characters
                // naming a single byte.
                if (full_payload[i] == 0xFF)
                {
                    if (full_payload.Length <= i + 2)
                    {
                        Valreren.Framework.Utilities.TextLog.WriteUnpleasantLog("Bad ?A1 reply from Carrier (escapeseq): bytes.length: " + full_payload.Length + ", replyLength " + actual_length);
                        return SequenceStatus.InProgress;
                    }

                    // The accepted pairs are the ASCII codes for "7E", "5E", "26", "25" and "FF",
                    // each yielding that byte; any other pair is logged and the whole reply
                    // dropped.
                    if (full_payload[i + 1] == 0x37 && full_payload[i + 2] == 0x45)
                        info_bytes.Add(0x7e);
                    else if (full_payload[i + 1] == 0x35 && full_payload[i + 2] == 0x45)
                        info_bytes.Add(0x5e);
                    else if (full_payload[i + 1] == 0x32 && full_payload[i + 2] == 0x36)
                        info_bytes.Add(0x26);
                    else if (full_payload[i + 1] == 0x32 && full_payload[i + 2] == 0x35)
                        info_bytes.Add(0x25);
                    else if (full_payload[i + 1] == 0x46 && full_payload[i + 2] == 0x46)
                        info_bytes.Add(0xFF);
                    else
                    {
                        string sMeassage = "Error occurred during decoding of Carrier ?A1 telegram: Unrecognized escape character sequence received(hex, hex, hex): {0} {1} {2}, at index(hex) {3}";
                        Valreren.Framework.Utilities.TextLog.WriteUnpleasantLog(string.Format(sMeassage, full_payload[i], full_payload[i + 1], full_payload[i + 2], i));
                        return SequenceStatus.InProgress;
                    }

                    // An escape consumes three payload bytes but adds only one to info_bytes, so
                    // each one shrinks the decoded length by two.
                    i += 3;
                    escapeseqs++;
                    continue;
                }

                info_bytes.Add(full_payload[i++]);
            }
            // For example, actual_length 55 with one escape gives 55 - 4 - 19 - 2 = 30.
            int realReplyLength = (int)actual_length - 4 - 19 - 2 * escapeseqs;

            // At least 30 decoded bytes are required, because the fields below read up to
            // info_bytes[29].
            if (30 > realReplyLength || info_bytes.Count < 30)
            {
                Valreren.Framework.Utilities.TextLog.WriteUnpleasantLog(
                    string.Format("Problem with ?A1 reply from Carrier: Expected replylength = {0}, got replylength = {1}, bytes.length = {2}",
                    30, realReplyLength, full_payload.Length));
                return SequenceStatus.InProgress;
            }


            // Checks the two decoded bytes at indexes 19 and 20, which hold the setpoint decoded
            // below; a change triggers a retransmit before anything is written.
            bool BytesChanged = CheckMonitoredBytesChanged(info_bytes.ToArray(), 19,
                                                                   2); // retranmit if alarm status changed
            if (BytesChanged) // retranmit if alarm status changed
            {
                Retransmit();
                return SequenceStatus.InProgress;
            }

            // Bytes 1 to 6 are single-byte sensors scaled by the range rules in
            // Convert1ByteSensorFromA1.
            Convert1ByteSensorFromA1(info_bytes[1], ContainerDataPoint.Generic_Measurement_SupplyTemp);
            Convert1ByteSensorFromA1(info_bytes[2], ContainerDataPoint.Generic_Measurement_ReturnTemp);
            Convert1ByteSensorFromA1(info_bytes[3], ContainerDataPoint.FreshAir);
            Convert1ByteSensorFromA1(info_bytes[4], ContainerDataPoint.Generic_Measurement_AmbientTemp);
            Convert1ByteSensorFromA1(info_bytes[5], ContainerDataPoint.ReturnEvap);
            Convert1ByteSensorFromA1(info_bytes[6], ContainerDataPoint.Generic_Measurement_CondenserTemp);

            // Byte 7 is stored unscaled when it is between 2 and 100, so 57 gives 57.0; anything
            // else stores 0 with NeverHadData.
            if (info_bytes[7] <= 100 && info_bytes[7] >= 2)
                Owner.UpdateDatapointValue(ContainerDataPoint.SuctionModuleRunHours, (double)info_bytes[7], true, ErrorState.HasData);
            else Owner.UpdateDatapointValue(ContainerDataPoint.SuctionModuleRunHours, 0, true, ErrorState.NeverHadData);

            // A humidity byte between 60 and 95 counts as power On. Any other value marks humidity
            // as NeverHadData and power as Off, and the power status itself is always written with
            // HasData.
            string power = "On";
            if (info_bytes[8] <= 95 && info_bytes[8] >= 60)
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Humidity, (double)info_bytes[8], true, ErrorState.HasData);
            else
            {
                Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Measurement_Humidity, 0, true, ErrorState.NeverHadData);
                power = "Off";
            }

            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_PowerStatus, power, true, ErrorState.HasData);

            // Bytes 9 and 10 form a little-endian value with a 0.01 factor and no limits. For
            // example, 0xC4 and 0x09 give 2500, or 25.00, replacing the supply temperature set
            // from byte 1.
            Convert2ByteSensorFromA1(info_bytes, 9, ContainerDataPoint.Generic_Measurement_SupplyTemp, 0.01);

            // Bytes 11 to 18 hold four more two-byte values with their own factors and inclusive
            // limits; a result outside its limits, or the 0xFF 0xFE marker, stores NeverHadData.
            Convert2ByteSensorFromA1(info_bytes, 11, ContainerDataPoint.P1P5, 0.01, 0, 30.0);

            Convert2ByteSensorFromA1(info_bytes, 13, ContainerDataPoint.Generic_Measurement_O2, 0.01, 0.0, 100.0);

            Convert2ByteSensorFromA1(info_bytes, 15, ContainerDataPoint.Generic_Measurement_CO2, 0.1, 0.0, 100.0);

            Convert2ByteSensorFromA1(info_bytes, 17, ContainerDataPoint.Generic_Measurement_N2, 0.1, 1.0, 15.0);


            // Forms a 12-bit number from all of byte 19 and the high nibble of byte 20. For
            // example, 0x80 and 0x00 give 2048, and 2048 × 0.015625 - 34 = -2.0.
            double controller_value = (info_bytes[19] << 4) + ((info_bytes[20] & 0xF0) >> 4);
            controller_value = controller_value * 0.015625 - 34.0;

            // A raw 0 gives -34.0, which falls below -33.99 and triggers the substitution checks
            // below.
            if (controller_value < -33.99)
            {
                // If the stored software version has data and parses as a number between 0 and
                // 100, the setpoint becomes 30.0. If it has data but fails that test, -34.0 is
                // kept.
                var temp = Owner.GetDataPoint(ContainerDataPoint.Generic_General_ControllerSoftwareVersion);
                if (temp != null && temp.State == ErrorState.HasData)
                {
                    double dVersion;
                    if (double.TryParse(Convert.ToString(temp.ObjectValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dVersion)
                        && dVersion > 0 && dVersion < 100)
                        controller_value = 30.0;
                }
                else
                {
                    // This fallback runs only when the version datapoint is missing or without
                    // data; a supply temperature between 0 and 100 then sets the setpoint to 30.0.
                    temp = Owner.GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp);
                    if (temp != null && temp.State == ErrorState.HasData)
                    {
                        var dTemp = (double)temp.ObjectValue;
                        if (dTemp > 0 && dTemp < 100)
                            controller_value = 30.0;
                    }
                }
            }

            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, controller_value, true, ErrorState.HasData);

            // The date is bit-packed. Byte 29 holds the year in bits 7 to 1 and the month's high
            // bit in bit 0. Byte 28 holds the month's low three bits in bits 7 to 5 and the day in
            // bits 4 to 0.
            int year = (info_bytes[29] & 0xFE) >> 1;
            // Years below 50 fall in the 2000s here, so a packed 24 becomes 2024 and 50 becomes
            // 1950.
            if (year < 50) year += 2000; else year += 1900;
            int day = info_bytes[28] & 0x1F;  // AND 00011111
            // For example, byte 29 = 0x31 and byte 28 = 0x45 give year 24, month (1 << 3) | 2 = 10
            // and day 5, which is 5 October 2024.
            int month = ((info_bytes[29] & 0x01) << 3) | ((info_bytes[28] & 0xE0) >> 5);

            try
            {
                // Hour comes from byte 27 and minute from byte 26; an invalid month, a day of 0 or
                // an hour over 23 throws, and the catch stores NeverHadData.
                DateTime time = new DateTime(year, month, day, info_bytes[27], info_bytes[26], 0);

                Owner.UpdateDatapointValue(ContainerDataPoint.CurrentGMDate, time, true, ErrorState.HasData);
            }
            catch
            {
                DateTime time = new DateTime();
                Owner.UpdateDatapointValue(ContainerDataPoint.CurrentGMDate, time, true, ErrorState.NeverHadData);
            }

            return SequenceStatus.InProgress;
        }

        /// <summary>
        /// Maps one raw byte to a value by range, and stores NeverHadData when no range matches.
        /// Examples: 140 gives -20, 200 gives 0.35, 2 gives 3.25, 100 gives 25.0 and 121 gives
        /// 30.0. Bytes 5 to 13 and 122 to 129 match no range.
        /// </summary>
        private void Convert1ByteSensorFromA1(byte data, ContainerDataPoint dp)
        {
            double result = -1000.0;

            // cutoff and scaling values for onewiresensors
            // bits that need to be read logically below IF 0 => 130
            if (data >= 130 && data <= 158)
                result = (data - 130) - 30;
            // cutoff and scaling values for Customer inputX
            else if (data >= 159 && data <= 255)
                result = ((data - 193) / 20.0);
            // cutoff and scaling values for PV
            else if (data >= 0 && data <= 4)
                result = ((data + 63) / 20.0);
            // cutoff and scaling values, inclusive fresh air
            else if (data >= 14 && data <= 120)
                result = data / 4.0;
            // special value between main and backup sensor, either is User Out of Range (without signal)
            else if (data == 121)
                result = 30.0;


            // No branch can produce -1000.0 (the lowest result is -30), so the sentinel reliably
            // means no range matched.
            if (result > -1000.0)
                Owner.UpdateDatapointValue(dp, result, true, ErrorState.HasData);
            else
                Owner.UpdateDatapointValue(dp, 0, true, ErrorState.NeverHadData);
        }

        // assumes 2 bytes added + escapsequences
        // maxVal and minVal is inclusive
        private void Convert2ByteSensorFromA1(IList<byte> data, int index, ContainerDataPoint dp, double factor, double minVal, double maxVal)
        {

            // Little-endian: data[index] is the low byte and data[index + 1] the high byte, so the
            // caller must guarantee index + 1 is within the list.
            double result = (data[index + 1] * 256 + data[index]) * factor;

            // The high byte 0xFF with low byte 0xFE marks a missing value regardless of limits;
            // minVal and maxVal are inclusive.
            if ((data[index + 1] == 0xFF && data[index] == 0xFE) || result < minVal || result > maxVal)
                Owner.UpdateDatapointValue(dp, 0, true, ErrorState.NeverHadData);
            else
                Owner.UpdateDatapointValue(dp, result, true, ErrorState.HasData);

        }

        /// <summary>
        /// Passes the full double range, so only the 0xFF 0xFE marker can produce NeverHadData.
        /// </summary>
        private void Convert2ByteSensorFromA1(IList<byte> data, int index, ContainerDataPoint dp, double factor)
        {
            Convert2ByteSensorFromA1(data, index, dp, factor, Double.MinValue, Double.MaxValue);
        }
        #endregion GenerateTel_A1

        #region GenerateTel_99
        /// <summary>
        /// Chooses the ?99 query for ambient data from the Carrier_General_HasExternalDatacorder
        /// datapoint, which AddCommonTelegrams sets. Both variants expect 77 bytes and share
        /// HandleTel_Ambient.
        /// </summary>
        protected virtual ContainerTelegramRequest GenerateTel_AdditionalData(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            bool workToDo = true;

            // Carriers with version less than 5316 does not support this, and they do not seem to have this data point
            var dp = Owner.GetDataPointValue(ContainerDataPoint.Carrier_General_HasExternalDatacorder);
            // While the flag is unset, this returns a null request with sendTelegram false and a
            // null handler, so nothing is sent until the owner's type is known.
            if (dp == null) // not yet read, hence we do not know
            {
                sendTelegram = false;
                replyhandler = null;
                return null;
            }
            if ((bool)dp) // Natura, and those that have got an external datacorder module (thinline, NatvlineBDC, TK80)
            {
                sendTelegram = workToDo;
                replyhandler = new SlaveReplyHandler(HandleTel_Ambient);
                return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                          77, RCDCommand.ReadSpecial, "?992402090404");
            }
            // Other containers
            sendTelegram = workToDo;
            replyhandler = new SlaveReplyHandler(HandleTel_Ambient);
            return new ContainerTelegramRequest(TelegramCommandType.ControllerSpecific, TimeSpan.FromSeconds(2),
                                                       77, RCDCommand.ReadSpecial, "?993007090604");
        }

        /// <summary>Telegram ?99</summary>
        protected virtual SequenceStatus HandleTel_Ambient(ContainerTelegramReply reply)
        {
            // Needs only 5 payload bytes to pass the first check, but the value is read from
            // offsets 13 to 20; a failed byte parse drops the reply.
            byte[] full_payload = reply.GetSlaveDataStartingFrom(5, "?99");

            if (reply.ReplyType != ReplyType.AcceptedAndProcessed
                || full_payload == null || full_payload.Length < 5)
                return SequenceStatus.InProgress;

            //request result on ?99 is IEEE floating point format, each byte is represented by ascii hex, 12-19. 
            byte[] results = new byte[4];

            // Four ASCII-hex bytes at 13, 15, 17 and 19 fill results in order.
            // BitConverter.ToSingle reads them in the machine's byte order, so results[0] is the
            // least significant byte on little-endian hosts.
            for (int i = 0; i < 4; i++)
                if (!HexUtils.TryGetByteFromAsciiHex(full_payload, 13 + i * 2, out results[i]))
                    return SequenceStatus.InProgress;

            Owner.UpdateDatapointValue(ContainerDataPoint.ControllerTemperature,
                                       (double)BitConverter.ToSingle(results, 0), true, ErrorState.HasData);
            return SequenceStatus.InProgress;
        }

        /// <summary>
        /// Run by derived handlers while building their sequence. It sets the external-datacorder
        /// flag once, when the owner type is known, which unblocks GenerateTel_AdditionalData. It
        /// also puts ?84 at the front of the queue, if it is not already present, when the stored
        /// software version is more than two days old.
        /// </summary>
        protected void AddCommonTelegrams()
        {
            if (Owner.GetDataPointValue(ContainerDataPoint.Carrier_General_HasExternalDatacorder) == null)
            {
                ReeferControllerType ctype = OwnersType;
                // An Unknown type leaves the flag null, so the check repeats on the next call and
                // the ambient query stays suppressed.
                if (ctype != ReeferControllerType.Unknown)
                {
                    bool externalDatacorder = CarrierTypeInterpreter.HasExternalDatacorder(ctype);
                    // The flag is written with HasData, so the null check above fails from then on
                    // and the flag is never recomputed.
                    Owner.UpdateDatapointValue(ContainerDataPoint.Carrier_General_HasExternalDatacorder, externalDatacorder, false, ErrorState.HasData);
                }
            }
            // only query these values once even for ML1, they are kind of used for all controllers
            if (Owner.GetDataPointAge(ContainerDataPoint.Generic_General_ControllerSoftwareVersion).TotalDays > 2)
                SequenceData.AddStandardTelegramIfNotPresent(new SlaveRequestGenerator(GenerateTel_84), QueuePlacement.Front);
        }

        #endregion GenerateTel_99
    }
}
