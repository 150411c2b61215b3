/*
 * Parses one comma-separated LoadStar line into a serializable container record and writes
 * problems to a parse log instead of throwing. The internal constructor splits and trims the line,
 * checks the container id and location, builds the size text, and reads the setpoint and
 * atmosphere values. LoadDataStatus settings decide whether a bad location or temperature stops
 * parsing or is only logged. A fatal error clears MetaData_HasUsefulData, and callers use that
 * flag to tell kept records from rejected ones.
 */
using System;
using System.Runtime.Serialization;

using ALVITIA.Valreren.Utils.Domain.LoadData.Navis;
using ALVITIA.Valreren6.Business.LoadData;
using Valreren.Utilities;


namespace Valreren.Domain.LoadData.LoadStarReader
{
	[DataContract]
	public class LoadStarContainer
	{
		private const string NewLine = " | ";


		public readonly string MetaData_RawTextLine;
		[DataMember]
		public string MetaData_ParseLog = String.Empty;
		[DataMember]
		public bool MetaData_HasErrors = false;
		/// <summary>
		/// Starts true, and only AddError with fatal set clears it; nothing sets it back.
		/// </summary>
		[DataMember]
		public bool MetaData_HasUsefulData = true;



		[DataMember]
		public readonly string ContainerId;

		[DataMember]
		public readonly string Position;

		[DataMember]
		public readonly string Size_InFeetAndAndWeightInKg;

		[DataMember]
		public readonly string DischargePort;

		[DataMember]
		public readonly string Note_Remark;

		/// <summary>
		/// Uses Equals rather than ==, because NaN == NaN is false while NaN.Equals(NaN) is true,
		/// so this is true whenever no in-range setpoint was parsed.
		/// </summary>
		public Boolean IsDryReefer
		{
			get
			{
				return Double.NaN.Equals(this.Temperature);
			}
		}

		[DataMember]
		public readonly double Temperature;

		[DataMember]
		public readonly double Ventilation;

		[DataMember]
		public readonly double Humidity;

		[DataMember]
		public readonly double Oxygen;

		[DataMember]
		public readonly double Carbondioxide;

		[DataMember]
		public readonly double Probes_in_cargo;

		[DataMember]
		public readonly string Checkciffer;

		internal LoadStarContainer(string rawContainerGroupText, LoadDataStatus loadDataStatus)
		{
			// The numeric fields start as NaN so that an early return after a fatal error leaves
			// them NaN rather than zero.
			Temperature = Double.NaN;
			Ventilation = Double.NaN;
			Humidity = Double.NaN;
			Oxygen = Double.NaN;
			Carbondioxide = Double.NaN;
			Probes_in_cargo = Double.NaN;
			Checkciffer = null;


			try
			{
				MetaData_RawTextLine = rawContainerGroupText;

				string inputString = rawContainerGroupText;
				string[] strArray = inputString.Split(',');

				// A line must yield exactly 15 fields; any other count, a blank line included, is
				// fatal.
				if (!(strArray.Length == 15))
				{
					AddError("Not a valid LoadStar-file line. Only Type-2 is supported, such a line must contain 14 commas.", true);
					return;
				}

				for (int i = 0; i < strArray.Length; ++i)
				{
					strArray[i] = strArray[i].Trim();
				}

				string t_containerIdAndHandle	= strArray[0];
				string t_locationAndSlot		= strArray[1];
				string t_weightInKg				= strArray[2];
				string t_lengthInFeet			= strArray[4];
				string t_loadingPort			= strArray[5];
				string t_remarkOrBooking		= strArray[7];
				string t_spTemperatureInCelsius = strArray[8];
				string t_m3PerHour				= strArray[9];
				string t_spHumidityInPercent	= strArray[10];
				string t_percentO2				= strArray[11];
				string t_percentCO2				= strArray[12];
				
				if (!ALVITIA.Valreren.Utils.Domain.LoadData.Navis.NavisReader.VerifyContainerID(t_containerIdAndHandle))
				{
					AddError("Invalid container id: " + t_containerIdAndHandle, true);
					return;
				}
				else
				{
					ContainerId = t_containerIdAndHandle;
				}

				// If the status does not accept any location and the slot is empty, strictness
				// decides whether the error is fatal; when it is not fatal, Position is still
				// stored as empty.
				if (loadDataStatus.LocationRequirement == LoadDataImportLocationRequirements.AcceptAny || !t_locationAndSlot.Trim().Equals(String.Empty))
				{
					// This is valid
				}
				else
				{
					if (loadDataStatus.Strictness == LoadDataImportStrictnesses.RejectIfAnyError)
					{
						AddError("Location was empty", true);
						return;
					}
					else
					{
						AddError("Location was empty", false);
					}
				}

				Position = t_locationAndSlot;

				// Dots are removed and two zeros are appended, so length 40 and weight 12.3 give
				// "40' 12300kg".
				Size_InFeetAndAndWeightInKg = t_lengthInFeet + "' " + t_weightInKg.Replace(".", "") + "00kg";

				DischargePort = t_loadingPort;

				Note_Remark = t_remarkOrBooking;

				double num = Double.NaN;

				// Trailing C characters are trimmed, so "-18.0C" is parsed as -18.0.
				if (TemperatureAndAirFlowHelper.TryParseDouble(t_spTemperatureInCelsius.TrimEnd('C'), out num))
					Temperature = num;
				else
					Temperature = Double.NaN;
				
				string failedNumberAsString = null;

				// An out-of-range value is kept as one-decimal text for the message and then set
				// to NaN, so it follows the parse-failure path below.
				if (!double.IsNaN(this.Temperature) && !NavisReader.IsTempSPinRange(this.Temperature))
				{
					failedNumberAsString = this.Temperature.ToString("F1");
					Temperature = double.NaN;
				}

				if (double.IsNaN(this.Temperature))
				{
					// Only when a bad setpoint makes a bad record is the NaN reported; otherwise
					// NaN stays silently.
					if (loadDataStatus.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
					{
						string errorMessage = "Failed to parse temperature: ";

						if (!string.IsNullOrEmpty(failedNumberAsString))
							errorMessage = "Temperature " + failedNumberAsString + " out of range (" + Rejected.TempSPrangeMin + " to " + Rejected.TempSPrangeMax + "): ";

						if (loadDataStatus.Strictness == LoadDataImportStrictnesses.RejectIfAnyError)
						{
							AddError(errorMessage + t_spTemperatureInCelsius, true);
							return;
						}
						else
						{
							AddError(errorMessage + t_spTemperatureInCelsius, false);
						}
					}
					else
					{
						// Continue with setpoint as NaN
					}
				}

				// These four values are parsed with the invariant culture, and a failure is never
				// fatal and leaves the value NaN.
				if (double.TryParse(t_m3PerHour, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
				{
					Ventilation = num;
				}
				else
				{
					Ventilation = double.NaN;
					AddError("Failed to parse Ventilation: " + t_m3PerHour, false);
				}

				if (double.TryParse(t_spHumidityInPercent, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
				{
					Humidity = num;
				}
				else
				{
					Humidity = double.NaN;
					AddError("Failed to parse Humidity: " + t_spHumidityInPercent, false);
				}

				if (double.TryParse(t_percentO2, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
				{
					Oxygen = num;
				}
				else
				{
					Oxygen = Double.NaN;
					AddError("Failed to parse Oxygen: " + t_percentO2, false);
				}

				if (double.TryParse(t_percentCO2, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out num))
				{
					Carbondioxide = num;
				}
				else
				{
					Carbondioxide = Double.NaN;
					AddError("Failed to parse Carbondioxide: " + t_percentCO2, false);
				}

			}
			catch (Exception ex)
			{
				// Any exception, such as Split on a null line, becomes a fatal error here instead
				// of escaping the constructor.
				this.AddError("Exception: " + ex, true);
			}
		}

		/// <summary>
		/// Prepends each message, so the newest comes first, and marks the record as having errors.
		/// </summary>
		public void AddError(string msg, bool fatal)
		{
			MetaData_ParseLog = msg + Environment.NewLine + MetaData_ParseLog;
			MetaData_HasErrors = true;
			if (fatal) MetaData_HasUsefulData = false;
		}

		public void AddLogMsg(string msg)
		{
			// Adds to the log without touching either error flag.
			MetaData_ParseLog = msg + Environment.NewLine + MetaData_ParseLog;
		}
	}
}
