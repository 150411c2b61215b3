/*
 * Holds a rejected line together with its reason and builds a readable message for it. The stored
 * line is whatever the caller passes: ReadNavisLine passes the cleaned text and ReadNavis the raw
 * line.
 */
#region

using System;

#endregion

namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public class Rejected : Result
	{
		string _rejectedLine;
		ErrorReason _error;

		public Rejected(ErrorReason error, string rejectedLine)
		{
			_error = error;
			_rejectedLine = rejectedLine;
		}

		public string RejectedLine { get { return _rejectedLine; } }
		public ErrorReason Error { get { return _error; } }
		/// <summary>
		/// BadType, MissingDepartInfo and MissingArrivalInfo keep the enum name as their message,
		/// and a value outside the enum throws.
		/// </summary>
		public string ErrorMsg
		{
			get
			{
				var msg = _error.ToString();
				switch (_error)
				{
					case ErrorReason.BadContainerID:
						msg = "Bad Container ID - must be 4 letters and 7 digits";
						break;
					case ErrorReason.BadTemperature:
						msg = "Unreadable temperature setpoint, or out of range " + TempSPrangeMin.ToString() + " to " + TempSPrangeMax.ToString();
						break;
					case ErrorReason.BadTemperatureUnit:
						msg = "Temperature unit not recognized";
						break;
					case ErrorReason.BadPosition:
						msg = "Location not valid";
						break;
					case ErrorReason.BadType:
						break;
					case ErrorReason.MissingDepartInfo:
						break;
					case ErrorReason.MissingArrivalInfo:
						break;
					case ErrorReason.MalformedLine:
						msg = "Unexpected number of fields in record";
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				return msg;
			}
		}

		/// <summary>
		/// These are public, mutable limits shared by NavisReader.IsTempSPinRange and the
		/// BadTemperature message, so changing them changes both.
		/// </summary>
		public static int TempSPrangeMin = -99;
		public static int TempSPrangeMax = 99;
	}
}
