/*
 * Holds one container's data going from the RdcPlus side to Valreren, plus file metadata, and
 * checks it and turns it into XML and back. BuildXmlFileContent runs Validate and then gives the
 * whole object to XmlSerializer, so the public read/write properties set the XML elements.
 * ReadXmlFileContent first rewrites old v1_0 controller type names in the raw text, then
 * deserializes with the same serializer and reapplies the scroll choice it found. ReadXml is a
 * hand-written forward-only reader of the same layout, and it needs the elements in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary
{
	[Serializable]
	public class RdcPlusToValrerenXmlFileData
	{
		/// <summary>
		/// Cleared only by SetFileFormatVersionAsString on an unknown string and never set back, so
		/// after one bad call Validate fails for the rest of this object's life. Being private, it
		/// is not written by XmlSerializer.
		/// </summary>
		private bool m_FileFormatVersionValid = true;
		private FileFormatVersions m_FileFormatVersion = FileFormatVersions.v1_0;
		/// <summary>
		/// Both time stamps start with IsUsed false, so a new object fails Validate until each is
		/// marked used.
		/// </summary>
		private RdcPlusValrerenXmlFileTimeStamp m_CreatedDateTime = new RdcPlusValrerenXmlFileTimeStamp();
		private RdcPlusValrerenXmlFileTimeStamp m_LastUpdatedDateTime = new RdcPlusValrerenXmlFileTimeStamp();
		private string m_UserName = string.Empty;
		private string m_RdcName = string.Empty;
		private bool m_FromValrerenFile = false;
		private RdcPlusValrerenXmlFileContainerData m_ContainerData = new RdcPlusValrerenXmlFileContainerData();

		public RdcPlusToValrerenXmlFileData()
		{
		
		}

		public FileFormatVersions FileFormatVersion
		{
			get { return m_FileFormatVersion; }
			set { m_FileFormatVersion = value; }
		}

		public string GetFileFormatVersionAsString()
		{
			// Drops every 'v' and turns underscores into dots, e.g. v1_1 becomes "1.1".
			return m_FileFormatVersion.ToString().Replace("v", "").Replace("_", ".");
		}

		public bool SetFileFormatVersionAsString(string version)
		{
			// Only the exact, case-sensitive strings "1.0" and "1.1" succeed; " 1.1" or "1.10"
			// return false and clear m_FileFormatVersionValid.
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

		public RdcPlusValrerenXmlFileTimeStamp LastUpdatedDateTime
		{
			get { return m_LastUpdatedDateTime; }
			set { m_LastUpdatedDateTime = value; }
		}

		public string UserName
		{
			get { return m_UserName; }
			set { m_UserName = value; }
		}

		public string RdcName
		{
			get { return m_RdcName; }
			set { m_RdcName = value; }
		}

		public bool FromValrerenFile
		{
			get { return m_FromValrerenFile; }
			set { m_FromValrerenFile = value; }
		}

		public RdcPlusValrerenXmlFileContainerData ContainerData 
		{
			get { return m_ContainerData; }
			set { m_ContainerData = value; }
		}

		/// <summary>
		/// Returns false at the first failed check: an earlier bad version string, a time stamp not
		/// marked used or holding DateTime.MinValue or MaxValue in either field, a user name that
		/// is empty or only whitespace, or container data its own Validate rejects.
		/// </summary>
		public bool Validate()
		{
			if (!m_FileFormatVersionValid) return false;

			if ((!m_CreatedDateTime.IsUsed)
				|| (m_CreatedDateTime.DateTimeLmt.Equals(DateTime.MinValue))
				|| (m_CreatedDateTime.DateTimeLmt.Equals(DateTime.MaxValue))
				|| (m_CreatedDateTime.DateTimeUtc.Equals(DateTime.MinValue))
				|| (m_CreatedDateTime.DateTimeUtc.Equals(DateTime.MaxValue))) return false;

			// LastUpdatedDateTime must be marked used just like CreatedDateTime; once the first
			// test is false the inner IsUsed test is true, so this comes down to the same four
			// bound checks.
			if ((!m_LastUpdatedDateTime.IsUsed)
				|| (m_LastUpdatedDateTime.IsUsed) 
					&& ((m_LastUpdatedDateTime.DateTimeLmt.Equals(DateTime.MinValue))
					|| (m_LastUpdatedDateTime.DateTimeLmt.Equals(DateTime.MaxValue))
					|| (m_LastUpdatedDateTime.DateTimeUtc.Equals(DateTime.MinValue))
					|| (m_LastUpdatedDateTime.DateTimeUtc.Equals(DateTime.MaxValue)))) return false;

			if (UserName.Trim().Equals(string.Empty)) return false;

			// Passes false here, while ValrerenToRdcPlusXmlFileData.Validate passes true for each
			// of its containers.
			return m_ContainerData.Validate(false);
		}

		public string BuildXmlFileContent()
		{
			// An empty string means the object was rejected. The enum is written under its name,
			// e.g. <FileFormatVersion>v1_0, the text ReadXmlFileContent searches for.
			if (!Validate()) return string.Empty;

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(RdcPlusToValrerenXmlFileData));
			StringWriter stringWriter = new StringWriter();
			xmlSerializer.Serialize(stringWriter, this);
			return stringWriter.ToString();
		}

		/// <summary>
		/// Always sets both out values: on success data is the deserialized object and failure
		/// stays Warning; on any exception from deserialization data is null, failure is Fatal and
		/// the result is false.
		/// </summary>
		public static bool ReadXmlFileContent(string content, out RdcPlusToValrerenXmlFileData data, out ReadXmlFileContentFailures failure)
		{
			bool oldData = false;
			failure = ReadXmlFileContentFailures.Warning;
			if (content.Contains("<FileFormatVersion>v1_0"))
			{
				//reading old data
				int indexOfStart = content.IndexOf("<ControllerType>");
				if (indexOfStart > 0)
				{
					// indexOfStart now points just past the opening tag and indexOfEnd at the
					// first closing tag, so oldValue is the inner text of the first ControllerType
					// element.
					indexOfStart += "<ControllerType>".Length;
					int indexOfEnd = content.IndexOf("</ControllerType>");
					if (indexOfEnd > indexOfStart)
					{
						string oldValue = content.Substring(indexOfStart, indexOfEnd-indexOfStart);
						ReeferControllerType newValue;
						// Enum.TryParse is case-sensitive here and also takes numeric strings, so
						// only names the current enum does not know reach the mapping below.
						if (!Enum.TryParse<ReeferControllerType>(oldValue, out newValue))
						{
							//need to convert to new format
							if (oldValue.Contains("Carrier"))
							{
								// Example: "CarrierML2_LP" becomes CarrierML2i_3std, and
								// "CarrierML2Scroll_LP" becomes CarrierML2i_3_Scroll_Limited with
								// oldData set; other Carrier names, and names without Carrier,
								// become Unknown.
								if (oldValue.Equals("CarrierML2_LP"))
									newValue = ReeferControllerType.CarrierML2i_3std;
								else if (oldValue.Equals("CarrierML2_DC_ED"))
									newValue = ReeferControllerType.CarrierML2i_3_DC_ED;
								else if (oldValue.Equals("CarrierML2_DC_CA_ED"))
									newValue = ReeferControllerType.CarrierML2i_3_DC_CA_ED;
								else if (oldValue.Equals("CarrierML2Scroll_DC_ED"))
								{
									newValue = ReeferControllerType.CarrierML2i_3_Scroll_DC_ED;
									oldData = true; // preserve the IsScroll option
								}
								else if (oldValue.Equals("CarrierML2Scroll_LP"))
								{
									newValue = ReeferControllerType.CarrierML2i_3_Scroll_Limited;
									oldData = true; // preserve the IsScroll option
								}
								else
									newValue = ReeferControllerType.Unknown;
							}
							else
								newValue = ReeferControllerType.Unknown;
							// String.Replace swaps every occurrence of oldValue in the whole
							// content, not only the one inside ControllerType.
							content = content.Replace(oldValue, newValue.ToString());
						}
					}
				}
			}

			XmlSerializer xmlSerializer = new XmlSerializer(typeof(RdcPlusToValrerenXmlFileData));

			try
			{
				StringReader stringReader = new StringReader(content);
				data = (RdcPlusToValrerenXmlFileData)xmlSerializer.Deserialize(stringReader);

				if (oldData)
				{
					// Set after deserialization so the scroll choice carried by the two old names
					// overwrites whatever IsScroll was read.
					data.ContainerData.IsScroll = true;
				}

				stringReader.Close();
			}
			catch (Exception)
			{
				failure = ReadXmlFileContentFailures.Fatal;
				data = null;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Each ReadElementContentAs call reads the current element and moves on to the next one,
		/// so elements between the ReadToFollowing anchors must come in exactly this order. Returns
		/// false only when FileFormatVersion is not an enum name; bad content elsewhere makes the
		/// reader throw.
		/// </summary>
		private static bool ReadXml(XmlReader reader, ref RdcPlusToValrerenXmlFileData toReturn)
		{
			reader.Read();

			reader.ReadToFollowing("FileFormatVersion");
			FileFormatVersions fileFormatVersion;
			// fileFormatVersion later picks which controller type enum is read and whether
			// IsScroll is present.
			if (Enum.TryParse<FileFormatVersions>(reader.ReadElementContentAsString(), out fileFormatVersion))
				toReturn.FileFormatVersion = fileFormatVersion;
			else
				return false;
			{
				//<CreatedDateTime>
				reader.ReadToDescendant("DateTimeLmt");
				{
					toReturn.CreatedDateTime.DateTimeLmt = reader.ReadElementContentAsDateTime();
					toReturn.CreatedDateTime.DateTimeUtc = reader.ReadElementContentAsDateTime();
					toReturn.CreatedDateTime.IsUsed = reader.ReadElementContentAsBoolean();
				}
				//</CreatedDateTime>

				//<LastUpdatedDateTime>
				reader.ReadToFollowing("LastUpdatedDateTime");
				reader.ReadToDescendant("DateTimeLmt");
				{
					toReturn.LastUpdatedDateTime.DateTimeLmt = reader.ReadElementContentAsDateTime();
					toReturn.LastUpdatedDateTime.DateTimeUtc = reader.ReadElementContentAsDateTime();
					toReturn.LastUpdatedDateTime.IsUsed = reader.ReadElementContentAsBoolean();
				}
				//</LastUpdatedDateTime>

				reader.ReadToFollowing("UserName");
				toReturn.UserName = reader.ReadElementContentAsString();
				// RdcName and FromValrerenFile must directly follow UserName, because each
				// ReadElementContentAs call consumes the element in front of it.
				toReturn.RdcName = reader.ReadElementContentAsString();
				toReturn.FromValrerenFile = reader.ReadElementContentAsBoolean();

				//<DataPoints>
				reader.ReadToDescendant("DataPoints");
				bool increased = reader.ReadToDescendant("RdcPlusValrerenXmlFileDataPoint");
				while (increased)
				{
					//<RdcPlusValrerenXmlFileDataPoint>
					RdcPlusValrerenXmlFileDataPoint datapoint = new RdcPlusValrerenXmlFileDataPoint();
					{
						reader.ReadToDescendant("DataPointID");
						ContainerDataPoint datapointid;
						// A data point whose DataPointID or DataPointType does not parse is
						// dropped and never added to DataPoints.
						if (Enum.TryParse<ContainerDataPoint>(reader.ReadElementContentAsString(), out datapointid))
						{
							datapoint.DataPointID = datapointid;

							Kind datapointtype;
							if (Enum.TryParse<Kind>(reader.ReadElementContentAsString(), out datapointtype))
							{
								datapoint.DataPointType = datapointtype;

								//<DataPointValue>
								{
									// The attribute must be read before the content, since reading
									// the content moves past the element; "xsd:double" gives a
									// double, "xsd:boolean" a bool, any other type the raw string.
									string valuetype = reader.GetAttribute("xsi:type");
									if (valuetype.Contains("double"))
										datapoint.DataPointValue = reader.ReadElementContentAsDouble();
									else if (valuetype.Contains("boolean"))
										datapoint.DataPointValue = reader.ReadElementContentAsBoolean();
									else
										datapoint.DataPointValue = reader.ReadElementContentAsString();
								}
								//</DataPointValue>
								datapoint.IsValid = reader.ReadElementContentAsBoolean();

								toReturn.ContainerData.DataPoints.Add(datapoint);
							}
						}
					}
					increased = reader.ReadToNextSibling("RdcPlusValrerenXmlFileDataPoint");
					//</RdcPlusValrerenXmlFileDataPoint>
				}
				//</DataPoints>

				//<UserAlarms>
				reader.ReadToFollowing("UserAlarms");
				increased = reader.ReadToDescendant("RdcPlusValrerenXmlFileUserAlarmOrNote");
				while (increased)
				{
					//<RdcPlusValrerenXmlFileUserAlarmOrNote>
					RdcPlusValrerenXmlFileUserAlarmOrNote useralarm = new RdcPlusValrerenXmlFileUserAlarmOrNote();
					{
						// move forward to the first element in the sub node
						while (reader.Read() && (reader.NodeType != XmlNodeType.Element))
						{ 
							increased = true;
						}
						if (reader.Name.Equals("NewText"))
						{
							// this version has new and old text fields; the format went from V1.0 to 1.1
							useralarm.NewText = reader.ReadElementContentAsString();
							useralarm.OldText = reader.ReadElementContentAsString();
						}
						// In either layout the four alarm numbers and Origin follow in this order;
						// an Origin that is not a known name becomes RdcUser.
						useralarm.NewAlarmGroup = reader.ReadElementContentAsInt();
						useralarm.NewAlarmNo = reader.ReadElementContentAsInt();
						useralarm.OldAlarmGroup = reader.ReadElementContentAsInt();
						useralarm.OldAlarmNo = reader.ReadElementContentAsInt();
						RdcDataOrigins origin;
						if (Enum.TryParse<RdcDataOrigins>(reader.ReadElementContentAsString(), out origin))
							useralarm.Origin = origin;
						else
							useralarm.Origin = RdcDataOrigins.RdcUser;

						// we are now done with the XML for this sub node, add it to the List that contains the data to return 
						toReturn.ContainerData.UserAlarms.Add(useralarm);
					}
					increased = reader.ReadToNextSibling("RdcPlusValrerenXmlFileUserAlarmOrNote");
					//</RdcPlusValrerenXmlFileUserAlarmOrNote>
				}
				//</UserAlarms>

				//<UserNotes>
				reader.ReadToFollowing("UserNotes");
				increased = reader.ReadToDescendant("RdcPlusValrerenXmlFileUserAlarmOrNote");
				while (increased)
				{
					//<RdcPlusValrerenXmlFileUserAlarmOrNote>
					RdcPlusValrerenXmlFileUserAlarmOrNote usernote = new RdcPlusValrerenXmlFileUserAlarmOrNote();
					{
						// Unlike user alarms, notes are always expected in the layout with NewText
						// and OldText.
						reader.ReadToDescendant("NewText");
						usernote.NewText = reader.ReadElementContentAsString();
						usernote.OldText = reader.ReadElementContentAsString();
						usernote.NewAlarmGroup = reader.ReadElementContentAsInt();
						usernote.NewAlarmNo = reader.ReadElementContentAsInt();
						usernote.OldAlarmGroup = reader.ReadElementContentAsInt();
						usernote.OldAlarmNo = reader.ReadElementContentAsInt();
						RdcDataOrigins origin;
						if (Enum.TryParse<RdcDataOrigins>(reader.ReadElementContentAsString(), out origin))
							usernote.Origin = origin;
						else
							usernote.Origin = RdcDataOrigins.RdcUser;

						toReturn.ContainerData.UserNotes.Add(usernote);
					}
					increased = reader.ReadToNextSibling("RdcPlusValrerenXmlFileUserAlarmOrNote");
					//</RdcPlusValrerenXmlFileUserAlarmOrNote>
				}
				//</UserNotes>

				reader.ReadToFollowing("ContainerID");
				// ReadToFollowing skips ContainerTasks; the next seven values must then follow in
				// this order.
				toReturn.ContainerData.ContainerID = reader.ReadElementContentAsString();
				toReturn.ContainerData.RmmPlusBTmac = reader.ReadElementContentAsString();
				ContainerFromRdcStates cfrs;
				if (Enum.TryParse<ContainerFromRdcStates>(reader.ReadElementContentAsString(), out cfrs))
					toReturn.ContainerData.ContainerFromRdcState = cfrs;
				else
					toReturn.ContainerData.ContainerFromRdcState = ContainerFromRdcStates.NotVisited; // this node (ContainerFromRdcState) doesn't exist in V1.0 data
				RdcDataOrigins rdcDataOrigins;
				if (Enum.TryParse<RdcDataOrigins>(reader.ReadElementContentAsString(), out rdcDataOrigins))
					toReturn.ContainerData.RdcDataOrigin = rdcDataOrigins;
				else
					toReturn.ContainerData.RdcDataOrigin = RdcDataOrigins.RdcUser;
				toReturn.ContainerData.DefaultWalkRouteIndex = reader.ReadElementContentAsInt();
				toReturn.ContainerData.CustomWalkRouteIndex = reader.ReadElementContentAsInt();
				toReturn.ContainerData.WalkRouteIndecesUsed = reader.ReadElementContentAsBoolean();
				// Jumps over any elements between WalkRouteIndecesUsed and ControllerType, such as
				// the Location, AreaId and SubLocation that ValrerenToRdcPlusXmlFileData writes
				// there.
				reader.ReadToFollowing("ControllerType");
				// v1_0 files use the ReeferControllerTypeV1_0 names, any other version
				// ReeferControllerType; a name that fails to parse becomes Unknown in either set.
				if (fileFormatVersion == FileFormatVersions.v1_0)
				{
					ReeferControllerTypeV1_0 controllerType;
					if (Enum.TryParse<ReeferControllerTypeV1_0>(reader.ReadElementContentAsString(), out controllerType))
						toReturn.ContainerData.ControllerTypeV1_0 = controllerType;
					else
						toReturn.ContainerData.ControllerTypeV1_0 = ReeferControllerTypeV1_0.Unknown;
				}
				else
				{
					ReeferControllerType controllerType;
					if (Enum.TryParse<ReeferControllerType>(reader.ReadElementContentAsString(), out controllerType))
						toReturn.ContainerData.ControllerType = controllerType;
					else
						toReturn.ContainerData.ControllerType = ReeferControllerType.Unknown;
				}
				ControllerGroupNames controllerGroupName;
				if (Enum.TryParse<ControllerGroupNames>(reader.ReadElementContentAsString(), out controllerGroupName))
					toReturn.ContainerData.ControllerGroupName = controllerGroupName;
				else
					toReturn.ContainerData.ControllerGroupName = ControllerGroupNames.Unknown;
				if (fileFormatVersion == FileFormatVersions.v1_1)
				{
					// IsScroll exists only in v1_1 data, directly after ControllerGroupName.
					toReturn.ContainerData.IsScroll = reader.ReadElementContentAsBoolean();
				}
			}
			return true;
		}
	}
}
