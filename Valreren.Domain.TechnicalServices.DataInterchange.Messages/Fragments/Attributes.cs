/*
 * Builds the attributes fragment of a reefer monitoring message from one container's data points,
 * all inside the constructor. Temperature, humidity and defrost readings are copied only when
 * GetDouble or GetTimeSpan finds the data point present, in the Ok state and of the expected boxed
 * type. Controller type and the communication lock are turned into one-letter codes. Each
 * Temperature created here is tagged C, humidity is tagged % and the defrost interval H. Members
 * the constructor leaves alone keep their defaults until a caller assigns them.
 */
using System;
using Valreren.Domain.Protocol.IMessages.Fragments;
using Valreren.Framework.Business.Interfaces;

namespace Valreren.Domain.TechnicalServices.DataInterchange.Messages.Fragments
{
    public class Attributes : IAttributes
    {
        /// <summary>
        /// Both setpoints and both measured temperatures stay null when their data point is
        /// unusable, so consumers must allow for a missing value.
        /// </summary>
        private ITemperature _expectedSetpoint;
        private ITemperature _actualSetpoint;
        private ITemperature _measuredSupplyTemperature;
        private ITemperature _measuredReturnTemperature;
        /// <summary>
        /// The constructor never sets the minimum and maximum temperatures, _vent, _drains,
        /// _bulpMode, _fanSetting, _defrostTemperature, _client, _sizeType or _remark. They stay
        /// null, and _alarm stays false, unless a caller sets the property.
        /// </summary>
        private ITemperature _minimumTemperatureAllowed;
        private ITemperature _maximumTemperatureAllowed;
        private IHMC _humidity;
        private IVent _vent;
        private string _drains;
        private string _bulpMode;
        private string _fanSetting;
        private ITemperature _defrostTemperature;
        private IInterval _defrostInterval;
        private string _client;
        private ISizeType _sizeType;
        private string _facType;
        private string _comMode;
        private bool _alarm;
        private string _remark;

        /// <summary>
        /// Returns true with the unboxed reading only when dp exists, its State is ErrorState.Ok
        /// and ObjectValue is a boxed double. Otherwise it returns false and leaves value at
        /// double.MinValue, so callers test the result, not the value. A boxed int reading counts
        /// as unusable because the is double test matches no other numeric type.
        /// </summary>
        private bool GetDouble(IDataPoint dp, out double value)
        {
            bool sth = false;
            value = double.MinValue;
            if (dp != null && dp.State == ErrorState.Ok && dp.ObjectValue is double)
            {
                sth = true;
                value = (double)dp.ObjectValue;
            }
            return sth;
        }
        /// <summary>
        /// Same contract as GetDouble for TimeSpan readings, with TimeSpan.MinValue as the value
        /// left on failure.
        /// </summary>
        private bool GetTimeSpan(IDataPoint dp, out TimeSpan value)
        {
            bool sth = false;
            value = TimeSpan.MinValue;
            if (dp != null && dp.State == ErrorState.Ok && dp.ObjectValue is TimeSpan)
            {
                sth = true;
                value = (TimeSpan)dp.ObjectValue;
            }
            return sth;
        }

        /// <summary>
        /// reefer must not be null, since every lookup goes through it. Each reading is handled on
        /// its own, so one unusable data point leaves only its own member unset.
        /// </summary>
        public Attributes(IReeferContainer reefer)
        {
            double ds;
            // The setpoint data point feeds ActualSetpoint, while the load data temperature feeds
            // ExpectedSetpoint.
            if (GetDouble(reefer.GetDataPoint(ContainerDataPoint.Generic_Setpoint_Temperature), out ds))
                ActualSetpoint = new Temperature { Value = ds, Unit = "C" };
            if (GetDouble(reefer.GetDataPoint(ContainerDataPoint.Generic_LoadData_Temperature), out ds))
                ExpectedSetpoint = new Temperature { Value = ds, Unit = "C" };
            if (GetDouble(reefer.GetDataPoint(ContainerDataPoint.Generic_Measurement_ReturnTemp), out ds))
                MeasuredReturnTemperature = new Temperature { Value = ds, Unit = "C" };
            if (GetDouble(reefer.GetDataPoint(ContainerDataPoint.Generic_Measurement_SupplyTemp), out ds))
                MeasuredSupplyTemperature = new Temperature { Value = ds, Unit = "C" };
            // Humidity is created even without a reading, so it is never null after construction.
            // Without a usable reading its Value and Unit keep the new HMC's defaults.
            Humidity = new HMC();
            double hmy;
            if (GetDouble(reefer.GetDataPoint(ContainerDataPoint.Generic_Measurement_Humidity), out hmy))
            {
                Humidity.Value = hmy;
                Humidity.Unit = "%";
            }
            // Whole hours are sent, so an interval of 1 day 6 hours gives 30, and 90
            // minutes gives 1.
            DefrostInterval = new Interval();
            TimeSpan ts;
            if (GetTimeSpan(reefer.GetDataPoint(ContainerDataPoint.Generic_General_DefrostInterval), out ts))
            {
                DefrostInterval.Value = (int)ts.TotalHours;
                DefrostInterval.Unit = "H";
            }
            // A missing controller type, or one holding no controller type value, counts as None,
            // which yields manual mode.
            IDataPoint dp = reefer.GetDataPoint(ContainerDataPoint.Generic_General_ControllerType);
            ReeferControllerType ControllerType = ReeferControllerType.None;
            // Unlike the readings above, State is not checked here, so a controller type in an
            // error state still counts.
            if (dp != null && dp.ObjectValue is ReeferControllerType)
                ControllerType = (ReeferControllerType)dp.ObjectValue;
            // Fridgescan data loggers are grouped with None and both give M. Every other
            // controller type gives A.
            if (ControllerType == ReeferControllerType.None || ControllerType == ReeferControllerType.FridgescanDataLogger)
                FacType = "M"; //Manual
            else
                FacType = "A"; //Automatic
            // A present LockCommunication data point must hold a boxed bool or the cast throws
            // InvalidCastException. A missing one counts as unlocked.
            bool ComModeYN = false;
            dp = reefer.GetDataPoint(ContainerDataPoint.LockCommunication);
            if (dp != null)
                ComModeYN = (bool)dp.ObjectValue;
            // Trace: locked gives Y whatever the controller. Unlocked with None or a Fridgescan
            // data logger gives the string 0. Unlocked with any other controller gives N.
            if (ComModeYN)
                ComMode = "Y";
            else
            {
                if (ControllerType == ReeferControllerType.None || ControllerType == ReeferControllerType.FridgescanDataLogger)
                    ComMode = "0"; //Manual Data logger
                else
                    ComMode = "N";
            }
        }

        public ITemperature ExpectedSetpoint
        {
            get { return _expectedSetpoint; }
            set { _expectedSetpoint = value; }
        }

        public ITemperature ActualSetpoint
        {
            get { return _actualSetpoint; }
            set { _actualSetpoint = value; }
        }

        public ITemperature MeasuredSupplyTemperature
        {
            get { return _measuredSupplyTemperature; }
            set { _measuredSupplyTemperature = value; }
        }

        public ITemperature MeasuredReturnTemperature
        {
            get { return _measuredReturnTemperature; }
            set { _measuredReturnTemperature = value; }
        }

        public ITemperature MinimumTemperatureAllowed
        {
            get { return _minimumTemperatureAllowed; }
            set { _minimumTemperatureAllowed = value; }
        }

        public ITemperature MaximumTemperatureAllowed
        {
            get { return _maximumTemperatureAllowed; }
            set { _maximumTemperatureAllowed = value; }
        }

        public IHMC Humidity
        {
            get { return _humidity; }
            set { _humidity = value; }
        }

        public IVent Vent
        {
            get { return _vent; }
            set { _vent = value; }
        }

        public string Drains
        {
            get { return _drains; }
            set { _drains = value; }
        }

        public string BulpMode
        {
            get { return _bulpMode; }
            set { _bulpMode = value; }
        }

        public string FanSetting
        {
            get { return _fanSetting; }
            set { _fanSetting = value; }
        }

        public ITemperature DefrostTemperature
        {
            get { return _defrostTemperature; }
            set { _defrostTemperature = value; }
        }

        public IInterval DefrostInterval
        {
            get { return _defrostInterval; }
            set { _defrostInterval = value; }
        }

        public string Client
        {
            get { return _client; }
            set { _client = value; }
        }

        public ISizeType SizeType
        {
            get { return _sizeType; }
            set { _sizeType = value; }
        }

        public string FacType
        {
            get { return _facType; }
            set { _facType = value; }
        }

        public string ComMode
        {
            get { return _comMode; }
            set { _comMode = value; }
        }

        public bool Alarm
        {
            get { return _alarm; }
            set { _alarm = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
    }
}
