/*
 * Views a fixed 185-byte reefer attribute record as typed properties. Each getter copies its byte
 * range into a fresh fragment object (Temperature, HMC, Vent, Interval, SizeType) or decodes it as
 * ASCII text, and each setter serializes through RawDataHelpers and block-copies a fixed width
 * back into RawData. Because getters return copies, changing a returned fragment leaves the record
 * unchanged until it is assigned back through the setter. Offsets run in order without gaps, from
 * the 9-byte setpoints at 0 up to the 80-byte remark ending at byte 185.
 */
using System;
using Valreren.Domain.Protocol.IMessages.Fragments;
using System.Diagnostics.Contracts;
using System.Text;
using System.Linq;


namespace Valreren.Domain.Protocol.Comspec.Messages.Fragments
{
    public class Attributes : AbstractData, IAttributes
    {
        /// <summary>
        /// Sum of the field widths: ten 9-byte values (90), six 1-byte flags (6), a 3-byte client
        /// code, a 6-byte size type and an 80-byte remark.
        /// </summary>
        public const int ArrayLength = 185;

        static ASCIIEncoding enc = new ASCIIEncoding();

        public Attributes(byte[] rawData)
        {
            // A null array is replaced by a zeroed 185-byte buffer; a given array is kept by
            // reference and its length is not checked, so setters write into the caller's array
            // and throw when they reach past its end.
            if (rawData == null)
                rawData = new byte[ArrayLength];
            RawData = rawData;
        }

        public ITemperature ExpectedSetpoint
        {
            get
            {
                // ToArray copies bytes 0 to 8, so the returned Temperature is detached from this
                // record.
                return new Temperature { RawData = RawData.Take(9).ToArray() };
            }
            set
            {
                // The cast needs the value to implement IValue, as the AbstractValue-based
                // fragments do; exactly 9 bytes are copied, so the helper's output must be at
                // least that long or BlockCopy throws.
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 0, 9);
            }
        }

        public ITemperature ActualSetpoint
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(9).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 9, 9);
            }
        }

        public ITemperature MeasuredSupplyTemperature
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(18).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 18, 9);
            }
        }

        public ITemperature MeasuredReturnTemperature
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(27).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, RawData, 27, 9);
            }
        }

        public ITemperature MinimumTemperatureAllowed
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(36).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 36, 9);
            }
        }

        public ITemperature MaximumTemperatureAllowed
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(45).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 45, 9);
            }
        }

        public IHMC Humidity
        {
            get
            {
                // Read as HMC, whose IsValid expects the unit %.
                return new HMC { RawData = RawData.Skip(54).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 54, 9);
            }
        }

        public IVent Vent
        {
            get
            {
                return new Vent { RawData = RawData.Skip(63).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 63, 9);
            }
        }

        public string Drains
        {
            get
            {
                // One raw ASCII character, not trimmed; the one-character text setters copy only
                // the first byte of the helper's output.
                return enc.GetString(RawData.Skip(72).Take(1).ToArray());
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 1), 0, base.RawData, 72, 1);
            }
        }

        public string BulpMode
        {
            get
            {
                return enc.GetString(RawData.Skip(73).Take(1).ToArray());
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 1), 0, base.RawData, 73, 1);
            }
        }

        public string FanSetting
        {
            get
            {
                return enc.GetString(RawData.Skip(74).Take(1).ToArray());
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 1), 0, base.RawData, 74, 1);
            }
        }

        public ITemperature DefrostTemperature
        {
            get
            {
                return new Temperature { RawData = RawData.Skip(75).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 75, 9);
            }
        }

        public IInterval DefrostInterval
        {
            get
            {
                return new Interval { RawData = RawData.Skip(84).Take(9).ToArray() };
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData((IValue)value), 0, base.RawData, 84, 9);
            }
        }
        
        public string Client
        {
	        get
                {
                    // Three characters returned with any padding kept.
                    return enc.GetString(RawData.Skip(93).Take(3).ToArray());
                }
	        set
                {
                    Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 3), 0, base.RawData, 93, 3);
                }
        }

        public ISizeType SizeType
        {
            get
            {
                // Decodes length, height and type from bytes 96 to 101 into a new SizeType, whose
                // own RawData stays unset.
                return new SizeType(RawData.Skip(96).Take(6).ToArray());
            }
            set
            {
                Buffer.BlockCopy(RawDataHelpers.GetRawData(value), 0, base.RawData, 96, 6);
            }
        }

        public string FacType
        {
	        get 
	        { 
		        return enc.GetString(RawData.Skip(102).Take(1).ToArray());
	        }
	        set 
	        { 
		        Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 1), 0, base.RawData, 102, 1);
	        }
        }

        public string ComMode
        {
	        get 
	        { 
		        return enc.GetString(RawData.Skip(103).Take(1).ToArray());
	        }
	        set 
	        { 
		        Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 1), 0, base.RawData, 103, 1);
	        }
        }

        public bool Alarm
        {
	        get 
	        { 
		        // True only for an uppercase Y; a space, N, lowercase y or a zero byte all read as
		        // false.
		        return enc.GetString(RawData.Skip(104).Take(1).ToArray()).Equals("Y");
	        }
	        set 
	        { 
		        Buffer.BlockCopy(RawDataHelpers.GetRawData(value), 0, base.RawData, 104, 1);
	        }
        }

        public string Remark
        {
	        get 
	        { 
		        // The remark is returned untrimmed, so trailing padding is part of the string.
		        return enc.GetString(RawData.Skip(105).Take(80).ToArray());
	        }
	        set 
	        { 
		        Buffer.BlockCopy(RawDataHelpers.GetRawData(value, 80), 0, base.RawData, 105, 80);
	        }
        }
    }
}
