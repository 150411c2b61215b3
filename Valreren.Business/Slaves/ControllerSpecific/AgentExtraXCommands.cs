/*
 * Sends single-command telegrams to a container controller and interprets its replies, in two
 * handlers built on ControllerCommandSequenceHandler. Each handler's PrepareSequenceHDR queues
 * telegram generators in SequenceData. Each generator builds a request and names, through its out
 * parameter, the method that handles the reply. The container-ID handler sends one telegram,
 * reports a rejection with ReportNack and ends through CheckEndOfSequence. The setpoint handler
 * sends the encoded setpoint and stores the requested value, then sends a device poll whose
 * decoded setpoint decides whether the command finished successfully or is retransmitted.
 */
using System;
using System.Globalization;

using Valreren.Business.Telegrams;
using Valreren.Framework.Utilities;
using Valreren.Business.Alarms;
using Valreren.Framework.Business.Interfaces;
using Valreren.Framework.TelraVik;

namespace Valreren.Business.Slaves.ControllerSpecific
{
    public class ControllerSequenceHandler_ISO_ChangeContainerID : ControllerCommandSequenceHandler
    {
        /// <summary>
        /// Taken from Command.NewValue as is; its characters form the telegram payload and are
        /// compared byte by byte with the echo in a 6-byte reply.
        /// </summary>
        private readonly string m_NewContainerID;
        
        public ControllerSequenceHandler_ISO_ChangeContainerID(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
        {
            m_NewContainerID = Command.NewValue;
        }

        protected override int PrepareSequenceHDR()
        {
            // Queues the only telegram of this command, so the count returned is 1.
            this.SequenceData.AddStandardTelegram(GenerateTel_ChangeContainerID, QueuePlacement.DontCare);
            return this.SequenceData.StandardTelegramsCount;
        }

        protected override int PrepareSequenceLDR()
        {
            throw new NotImplementedException("LDR not supported yet");            
        }

        protected virtual ContainerTelegramRequest GenerateTel_ChangeContainerID(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = this.HandleTel_ChangeContainerID;
            ReportProgress("Transmitting \"Change ContainerID\" message");

            return new ContainerTelegramRequest(TelegramCommandType.StandardCommand, TimeSpan.FromSeconds(2), Int16.MaxValue, RCDCommand.NEW_CONTAINER_ID, m_NewContainerID);
        }

        protected virtual SequenceStatus HandleTel_ChangeContainerID(ContainerTelegramReply reply)
        {
            byte[] data = reply.SlaveData;
            string data_str = String.Empty;

            // Puts a space before each byte in decimal, so bytes 1 and 2 give " 1 2".
            foreach (byte b in data) data_str += " " + b;
            TextLog.WriteToCustomLog("CommandSequenceLog", "HandleTel_ChangeContainerID received following reply:" + data_str + ", Length = " + data.Length);

            /* Possible answers
             *
             * YS98 for compatible devices (Mk.IVb and MPC2000, MP3000)
             * YS101 for the rest, if refused, meaning that the new number is not within 140 and 143 inclusive
             * UYS for compatible devices, if accepted
             * */
            if (data.Length == 3)
            {
                // A 3-byte reply counts as a rejection only when it echoes the command code and
                // then holds ANS_ERROR followed by 1; any other 3-byte content passes on without a
                // report.
                if (data[0] == (byte)RCDCommand.NEW_CONTAINER_ID)
                {
                    byte expectedReply;
                    expectedReply = (byte)RCDCommand.ANS_ERROR;
                    if ((data[1] == expectedReply) && (data[2] == 1))
                    {
                        ReportProgress("The controller rejected the new container ID.");
                        ReportProgress("If it is an MP4000 or similar,\nit might be because the ID is not within\nthe set of IDs that enables power cable communication.");
                        ReportNack();
                    }
                }
            }
            else if (data.Length == 6)
            {
                // A 6-byte reply must echo the command code and the first three characters of the
                // new ID before ANS_ERROR and 1 mark a rejection. Reading indices 0 to 2 of
                // m_NewContainerID needs an ID of at least three characters.
                if (data[0] == (byte)RCDCommand.NEW_CONTAINER_ID)
                {
                    byte expectedReply = (byte)m_NewContainerID[0];
                    if (data[1] == expectedReply)
                    {
                        expectedReply = (byte)m_NewContainerID[1];
                        if (data[2] == expectedReply)
                        {
                            expectedReply = (byte)m_NewContainerID[2];
                            if (data[3] == expectedReply)
                            {
                                expectedReply = (byte)RCDCommand.ANS_ERROR;
                                if ((data[4] == expectedReply) && (data[5] == 1))
                                {
                                    ReportProgress("The controller rejected the new container ID.");
                                    ReportProgress("If it is an MP4000 or similar,\nit might be because the ID is not within\nthe set of IDs that enables power cable communication.");
                                    ReportNack();
                                }
                            }
                        }
                    }
                }
            }
            // An answered telegram, or one whose retries ran out, ends the command; a rejection is only reported.
            return CheckEndOfSequence();
        }

        /// <summary>
        /// Returns true only when the Config_SensorType text begins with one of the two model
        /// prefixes; a null value or a failed lookup throws inside the try and yields false.
        /// </summary>
        protected override bool AcceptInvalidReply()
        {
            try
            {
                string modelID = Command.TargetContainer.GetDataPointValueString(ContainerDataPoint.Config_SensorType);
                return modelID.StartsWith("Mk.IVb") || modelID.StartsWith("MPC2000/MP3000");
            }
            catch
            {
                return false;
            }
        }
    }

    public class ControllerSequenceHandler_ISO_ChangeSetpoint : ControllerCommandSequenceHandler
    {
        /// <summary>
        /// Parsed with the current culture, so malformed text makes the constructor throw a
        /// FormatException.
        /// </summary>
        private readonly double m_NewSetpoint;

        public ControllerSequenceHandler_ISO_ChangeSetpoint(IControllerSequenceHandlerOwner owner, ContainerCommand cc)
            : base(owner, cc)
        {
            m_NewSetpoint = double.Parse(Command.NewValue);
        }

        protected override int PrepareSequenceHDR()
        {
            // The poll is queued after the change so that its reply can confirm the value the
            // controller now holds; the count returned is 2.
            this.SequenceData.AddStandardTelegram(GenerateTel_ChangeSetpoint, QueuePlacement.DontCare);
            this.SequenceData.AddStandardTelegram(GenerateDevicePoll, QueuePlacement.DontCare);
            return this.SequenceData.StandardTelegramsCount;
        }

        protected override int PrepareSequenceLDR()
        {
            throw new NotImplementedException("LDR not supported yet");
        }
        /// <summary>
        /// Encodes tenths as a 16-bit two's-complement value in four upper-case hex digits: 5.5
        /// gives 55 and "0037", and -18.0 gives -180 and "FF4C". Math.Round rounds halves to even,
        /// so 2.25 gives 22.
        /// </summary>
        private static string DoubleToHex(double d)
        {
            string result;
            try
            {
                result = ((short)Math.Round(d * 10)).ToString("X4");
            }
            catch
            {
                result = "Error2";
            }
            
            return result;
        }

        /// <summary>
        /// Reverses DoubleToHex: Int16.Parse reads four hex digits as a signed value, so "FF4C"
        /// gives -180 and then -18.0. Non-hex text throws FormatException.
        /// </summary>
        private static double HexToDouble(string Hex)
        {
            Int16 val = Int16.Parse(Hex, System.Globalization.NumberStyles.HexNumber);
            double result = val;

            result /= 10;
            return result;
        }

        protected virtual ContainerTelegramRequest GenerateTel_ChangeSetpoint(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            sendTelegram = true;
            replyhandler = this.HandleTel_ChangeSetpoint;
            ReportProgress("Transmitting \"Change Setpoint\" message");

            return new ContainerTelegramRequest(TelegramCommandType.StandardCommand, TimeSpan.FromSeconds(2), Int16.MaxValue, RCDCommand.NEW_CONTROL_SETPT, DoubleToHex(m_NewSetpoint));
        }

        protected virtual SequenceStatus HandleTel_ChangeSetpoint(ContainerTelegramReply reply)
        {
            byte[] data = reply.SlaveData;

            if (data.Length == 5)
            {
                if (data[0] == (byte)RCDCommand.NEW_CONTROL_SETPT)
                {
                    // Rebuilds the four hex digits that the controller sent as ASCII in bytes 1 to
                    // 4.
                    string setpt_hex = "";

                    setpt_hex += (char)data[1];
                    setpt_hex += (char)data[2];
                    setpt_hex += (char)data[3];
                    setpt_hex += (char)data[4];

                    double newControlSetpt = HexToDouble(setpt_hex);
                    // Allows half of one encoded step, so a rounded echo of the requested value
                    // still counts as accepted.
                    if (Math.Abs(newControlSetpt - m_NewSetpoint) <= 0.05)
                    {
                        ReportProgress("The controller accepted the operation.");
                    }
                    else
                    {
                        ReportProgress("Answer says new setpoint = " + newControlSetpt.ToString("F1") + "°C");
                    }
                }   
                else
                {
                    ReportProgress("Container answered with wrong code (0x" + data[0].ToString("X2") + ")");
                }
            }
            else
            {
                ReportProgress("Container answer had wrong size (size: " + data.Length + ", shoud be 5)");
            }

            // Whatever the reply held, the requested setpoint is stored and flagged Unreliable,
            // and the two supervisor calls bracket that update.
            SetpointSupervisor.SuspendSupervisionForOwner(Owner);
            Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, m_NewSetpoint, true, ErrorState.Unreliable);
            SetpointSupervisor.ResumeSupervisionForOwner(Owner);
            return SequenceStatus.OK;
        }

        internal ContainerTelegramRequest GenerateDevicePoll(out bool sendTelegram, out SlaveReplyHandler replyhandler)
        {
            ReportProgress("Transmitting DevicePoll message to confirm new setpoint");
            sendTelegram = true;
            replyhandler = this.HandleDevicePoll;
            return new ContainerTelegramRequest(TelegramCommandType.DevicePoll);
        }

        public SequenceStatus HandleDevicePoll(ContainerTelegramReply reply)
        {
            bool success = true;
            bool setpointOK = false;
            int iControlSetpt = 0, iSensor1 = 0;
            double controlSetpt = 0;

            // The length is checked first so that the byte reads below stay inside an array of at
            // least 8 bytes. A longer reply is still rejected after decoding.
            if (reply.ReplyType != ReplyType.DevicePoll || reply.SlaveData.Length < 8)
            {
                success = false;
            }
            
            if (success)
            {
                // Three 12-bit fields share bytes 0 to 4. The setpoint is byte 0 plus the low
                // nibble of byte 1 as its high bits. The second value is the high nibble of byte 1
                // plus byte 2 shifted left by 4, and the sensor value is byte 3 plus the low
                // nibble of byte 4. Bytes 0x60 and 0x09 give 96 + 9*256 = 2400.
                iControlSetpt = reply.SlaveData[0] + (((int)reply.SlaveData[1] & 0x0F) << 8);
                int iReturn = (((int)reply.SlaveData[1] & 0xF0) >> 4) + (reply.SlaveData[2] << 4);
                iSensor1 = reply.SlaveData[3] + (((int)reply.SlaveData[4] & 0x0F) << 8);
                // All three fields at 2500, or a length other than 8, makes the reply invalid.
                if ((iControlSetpt == 2500 && iReturn == 2500 && iSensor1 == 2500) || (reply.SlaveData.Length != 8))
                {
                    success = false;
                }
            }

            if (success)
            {
                if (iControlSetpt != 0)
                {
                    // Maps the raw value linearly: 2400 gives (24 - 25) * 5 = -5.0, and 2500 gives
                    // 0.0. A raw value of 0 is treated as invalid instead.
                    controlSetpt = ((double)iControlSetpt / 100f - 25f) * 5;
                    setpointOK = (Math.Abs(controlSetpt - m_NewSetpoint) <= 0.05);

                    Owner.UpdateDatapointValue(ContainerDataPoint.Generic_Setpoint_Temperature, controlSetpt, true, ErrorState.Unreliable);
                }
                else
                {
                    success = false;
                }
            }

            if (success)
            {
                if (setpointOK)
                {
                    ReportFinished();
                }
                else
                {
                    ReportFinished(false, "Setpoint NOT changed (still shows " + controlSetpt.ToString("F1") + " °C)");
                }
            }
            else
            {
                // An invalid reply calls Retransmit and leaves the outcome to CheckEndOfSequence.
                ReportProgress("Reply was invalid - retransmiting...");
                Retransmit();
            }

            // A poll that gave the controller's set point has reported the command finished above.
            return success ? SequenceStatus.Completed : CheckEndOfSequence();
        }
    }
}
