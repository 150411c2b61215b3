/*
 * Parses tab-separated Navis text into container records and rejected lines. ReadNavis splits the
 * text on newlines, switches the thread culture to en-US for number parsing, and passes each
 * non-blank line to ReadNavisLine. ReadNavisLine strips spaces and carriage returns, checks the
 * field count and container ID, and extracts the temperature setpoint. ReadNavis then applies the
 * location and setpoint rules from the LoadDataStatus, fills the counters in the ReaderStatusData,
 * and gathers the file head and the first errors as text. It restores the culture and packs the
 * results into a NavisResult.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ALVITIA.Valreren6.Business.LoadData;

#endregion

namespace ALVITIA.Valreren.Utils.Domain.LoadData.Navis
{
	public class NavisReader
	{
		/// <summary>
		/// Fields within a line are split on tabs and lines on '\n' alone; Cleanup later removes
		/// any '\r'.
		/// </summary>
		char[] dilimiter = new char[] { '\t' };
		char[] newLine = new char[] { '\n' };
		bool rethrow = false;
		bool logEnabled = false;
		List<NavisRecord> records = new List<NavisRecord>();

		public NavisReader(bool retrowExceptions, bool enableLogging)
		{
			rethrow = retrowExceptions;
			logEnabled = enableLogging;
		}

		/// <summary>
		/// Fields are read in this order: container ID, location, type, temperature, departure
		/// carrier, arrival carrier. Any field past the sixth is ignored. The result is never null:
		/// it is a Rejected for too few fields or a bad ID, and a NavisRecord otherwise.
		/// </summary>
		public Result ReadNavisLine(string navisLine)
		{
			// Cleanup removes every space, including spaces inside fields.
			string navis = Cleanup(navisLine);
			Result result = null;
			string[] records = null;
			double tempSP = 0;
			TemperatureUnit tempUnit = TemperatureUnit.Invalid;
			records = navis.Split(dilimiter);
			if (records.Length < 6)
			{
				result = new Rejected(ErrorReason.MalformedLine, navis);
			}
			else
			{
				if (VerifyContainerID(records[0]))
				{
					tempUnit = extractTemperatureInformation(records[3], out tempSP);
					// An out-of-range setpoint is marked Invalid, which makes the record dry, but
					// tempSP keeps the parsed value. For example, "-120°C" gives Temp -120 with
					// unit Invalid.
					if (IsTempSPinRange(tempSP) == false)
						tempUnit = TemperatureUnit.Invalid;
					result = new NavisRecord(records[0],
												records[1],
												records[2],
												tempSP,
												tempUnit,
												records[4],
												records[5], 
												tempUnit == TemperatureUnit.Invalid);
				}
				else
				{
					result = new Rejected(ErrorReason.BadContainerID, navis);
				}
			}
			return result;
		}
/// <summary>
/// The rsd counters are reset here. TotalNoOfRecords does not count the skipped header or a
/// rejected final line.
/// </summary>
public NavisResult ReadNavis(string navis, LoadDataStatus lds, ReaderStatusData rsd)
		{
			List<NavisRecord> validRecords = new List<NavisRecord>();
            NavisRecord loadrecord = null;
			List<Rejected> rejects = new List<Rejected>();
            Rejected rejectedRecord = null;
			Result result = null;
			string[] text = navis.Split(newLine, StringSplitOptions.RemoveEmptyEntries);
			CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
			// Setpoints are parsed with the current culture, so en-US makes '.' the decimal
			// separator; ReadNavisLine first turns ',' into '.'.
			Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
		    rsd.TotalNoOfRecords = 0;
            rsd.NoOfGoodRecords = 0;
            rsd.NoOfBadButUsefulRecords = 0;
            rsd.TopOfFile = string.Empty;
		    rsd.TopOfErrorLog = string.Empty;
			int noOfCorruptLinesLogged = 0;
			bool headerSkipped = false;

			for (int i = 0; i < text.Length; i++)
			{
				string nl = text[i];
				if (nl.Trim().Equals(string.Empty))
					continue;

				// The head holds the header plus each line until eight records are counted, so it
				// has up to nine lines.
				if (rsd.TotalNoOfRecords < 8) // Collect file head
				{
					if (!rsd.TopOfFile.Equals(string.Empty))
						rsd.TopOfFile += System.Environment.NewLine;
					rsd.TopOfFile += nl;
				}

				result = ReadNavisLine(nl);

				if (result != null)
				{
					// The first failing line seen before any record is counted is treated as a
					// column header and skipped, but only once. A later bad first line is counted
					// and rejected.
					if (result.Status >= Status.Bad && rsd.TotalNoOfRecords == 0 && !headerSkipped)
					{
						// header line.. skip it.
						headerSkipped = true;
						continue;
					}
					rsd.TotalNoOfRecords++;
					// True means fully good. False marks a record that is kept even though its
					// location or setpoint is missing.
					bool isMildlyBad = true;

					if (result.Status == Status.Good)
					{
                        loadrecord = result as NavisRecord;

                        // This applies only when locations are required and this record's location
                        // is blank.
                        if (!(lds.LocationRequirement == LoadDataImportLocationRequirements.AcceptAny || !loadrecord.Location.Trim().Equals(string.Empty)))
						{
							if (lds.Strictness == LoadDataImportStrictnesses.RejectIfAnyError)
							{
								result = new Rejected(ErrorReason.BadPosition, nl);
							}
							else
							{
								isMildlyBad = false;	// Only location missing, but setpoint is good
							}
						}
					}
					if (result.Status == Status.Good)
					{
                        // A dry record has no valid setpoint. It matters only when bad setpoints
                        // are set to make bad records.
                        if (loadrecord.IsDry && lds.BadSetpointResult == LoadDataImportBadSetpointResults.BadRecord)
						{
							if (lds.Strictness == LoadDataImportStrictnesses.RejectIfAnyError)
							{
								result = new Rejected(ErrorReason.BadTemperature, nl);
							}
							else
							{
								isMildlyBad = false;	// Only setpoint was missing, but location is OK
							}
						}
					}

					if (result.Status == Status.Good)
					{
						validRecords.Add(loadrecord);
						if (isMildlyBad)
							rsd.NoOfGoodRecords++;
						else
							rsd.NoOfBadButUsefulRecords++;
					}
					else
					{
						// A failing final line is not added to rejects or to the error log, and
						// the count from above is undone.
						if (i < text.Length - 1)	// Discard erroneous EOF throwback
						{
							rejectedRecord = result as Rejected;
							rejects.Add(rejectedRecord);
							// Only the first five rejects are written to TopOfErrorLog, while
							// every reject still goes into rejects.
							if (noOfCorruptLinesLogged < 5)
							{
                                rsd.TopOfErrorLog += System.Environment.NewLine + "Error detected in following line";
                                rsd.TopOfErrorLog += System.Environment.NewLine + "  " + rejectedRecord.RejectedLine;
								rsd.TopOfErrorLog += System.Environment.NewLine + "Error description: " + rejectedRecord.ErrorMsg;
								noOfCorruptLinesLogged++;
							}
						}
						else
							rsd.TotalNoOfRecords--;
					}
				}
			}

			// The heading is added only when at least one error was logged.
			if (noOfCorruptLinesLogged > 0)
                rsd.TopOfErrorLog = "Error when applying Navis reader to file" + System.Environment.NewLine + rsd.TopOfErrorLog;

			Thread.CurrentThread.CurrentCulture = originalCulture;

			NavisRecord[] validRecordsSimpleArray = new NavisRecord[validRecords.Count];
			validRecords.CopyTo(validRecordsSimpleArray);

			Rejected[] rejectsSimpleArray = new Rejected[rejects.Count];
			rejects.CopyTo(rejectsSimpleArray);

			return new NavisResult(validRecordsSimpleArray, rejectsSimpleArray);
		}

		/// <summary>
		/// An ID must be eleven characters long. Each of the first four must fail to parse as an
		/// integer, and the last seven must parse as one. For example, "ABCU1234567" passes, while
		/// "ABC11234567" fails at its fourth character.
		/// </summary>
		public static bool VerifyContainerID(string containerID)
		{
			int x;
			if (containerID.Length != 11)
				return false;

			for (int i = 0; i < 4; i++)
			{
				if (int.TryParse(containerID.Substring(i, 1), out x))
					return false;
			}

			if (int.TryParse(containerID.Substring(4, 7), out x) == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The range is inclusive and uses Rejected's static limits, -99 to 99 by default; NaN
		/// counts as out of range.
		/// </summary>
		public static bool IsTempSPinRange(double temp)
		{
			if (double.IsNaN(temp))
				return false;

			return !((temp < Rejected.TempSPrangeMin) || (temp > Rejected.TempSPrangeMax));
		}

		/// <summary>
		/// The unit comes from the last character and the number from everything except the last
		/// two characters, so "-18,5°C" gives -18.5 and Celsius. An unknown unit or an unparsable
		/// number returns Invalid with 0.
		/// </summary>
		private TemperatureUnit extractTemperatureInformation(string rawTemp, out double extracted)
		{
			TemperatureUnit unit = extractTemperatureUnit(rawTemp);
			double value = 0;
			string trimmed = rawTemp.TrimStart(new char[] { ' ' });
			if (unit != TemperatureUnit.Invalid)
			{
				string noUnit = trimmed.Substring(0, trimmed.Length - 2);
				noUnit = noUnit.Replace(',', '.');
				if (double.TryParse(noUnit, out value) == false)
				{
					unit = TemperatureUnit.Invalid;
					extracted = 0;
				}
				else
				{
					extracted = value;
				}
			}
			else
			{
				extracted = 0;
			}
			return unit;
		}

		private TemperatureUnit extractTemperatureUnit(string rawTemp)
		{
			TemperatureUnit unit = TemperatureUnit.Invalid;
			// The unit letter is matched without regard to case, and a string shorter than two
			// characters gives Invalid.
			if (rawTemp.Length >= 2)
			{
				string letter = rawTemp.Substring(rawTemp.Length - 1, 1);
				letter = letter.ToUpper();

				switch (letter)
				{
					case "C":
						unit = TemperatureUnit.Celcius;
						break;
					case "F":
						unit = TemperatureUnit.Fahrenheit;
						break;
					case "K":
						unit = TemperatureUnit.Kelvin;
						break;
					default:
						unit = TemperatureUnit.Invalid;
						break;
				}
			}
			return unit;
		}

		private string Cleanup(string rawtext)
		{
			// Each removal shifts the remaining characters left, so i steps back to check the same
			// index again.
			for (int i = 0; i < rawtext.Length; i++)
			{
				if (IsBlankOrCarrierReturn(rawtext[i]))
				{
					rawtext = rawtext.Remove(i, 1);
					i--;
				}
			}
			return rawtext;
		}

		private bool IsBlankOrCarrierReturn(char c)
		{
			if (!c.Equals('\r') && !c.Equals(' '))
				return false;

			return true;
		}
	}
}
