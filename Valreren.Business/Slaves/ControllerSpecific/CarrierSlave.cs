/*
 * Drives the telegram exchange for several Carrier refrigeration controller variants: ML1, ML2
 * acting as ML1, ML2, and three ML2 DC variants, two of which have an enhanced-download form. Each
 * handler builds its standard telegram list in PrepareSequenceHDR and returns how many standard
 * telegrams are queued. It decodes replies in HandleTel_C0 or HandleTel_0C overrides and pushes
 * results to the owner through UpdateDatapointValue and DoUpdateAlarm. The decoders check reply
 * type and length, ask for a retransmit when monitored bytes changed, and usually end by handing
 * the reply to the parent class. The two enhanced-download handlers fall back to their parent's
 * list when the slave modem lacks that support.
 */
using System;
using Valreren.Utilities;
using Valreren.Framework.Business.Interfaces;
using Valreren.Business.IBroker;
using Valreren.Business.Telegrams;
using Valreren.Framework.TelraVik;


namespace Valreren.Business.Slaves.ControllerSpecific
{
    /// <summary>
    /// A carrier controller handler performing the common parts that are minor different.
    /// By that I mean:
    ///  - ML1 and ML2 controllers does not have telegram for setting/getting setpoint !!!, no alarm telegram
    /// </summary>
    
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML1Base : ControllerSequenceHandler_CarrierBase
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML1Base(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....

        #region STANDARD---
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceHDR()
        {
            // Modem information is requested before any controller telegram, so it is first in the
            // sequence built here.
            GetModemInfoIfNecessary();
            // ML1-style controllers only get C0, 0C and 00 here. The common telegrams and the
            // 08/02, 80 and setpoint telegrams used by the ML2 handlers are not added.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_C0, QueuePlacement.DontCare);
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_00, QueuePlacement.DontCare);
            // The returned value is the number of standard telegrams now held by SequenceData,
            // counting any that were already present before this call.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---

        #region Receiving telegrams    
        //---------------------------------------------------------------------------------------------------

        protected override SequenceStatus HandleTel_0C(ContainerTelegramReply reply)
        {
            // Slave data for 0C is read from offset 5. At least 17 bytes are needed because the
            // status byte is parsed from ASCII hex at offset 13.
            byte[] data = reply.GetSlaveDataStartingFrom(5, TelUtils.TelTypeCodeString(TelType.CarrierTel_0C));
            byte retByte;
            // A wrong reply type, missing data or too short data all fall through to the else
            // branch, and no datapoint is touched.
            if (reply.ReplyType == ReplyType.CorrectTelegram
                && data != null
                && data.Length >= 17)
            {
                // When the hex parse fails, nothing is updated and the reply is still treated as
                // handled. The else branch below is not reached.
                if (HexUtils.TryGetByteFromAsciiHex(data, 13, out retByte))
                {
                    string statusText;
                    bool defrosting = false;
                    // Only bits 0x30 choose the base text. 0x10 gives Cooling, 0x20 gives Heating,
                    // and 0x00 or 0x30 both give Normal.
                    switch ((retByte & 0x30))
                    {
                        case 0x10:
                            statusText = "Cooling";
                            break;
                        case 0x20:
                            statusText = "Heating";
                            break;
                        default:
                            statusText = "Normal";
                            break;
                    }
		            // Bit 0x04 overrides whatever the 0x30 bits chose. For example, byte 0x14
		            // masks to 0x10 (Cooling), but because 0x04 is set the text becomes Defrosting
		            // and the defrosting flag is true.
		            if ((retByte & 0x04) != 0x00)
		            {
			            statusText = "Defrosting";
			            defrosting = true;
		            }

                    // The " (ML1)" suffix is added in every branch, so byte 0x14 is reported as
                    // "Defrosting (ML1)". ML2SimulatingML1 inherits this handler, so it reports
                    // the same suffix.
                    statusText = statusText + " (ML1)";
                        // Both datapoints are written together and always with ErrorState.OK. The
                        // defrosting flag is false unless bit 0x04 was set.
                        Owner.UpdateDatapointValue(ContainerDataPoint.ControllerOperationalStatus, statusText, true, ErrorState.OK);
                        Owner.UpdateDatapointValue(ContainerDataPoint.Generic_General_Defrosting, defrosting, true, ErrorState.OK);
                }
            }
            else
                SequenceResult =  SequenceResult == SequenceStatus.Undefined ? SequenceStatus.DidNotReceiveReply : SequenceResult;
			// Every path returns Undefined. A bad or missing reply only changes SequenceResult,
			// and only to DidNotReceiveReply when no earlier result was recorded.
			return SequenceStatus.Undefined;
        }
        //---------------------------------------------------------------------------------------------------
        #endregion Receiving telegrams
    }



    /// <summary>
    /// A carrier controller handler performing the common parts that are minor different.
    /// By that I mean:
    ///  - ML1 and ML2 controllers does not have telegram for setting/getting setpoint !!!, no alarm telegram
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML1 : ControllerSequenceHandler_CarrierML1Base
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML1(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....
        
        #region Receiving telegrams    
        //---------------------------------------------------------------------------------------------------

        protected override SequenceStatus HandleTel_C0(ContainerTelegramReply reply)
        {
            // C0 slave data starts at offset 3. It must hold at least 38 bytes because the highest
            // bytes read are the four alarm bytes at 34 to 37.
            byte[] data = reply.GetSlaveDataStartingFrom(3, TelUtils.TelTypeCodeString(TelType.CarrierTel_C0));
            if (reply.ReplyType == ReplyType.CorrectTelegram
                && data != null
                && data.Length >= 38)
            {
                // The single | is deliberate: both checks always run, one on the two temperature
                // bytes at 25 and one on the four alarm bytes at 34, even when the first already
                // reports a change.
                if (CheckMonitoredBytesChanged(data, 25, 2) | CheckMonitoredBytesChanged(data, 34, 4))
                {
                    // After a change is seen, no datapoint or alarm is updated from this reply.
                    // The telegram is sent again so the values come from one consistent reading.
                    Retransmit();
                    return SequenceStatus.Undefined;
                }

                // When the three low bits of byte 33 are all set, the reply is dropped without
                // updating temperature or alarms, and the base C0 handler is not called.
                if ((data[33] & 0x07) == 0x07)
                {
                    return SequenceStatus.Undefined;
                }
                // ML1 scales the two-byte value at offset 25 by one tenth. A raw value of 250
                // becomes 25.0, while ML2SimulatingML1 divides the same bytes by 100.
                Owner.UpdateDatapointValue(ContainerDataPoint.MeasuredTemperatureML, HexUtils.GetShortFrom2Bytes(data, 25) / 10.0, true, ErrorState.OK);

                // The alarm handler reads four bytes from offset 34, least significant bit first,
                // so bit index i in the loop refers to a position in that 32-bit span.
                AlarmBitHandler alarmBitHandler = new AlarmBitHandler(34, 4, AlarmBitHandler.AlarmBitDistribution.LSB_First, data);
                // Only bits 3 to 25 are examined. Bits 0 to 2 and 26 upward never raise or clear
                // an alarm for ML1.
                for (int i = 3; i < 26; i++)
                {
                    // The switch translates an ML1 bit position into the shared Carrier alarm
                    // index. Every bit from 3 to 25 has an entry, so the -1 guard is never hit for
                    // ML1.
                    int combinedAlarmIndex = -1;
                    switch (i)
                    {
                        case 3: combinedAlarmIndex = 8; break;
                        // Bit 4 maps to combined alarm 39. Bits 5 to 12 map in order to 0 to 7,
                        // and bits 13 to 25 map to 10 to 22. No bit maps to index 9.
                        case 4: combinedAlarmIndex = 39; break;
                        case 5: combinedAlarmIndex = 0; break;
                        case 6: combinedAlarmIndex = 1; break;
                        case 7: combinedAlarmIndex = 2; break;
                        case 8: combinedAlarmIndex = 3; break;
                        case 9: combinedAlarmIndex = 4; break;
                        case 10: combinedAlarmIndex = 5; break;
                        case 11: combinedAlarmIndex = 6; break;
                        case 12: combinedAlarmIndex = 7; break;
                        case 13: combinedAlarmIndex = 10; break;
                        case 14: combinedAlarmIndex = 11; break;
                        case 15: combinedAlarmIndex = 12; break;
                        case 16: combinedAlarmIndex = 13; break;
                        case 17: combinedAlarmIndex = 14; break;
                        case 18: combinedAlarmIndex = 15; break;
                        case 19: combinedAlarmIndex = 16; break;
                        case 20: combinedAlarmIndex = 17; break;
                        case 21: combinedAlarmIndex = 18; break;
                        case 22: combinedAlarmIndex = 19; break;
                        case 23: combinedAlarmIndex = 20; break;
                        case 24: combinedAlarmIndex = 21; break;
                        case 25: combinedAlarmIndex = 22; break;
                    }
                    if (combinedAlarmIndex < 0)
                        continue;
                    // The interpreter may not know an index; such a bit is skipped and leaves any
                    // alarm state untouched.
                    AlarmKey al = m_CarrierAlarmInterpreter.GetAlarmKey(combinedAlarmIndex);
                    if (al == null)
                        continue;
                    // Every mapped bit is written each time, set or clear, at medium priority, so
                    // alarms that are no longer signalled get cleared by the same pass.
                    DoUpdateAlarm(al, alarmBitHandler.IsAlarmSet(i), AlarmPriorityEnum.Medium);
                }

                // The shared CarrierBase C0 processing runs only after temperature and alarms were
                // updated from a consistent reply.
                return base.HandleTel_C0(reply);
            }
            // A wrong, missing or short reply returns Undefined without touching SequenceResult,
            // unlike the 0C handlers.
            return SequenceStatus.Undefined;
        }
        //---------------------------------------------------------------------------------------------------
        #endregion Receiving telegrams
    }


    
    /// <summary>
    /// A carrier controller handler performing the common parts that are minor different.
    /// By that I mean:
    ///  - ML2 controllers handle some telegrams differently
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2SimulatingML1 : ControllerSequenceHandler_CarrierML1Base
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2SimulatingML1(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....

        #region Receiving telegrams     
        //---------------------------------------------------------------------------------------------------

        protected override SequenceStatus HandleTel_C0(ContainerTelegramReply reply)
        {
            // Reply checks, offsets, the retransmit rule and the byte-33 guard are the same as in
            // the ML1 handler. Only the temperature scaling and the alarm bit map differ.
            byte[] data = reply.GetSlaveDataStartingFrom(3, TelUtils.TelTypeCodeString(TelType.CarrierTel_C0));
            if (reply.ReplyType == ReplyType.CorrectTelegram
                && data != null
                && data.Length >= 38)
            {
                if (CheckMonitoredBytesChanged(data, 25, 2) | CheckMonitoredBytesChanged(data, 34, 4))
                {
                    Retransmit();
                    return SequenceStatus.Undefined;
                }

                if ((data[33] & 0x07) == 0x07)
                {
                    return SequenceStatus.Undefined;
                }
                // Here the two bytes at offset 25 are divided by 100. A raw value of 250 gives 2.5
                // instead of the 25.0 ML1 would report.
                Owner.UpdateDatapointValue(ContainerDataPoint.MeasuredTemperatureML, (double)HexUtils.GetShortFrom2Bytes(data, 25) / 100, true, ErrorState.OK);


                AlarmBitHandler alarmBitHandler = new AlarmBitHandler(34, 4, AlarmBitHandler.AlarmBitDistribution.LSB_First, data);

                // Bits 0 to 22 of the alarm span are examined. Bits 14, 18 and 21 have no case,
                // keep index -1 and are skipped by the guard below.
                for (int i = 0; i < 23; i++)
                {
                    int combinedAlarmIndex = -1;
                    switch (i)
                    {
                        case 0: combinedAlarmIndex = 0; break;
                        case 1: combinedAlarmIndex = 2; break;
                        case 2: combinedAlarmIndex = 3; break;
                        case 3: combinedAlarmIndex = 4; break;
                        case 4: combinedAlarmIndex = 5; break;
                        case 5: combinedAlarmIndex = 15; break;
                        // Bit 5 maps to alarm 15 while bit 15 maps to 14, and no bit maps to index
                        // 1. The order is not a straight sequence, so check the table before
                        // renumbering.
                        case 6: combinedAlarmIndex = 6; break;
                        case 7: combinedAlarmIndex = 7; break;
                        case 8: combinedAlarmIndex = 8; break;
                        case 9: combinedAlarmIndex = 9; break;
                        case 10: combinedAlarmIndex = 10; break;
                        case 11: combinedAlarmIndex = 11; break;
                        case 12: combinedAlarmIndex = 12; break;
                        case 13: combinedAlarmIndex = 13; break;
                        case 15: combinedAlarmIndex = 14; break;
                        case 16: combinedAlarmIndex = 16; break;
                        case 17: combinedAlarmIndex = 17; break;
                        case 19: combinedAlarmIndex = 18; break;
                        case 20: combinedAlarmIndex = 19; break;
                        case 22: combinedAlarmIndex = 20; break;
                    }
                    // Unmapped bits leave their alarms untouched instead of clearing them.
                    if (combinedAlarmIndex < 0)
                        continue;
                    AlarmKey al = m_CarrierAlarmInterpreter.GetAlarmKey(combinedAlarmIndex);
                    if (al == null)
                        continue;
                    DoUpdateAlarm(al, alarmBitHandler.IsAlarmSet(i), AlarmPriorityEnum.Medium);
                }
                

                // As with ML1, the shared C0 handling runs only for a reply that passed every
                // check above.
                return base.HandleTel_C0(reply);
            }
            return SequenceStatus.Undefined;
        }
        //---------------------------------------------------------------------------------------------------
        #endregion Receiving telegrams
    }
    /// <summary>
    /// A carrier controller handler performing the common parts that are minor different.
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2 : ControllerSequenceHandler_CarrierBase
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....

        #region STANDARD---
        //---------------------------------------------------------------------------------------------------
        protected override int PrepareSequenceHDR()
        {
            // Unlike the ML1-style handlers, ML2 adds the common telegrams after the modem
            // information and before the controller-specific ones.
            GetModemInfoIfNecessary();
            AddCommonTelegrams();
            //    ML2: classic 08 or new 02
            int controllerSoftwareVersion = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
            // Because && binds tighter than ||, the last two comparisons form one range test.
            // Telegram 08 is used for an ML2_DC type, for versions below 5154, or for 5300 to
            // 5353. For example, 5100 and 5320 get 08, while 5200 and 5354 get 02.
            if (CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion) == CarrierControllerTypes.ML2_DC ||
                controllerSoftwareVersion<5154                                                 ||
                controllerSoftwareVersion >= 5300 && controllerSoftwareVersion < 5354             )
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_08, QueuePlacement.DontCare);
            else
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_02, QueuePlacement.DontCare);
            // Plain ML2 gets no 8A, no setpoint telegram and no alarm-indication telegrams, only
            // 80 and then 0C.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_80, QueuePlacement.DontCare);
            //    alarms and status telegrams
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            // The count includes the common telegrams added above as well as the ones added here.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---
        
        #region Receiving telegrams    
        //---------------------------------------------------------------------------------------------------

        protected override SequenceStatus HandleTel_0C(ContainerTelegramReply reply)
        {
            // Same 17-byte minimum as the ML1 status handler. The four bytes at offset 3 hold the
            // value decoded as RTSP temperature.
            byte[] data = reply.GetSlaveDataStartingFrom(5, TelUtils.TelTypeCodeString(TelType.CarrierTel_0C));
            if (reply.ReplyType == ReplyType.CorrectTelegram
                && data != null
                && data.Length >= 17)
            {
                //if the set point is changed as the telegram is being processed, or the telegram processed is wrong we retransmit to be sure we have up-to-date information!
                if (CheckMonitoredBytesChanged(data, 3, 4))
                {
                    Retransmit();
                    return SequenceStatus.Undefined;
                }
                else
                {
                    double rtspVal;
                    // The four bytes at offset 3 are parsed as an ASCII-hex short with factor 0.01
                    // and accepted only within -100 to 100. For example, a raw value of 1250 gives
                    // 12.5, and a failed parse or out-of-range value writes 0 with NotAvailable.
                    if (HexUtils.TryGetShortFromAsciiHex(data, 3, out rtspVal, 0.01, -100.0, 100.0))
                        Owner.UpdateDatapointValue(ContainerDataPoint.MeasuredTemperatureRTSP, rtspVal, true, ErrorState.OK);
                    else
                        Owner.UpdateDatapointValue(ContainerDataPoint.MeasuredTemperatureRTSP, 0, true, ErrorState.NotAvailable);

                }
                // After the RTSP update, the reply is passed to the CarrierBase 0C handler.
                return base.HandleTel_0C(reply);
            }
            // Unlike the ML1 status handler, this path returns the status itself:
            // DidNotReceiveReply when nothing was recorded yet, otherwise the earlier
            // SequenceResult.
            return SequenceResult == SequenceStatus.Undefined ? SequenceStatus.DidNotReceiveReply : SequenceResult;
        }
        //---------------------------------------------------------------------------------------------------
        #endregion Receiving telegrams
    }
    //---------------------------------------------------------------------------------------------------
    
    
    /// <summary>
    /// ML2 controllers that are of type DC
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2_DC : ControllerSequenceHandler_CarrierBase
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2_DC(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....
        
        #region STANDARD---
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceHDR()
        {
            // The DC list starts like ML2, with modem information, the common telegrams and the
            // 08/02 choice, then adds 8A and the 83 setpoint telegram.
            GetModemInfoIfNecessary();
            AddCommonTelegrams();
            //    ML2: classic 08 or new 02
            int controllerSoftwareVersion = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
            // For this handler the version choice depends on the type reported by
            // CarrierTypeInterpreter. When it is ML2_DC, 08 is chosen whatever the software
            // version is.
            if (CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion) == CarrierControllerTypes.ML2_DC ||
                controllerSoftwareVersion<5154                                                 ||
                controllerSoftwareVersion >= 5300 && controllerSoftwareVersion < 5354             )
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_08, QueuePlacement.DontCare);
            else
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_02, QueuePlacement.DontCare);
            //    ML2: shutdown and manual control
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_8A, QueuePlacement.DontCare);
            // The queue order is 08 or 02, then 8A, 80, 83 and 0C last, each added with DontCare
            // placement.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_80, QueuePlacement.DontCare);
            //    setpoint
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_83, QueuePlacement.DontCare);
            //    alarms and status telegrams
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            // ControllerSequenceHandler_CarrierML2_DC_ED falls back to this method when the modem
            // lacks enhanced download, so changes here also reach that handler.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---
        
    }
    /// <summary>
    /// ML2 controllers that are of type DC and has alarm indication!!!
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2_DC_CA : ControllerSequenceHandler_CarrierBase
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2_DC_CA(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....
        
        #region STANDARD---
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceHDR()
        {
            // Same start as the DC handler. The CA variant then also queues 92 and the alarm and
            // indication telegrams 90 and 91.
            GetModemInfoIfNecessary();
            AddCommonTelegrams();
            //    ML2: classic 08 or new 02
            int controllerSoftwareVersion = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
            if (CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion) == CarrierControllerTypes.ML2_DC ||
                controllerSoftwareVersion<5154                                                 ||
                controllerSoftwareVersion >= 5300 && controllerSoftwareVersion < 5354             )
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_08, QueuePlacement.DontCare);
            else
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_02, QueuePlacement.DontCare);
            //    ML2: shutdown and manual control
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_8A, QueuePlacement.DontCare);
            // 92 is added between 8A and 80, and only the CA handlers queue it.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_92, QueuePlacement.DontCare);
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_80, QueuePlacement.DontCare);
            //    setpoint
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_83, QueuePlacement.DontCare);
            //    alarms and indication
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_90, QueuePlacement.DontCare);
            // 90 and 91 are only queued here. The enhanced-download CA handler leaves them out
            // when it builds its own list.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_91, QueuePlacement.DontCare);
            //    alarms and status telegrams
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            // ControllerSequenceHandler_CarrierML2_DC_CA_ED uses this list as its fallback, so it
            // also gets 90 and 91 when enhanced download is unavailable.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---
    }
    /// <summary>
    /// ML2 controllers that are of type DC
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2_DC_ED : ControllerSequenceHandler_CarrierML2_DC
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2_DC_ED(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....
        
        #region STANDARD---
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceHDR()
        {
            // hasEnough becomes true only when the modem datapoint holds a value that reports
            // SupportsCarrierEnhancedDownload.
            bool hasEnough = false;
            // The modem datapoint is read before this handler's own GetModemInfoIfNecessary call,
            // so when it is still null the DC list from the parent is used for this sequence.
            object modemObject = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem);
            if (modemObject!=null)
                if (((SlaveModem)modemObject).SupportsCarrierEnhancedDownload)
                    hasEnough = true;
            // The fallback returns whatever the DC handler built: 8A, 80, 83 and 0C on top of the
            // common part.
            if (!hasEnough)
                return base.PrepareSequenceHDR();
            // Past this point the list matches the DC handler except that A1 replaces 83 as the
            // setpoint telegram.
            GetModemInfoIfNecessary();
            AddCommonTelegrams();
            //    ML2: classic 08 or new 02
            int controllerSoftwareVersion = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
            if (CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion) == CarrierControllerTypes.ML2_DC ||
                controllerSoftwareVersion<5154                                                 ||
                controllerSoftwareVersion >= 5300 && controllerSoftwareVersion < 5354             )
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_08, QueuePlacement.DontCare);
            else
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_02, QueuePlacement.DontCare);
            //    ML2: shutdown and manual control
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_8A, QueuePlacement.DontCare);
            // 80 stays between 8A and the setpoint telegram, the same order as in the DC handler.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_80, QueuePlacement.DontCare);
            //    setpoint
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_A1, QueuePlacement.DontCare);
            //    alarms and status telegrams
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            // The count is taken after 0C, the last telegram added on the enhanced-download path.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---
        
    }
    /// <summary>
    /// ML2 controllers that are of type DC
    /// </summary>
    //---------------------------------------------------------------------------------------------------
    
    public class ControllerSequenceHandler_CarrierML2_DC_CA_ED : ControllerSequenceHandler_CarrierML2_DC_CA
    {
        #region Class constructors and class destructors....
        //---------------------------------------------------------------------------------------------------

        public ControllerSequenceHandler_CarrierML2_DC_CA_ED(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc) { }
        
        //---------------------------------------------------------------------------------------------------
        #endregion Class constructors and class destructors....
        
        #region STANDARD---
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceHDR()
        {
            // Same modem test as the DC enhanced handler. It must succeed before the enhanced list
            // is built.
            bool hasEnough = false;
            object modemObject = Owner.GetDataPointValue(ContainerDataPoint.Generic_Modem_SlaveModem);
            if (modemObject!=null)
                if (((SlaveModem)modemObject).SupportsCarrierEnhancedDownload)
                    hasEnough = true;
            // Without enhanced download the DC_CA list is used, which includes 83, 90 and 91.
            if (!hasEnough)
                return base.PrepareSequenceHDR();
            GetModemInfoIfNecessary();
            AddCommonTelegrams();
            //    ML2: classic 08 or new 02
            int controllerSoftwareVersion = CarrierTypeInterpreter.GetControllerSoftwareVersion(OwnersSoftwareVersion);
            if (CarrierTypeInterpreter.CarrierControllerType(OwnersType, OwnersSoftwareVersion) == CarrierControllerTypes.ML2_DC ||
                controllerSoftwareVersion<5154                                                 ||
                controllerSoftwareVersion >= 5300 && controllerSoftwareVersion < 5354             )
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_08, QueuePlacement.DontCare);
            else
                SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_02, QueuePlacement.DontCare);
            //    ML2: shutdown and manual control
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_8A, QueuePlacement.DontCare);
            // 92 is kept on the enhanced path, but 90 and 91 are not added, and A1 takes the place
            // of 83.
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_92, QueuePlacement.DontCare);
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_80, QueuePlacement.DontCare);
            //    setpoint
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_A1, QueuePlacement.DontCare);
            //    alarms and status telegrams
            SequenceData.AddStandardTelegramIfNotPresent(GenerateTel_0C, QueuePlacement.DontCare);
            // On this path the returned count covers the common telegrams plus 08 or 02, 8A, 92,
            // 80, A1 and 0C.
            return SequenceData.StandardTelegramsCount;
        }
        //---------------------------------------------------------------------------------------------------

        protected override int PrepareSequenceLDR()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion STANDARD---
        
    }
    //------------------------------------------------------------------------------------------
    

}
