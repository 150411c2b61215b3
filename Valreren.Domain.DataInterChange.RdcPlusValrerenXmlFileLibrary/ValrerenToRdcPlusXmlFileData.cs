/*
 * Collects what goes from Valreren to the RdcPlus side, a user name, a creation time stamp, area
 * naming data and a list of containers, and writes it as XML by hand. BuildXmlFileContent runs
 * Validate and, only if it passes, drives WriteXml through an indented XmlWriter over a
 * StringWriter. WriteXml emits elements in a fixed order; the per-container run from ContainerID
 * to WalkRouteIndecesUsed is the sequence ReadXml in RdcPlusToValrerenXmlFileData reads in order,
 * so reordering here breaks that reader. FileFormatVersion decides which controller type value is
 * written and whether IsScroll appears.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
	[Serializable]
	public class ValrerenToRdcPlusXmlFileData
	{
		/// <summary>
		/// Cleared only when SetFileFormatVersionAsString gets an unknown string, and never set
		/// back, so Validate fails from then on.
		/// </summary>
		private bool m_FileFormatVersionValid = true;
		private FileFormatVersions m_FileFormatVersion = FileFormatVersions.v1_0;
		private RdcPlusValrerenXmlFileTimeStamp m_CreatedDateTime = new RdcPlusValrerenXmlFileTimeStamp();
		private string m_UserName = string.Empty;
		private RdcPlusValrerenXmlFileAreasData m_AreasData = new RdcPlusValrerenXmlFileAreasData();
		private List<RdcPlusValrerenXmlFileContainerData> m_ContainerData = new List<RdcPlusValrerenXmlFileContainerData>();

		public ValrerenToRdcPlusXmlFileData()
		{

		}

		public FileFormatVersions FileFormatVersion
		{
			get { return m_FileFormatVersion; }
			set { m_FileFormatVersion = value; }
		}

		public string GetFileFormatVersionAsString()
		{
			return m_FileFormatVersion.ToString().Replace("v", "").Replace("_", ".");
		}

		public bool SetFileFormatVersionAsString(string version)
		{
			// Only the exact strings "1.0" and "1.1" succeed; anything else returns false and
			// clears m_FileFormatVersionValid.
			if (version.Equals(FileFormatVersions.v1_0.ToString().Replace("v", "").Replace("_", ".")))
			{
				m_FileFormatVersion = FileFormatVersions.v1_0;
				return true;
			}
			else if (version.Equals(FileFormatVersions.v1_1.ToString().Replace("v", "").Replace("_", ".")))
			{
				m_FileFormatVersion = FileFormatVersions.v1_1;
				return true;
			}
			else
			{
				m_FileFormatVersionValid = false;
				return false;
			}
		}

		public RdcPlusValrerenXmlFileTimeStamp CreatedDateTime
		{
			get { return m_CreatedDateTime; }
			set { m_CreatedDateTime = value; }
		}

		public string UserName
		{
			get { return m_UserName; }
			set { m_UserName = value; }
		}

		public RdcPlusValrerenXmlFileAreasData AreasData
		{
			get { return m_AreasData; }
			set { m_AreasData = value; }
		}

		/// <summary>
		/// Get-only: callers add containers to the returned list itself, and WriteXml writes them
		/// in list order.
		/// </summary>
		public List<RdcPlusValrerenXmlFileContainerData> ContainerData
		{
			get { return m_ContainerData; }
		}

		/// <summary>
		/// Same checks as the RdcPlus-to-Valreren side but with no last-updated time stamp; each
		/// container is checked with Validate(true), and an empty list passes.
		/// </summary>
		public bool Validate()
		{
			if (!m_FileFormatVersionValid) return false;

			if ((!m_CreatedDateTime.IsUsed)
				|| (m_CreatedDateTime.DateTimeLmt.Equals(DateTime.MinValue))
				|| (m_CreatedDateTime.DateTimeLmt.Equals(DateTime.MaxValue))
				|| (m_CreatedDateTime.DateTimeUtc.Equals(DateTime.MinValue))
				|| (m_CreatedDateTime.DateTimeUtc.Equals(DateTime.MaxValue))) return false;

			if (UserName.Trim().Equals(string.Empty)) return false;

			foreach (RdcPlusValrerenXmlFileContainerData containerData in m_ContainerData)
			{
				if (!containerData.Validate(true)) return false;
			}

			return true;
		}

		public string BuildXmlFileContent()
		{
			// An empty string means validation failed, not an empty document.
			if (!Validate()) return string.Empty;

			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			xmlSettings.Encoding = Encoding.Default;
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "   ";
			// With CloseOutput, disposing the XmlWriter also closes the StringWriter; its ToString
			// still returns the text, and the inner using ends first so every node has been
			// written into it.
			xmlSettings.CloseOutput = true;

			using (StringWriter stringWriter = new StringWriter())
			{
				using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, xmlSettings))
				{
					WriteXml(xmlWriter);
					xmlWriter.Flush();
					stringWriter.Flush();
				}
				return stringWriter.ToString();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartDocument();

			//<ValrerenToRdcPlusXmlFileData>
			writer.WriteStartElement("ValrerenToRdcPlusXmlFileData");
			// Declaring the xsd and xsi prefixes on the root lets each DataPointValue carry
			// xsi:type="xsd:double" and the like, which the reader uses to choose the value type.
			writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
			writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
			{
				// Writes the enum name, e.g. v1_1, not the dotted form from
				// GetFileFormatVersionAsString.
				writer.WriteElementString("FileFormatVersion", FileFormatVersion.ToString());

				//<CreatedDateTime>
				writer.WriteStartElement("CreatedDateTime");
				{
					// Invariant culture with seconds precision: fractional seconds are dropped,
					// and T and the trailing Z are copied literally whatever the DateTime Kind, so
					// the local value also ends in Z.
					writer.WriteElementString("DateTimeLmt", CreatedDateTime.DateTimeLmt.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
					writer.WriteElementString("DateTimeUtc", CreatedDateTime.DateTimeUtc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
					// Lowercased because XML booleans are "true" or "false"; the "True" from
					// bool.ToString is not accepted by ReadElementContentAsBoolean.
					writer.WriteElementString("IsUsed", CreatedDateTime.IsUsed.ToString().ToLower());
				}
				writer.WriteEndElement();
				//</CreatedDateTime>

				writer.WriteElementString("UserName", UserName);

				//<AreasData>
				writer.WriteStartElement("AreasData");
				{
					writer.WriteElementString("AreaIsCalledSingular", AreasData.AreaIsCalledSingular);
					writer.WriteElementString("AreaIsCalledPlural", AreasData.AreaIsCalledPlural);

					writer.WriteElementString("SubAreaIsCalledShort", AreasData.SubAreaIsCalledShort);
					writer.WriteElementString("SubAreaIsCalledLong", AreasData.SubAreaIsCalledLong);

					//<Areas>
					writer.WriteStartElement("Areas");
					{
						foreach (var area in AreasData.Areas)
						{
							//<RdcPlusValrerenXmlFileAreaData>
							writer.WriteStartElement("RdcPlusValrerenXmlFileAreaData");
							{
								writer.WriteElementString("ID", area.ID.ToString());
								writer.WriteElementString("ShortName", area.ShortName);
								writer.WriteElementString("LongName", area.LongName);
							}
							writer.WriteEndElement();
							//</RdcPlusValrerenXmlFileAreaData>
						}
					}
					writer.WriteEndElement();
					//</Areas>
				}
				writer.WriteEndElement();
				//</AreasData>

				//<ContainerData>
				writer.WriteStartElement("ContainerData");
				{
					foreach (var container in ContainerData)
					{
						//<RdcPlusValrerenXmlFileContainerData>
						writer.WriteStartElement("RdcPlusValrerenXmlFileContainerData");
						{
							//<DataPoints>
							writer.WriteStartElement("DataPoints");
							{
								foreach (var datapoint in container.DataPoints)
								{
									//<RdcPlusValrerenXmlFileDataPoint>
									writer.WriteStartElement("RdcPlusValrerenXmlFileDataPoint");
									{
										// Enum values go out by name so the reader can parse them
										// back with Enum.TryParse.
										writer.WriteElementString("DataPointID", datapoint.DataPointID.ToString());
										writer.WriteElementString("DataPointType", datapoint.DataPointType.ToString());

										//<DataPointValue>
										writer.WriteStartElement("DataPointValue");
										{
											// Anything other than a double or bool, such as an
											// int, is labelled xsd:string while WriteValue still
											// writes its value.
											string valuetypestring = "string";
											if (datapoint.DataPointValue is double) valuetypestring = "double";
											else if (datapoint.DataPointValue is bool) valuetypestring = "boolean";
											// The namespace argument is null, so the xsi prefix is
											// resolved from the declaration on the root element.
											writer.WriteAttributeString("xsi", "type", null, "xsd:" + valuetypestring);
											writer.WriteValue(datapoint.DataPointValue);
										}
										writer.WriteEndElement();
										//</DataPointValue>

										writer.WriteElementString("IsValid", datapoint.IsValid.ToString().ToLower());
									}
									writer.WriteEndElement();
									//</RdcPlusValrerenXmlFileDataPoint>
								}
							}
							writer.WriteEndElement();
							//</DataPoints>

							//<UserAlarms>
							writer.WriteStartElement("UserAlarms");
							{
								foreach (var alarm in container.UserAlarms)
								{
									//<RdcPlusValrerenXmlFileUserAlarmOrNote>
									writer.WriteStartElement("RdcPlusValrerenXmlFileUserAlarmOrNote");
									{
										// Alarms and notes are always written in the layout with
										// NewText and OldText, whatever FileFormatVersion says.
										writer.WriteElementString("NewText", alarm.NewText);
										writer.WriteElementString("OldText", alarm.OldText);
										writer.WriteElementString("NewAlarmGroup", alarm.NewAlarmGroup.ToString());
										writer.WriteElementString("NewAlarmNo", alarm.NewAlarmNo.ToString());
										writer.WriteElementString("OldAlarmGroup", alarm.OldAlarmGroup.ToString());
										writer.WriteElementString("OldAlarmNo", alarm.OldAlarmNo.ToString());
										writer.WriteElementString("Origin", alarm.Origin.ToString());
									}
									writer.WriteEndElement();
									//</RdcPlusValrerenXmlFileUserAlarmOrNote>
								}
							}
							writer.WriteEndElement();
							//</UserAlarms>

							//<UserNotes>
							writer.WriteStartElement("UserNotes");
							{
								foreach (var note in container.UserNotes)
								{
									//<RdcPlusValrerenXmlFileUserAlarmOrNote>
									writer.WriteStartElement("RdcPlusValrerenXmlFileUserAlarmOrNote");
									{
										writer.WriteElementString("NewText", note.NewText);
										writer.WriteElementString("OldText", note.OldText);
										writer.WriteElementString("NewAlarmGroup", note.NewAlarmGroup.ToString());
										writer.WriteElementString("NewAlarmNo", note.NewAlarmNo.ToString());
										writer.WriteElementString("OldAlarmGroup", note.OldAlarmGroup.ToString());
										writer.WriteElementString("OldAlarmNo", note.OldAlarmNo.ToString());
										writer.WriteElementString("Origin", note.Origin.ToString());
									}
									writer.WriteEndElement();
									//</RdcPlusValrerenXmlFileUserAlarmOrNote>
								}
							}
							writer.WriteEndElement();
							//</UserNotes>

							//<ContainerTasks>

							// tasks are not being used; placeholder for possible expansion
							writer.WriteElementString("ContainerTasks", string.Empty);

							//</ContainerTasks>

							writer.WriteElementString("ContainerID", container.ContainerID);
							writer.WriteElementString("RmmPlusBTmac", container.RmmPlusBTmac);
							writer.WriteElementString("ContainerFromRdcState", container.ContainerFromRdcState.ToString());
							writer.WriteElementString("RdcDataOrigin", container.RdcDataOrigin.ToString());
							writer.WriteElementString("DefaultWalkRouteIndex", container.DefaultWalkRouteIndex.ToString());
							writer.WriteElementString("CustomWalkRouteIndex", container.CustomWalkRouteIndex.ToString());
							writer.WriteElementString("WalkRouteIndecesUsed", container.WalkRouteIndecesUsed.ToString().ToLower());
							writer.WriteElementString("Location", container.Location);
							writer.WriteElementString("AreaId", container.AreaId.ToString());
							writer.WriteElementString("SubLocation", container.SubLocation);
							// Both branches write under the same element name; only the source
							// field changes with the version.
							if (FileFormatVersion == FileFormatVersions.v1_0)
                            {
								writer.WriteElementString("ControllerType", container.ControllerTypeV1_0.ToString());
							}
							else
                            {
								writer.WriteElementString("ControllerType", container.ControllerType.ToString());
							}
							writer.WriteElementString("ControllerGroupName", container.ControllerGroupName.ToString());
							// IsScroll is written only for v1_1, right after ControllerGroupName.
							if (FileFormatVersion == FileFormatVersions.v1_1)
							{
								writer.WriteElementString("IsScroll", container.IsScroll.ToString().ToLower());
							}
						}
						writer.WriteEndElement();
						//</RdcPlusValrerenXmlFileContainerData>
					}
				}
				writer.WriteEndElement();
				//</ContainerData>
			}
			writer.WriteEndElement();
			//</ValrerenToRdcPlusXmlFileData>
		}
	}
}
