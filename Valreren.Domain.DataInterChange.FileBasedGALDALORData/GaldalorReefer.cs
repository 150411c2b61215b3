/*
 * Holds one reefer's container id, controller hex and software strings, last modem report time and
 * optional modem serial as a plain mutable record. Values arrive either all at once through the
 * public constructor or piece by piece through internal setters after the internal parameterless
 * constructor runs; getters are public.
 */
namespace Valreren.Domain.DataInterChange.FileBasedGALDALORData
{
    using System;

    public class GaldalorReefer
    {
        // Fields
        private string _containerId;
        private string _controllerHexString;
        /// <summary>
        /// Both constructors start this as an empty string rather than null.
        /// </summary>
        private string _controllerSwString;
        private DateTime _lastModemReportDt;
        /// <summary>
        /// Nullable, so null stands for a reefer without a known modem serial.
        /// </summary>
        private int? _modemSerial;

        // Methods
        internal GaldalorReefer()
        {
            // This internal path leaves ContainerId and ControllerHexString null and
            // LastModemReportDt at DateTime.MinValue until setters fill them.
            this.ControllerSwString = string.Empty;
            this.ModemSerial = null;
        }

        /// <summary>
        /// Stores every argument as given, without checks; ControllerSwString stays empty.
        /// </summary>
        public GaldalorReefer(string containerId, string controllerHexString, DateTime lastModemReport, int? modemSerial)
        {
            this.ControllerSwString = string.Empty;
            // Overwritten by modemSerial below, so the caller's value, null included, is what
            // remains.
            this.ModemSerial = null;
            this.ContainerId = containerId;
            this.ControllerHexString = controllerHexString;
            this.LastModemReportDt = lastModemReport;
            this.ModemSerial = modemSerial;
        }

        // Properties
        public string ContainerId
        {
            get
            {
                return this._containerId;
            }
            // Internal setters let code within the assembly fill or change values after
            // construction.
            internal set
            {
                this._containerId = value;
            }
        }

        public string ControllerHexString
        {
            get
            {
                return this._controllerHexString;
            }
            internal set
            {
                this._controllerHexString = value;
            }
        }

        public string ControllerSwString
        {
            get
            {
                return this._controllerSwString;
            }
            internal set
            {
                this._controllerSwString = value;
            }
        }

        public DateTime LastModemReportDt
        {
            get
            {
                return this._lastModemReportDt;
            }
            internal set
            {
                this._lastModemReportDt = value;
            }
        }

        public int? ModemSerial
        {
            get
            {
                return this._modemSerial;
            }
            internal set
            {
                this._modemSerial = value;
            }
        }
    }
}
