namespace Valreren.Domain.Protocol.IMessages.Fragments
{
    /// <summary>
    /// The container's settings and readings, in the order they stand on the wire.
    /// </summary>
    public interface IAttributes
    {
        ITemperature ExpectedSetpoint { get; }

        ITemperature ActualSetpoint { get; }

        ITemperature MeasuredSupplyTemperature { get; }

        ITemperature MeasuredReturnTemperature { get; }

        ITemperature MinimumTemperatureAllowed { get; }

        ITemperature MaximumTemperatureAllowed { get; }

        IHMC Humidity { get; }

        IVent Vent { get; }

        string Drains { get; }

        string BulpMode { get; }

        string FanSetting { get; }

        ITemperature DefrostTemperature { get; }

        IInterval DefrostInterval { get; }

        string Client { get; }

        ISizeType SizeType { get; }

        string FacType { get; }

        string ComMode { get; }

        bool Alarm { get; }

        string Remark { get; }
    }
}
