/*
 * Reads a whole LoadStar file into one LoadStarContainer per line and fills the shared
 * ReaderStatusData with diagnostics. All lines are read first, and up to eight of them are copied
 * into TopOfFile. Each line is then parsed in order, and its container is kept whether or not it
 * is usable. Up to five unusable lines go into TopOfErrorLog, and ContentButNoRecords is set when
 * no line is useful, which includes an empty file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

using ALVITIA.Valreren6.Business.LoadData;

namespace Valreren.Domain.LoadData.LoadStarReader
{
	[DataContract]
	public class LoadStarMessage
	{
		private string m_MetaData_SourceFileName;
		
		/// <summary>
		/// Holds rejected containers too, so callers must check MetaData_HasUsefulData.
		/// </summary>
		IList<LoadStarContainer> m_Containers = null;
		
		
		public LoadStarMessage(byte[] rawMessageContent, LoadDataStatus loadDataStatus, ReaderStatusData readerData)
		{
			this.MetaData_SourceFileName = loadDataStatus.FileName;

			LinkedList<string> completelyUntrustedClientMessage = new LinkedList<string>();
			readerData.TopOfFile = string.Empty;
			int linesInTopOfFile = 0;
			readerData.TopOfErrorLog = string.Empty;
			using (MemoryStream memoryStream = new MemoryStream(rawMessageContent))
			{
				// The true argument lets a byte order mark choose the encoding.
				using (StreamReader streamReader = new StreamReader(memoryStream, true))
				{
					string line;
					while (null != (line = streamReader.ReadLine()))
					{
						completelyUntrustedClientMessage.AddLast(line);
						if (linesInTopOfFile < 8)
						{
							if (!readerData.TopOfFile.Equals(string.Empty))
								readerData.TopOfFile += Environment.NewLine;
							readerData.TopOfFile += line;
							++linesInTopOfFile;
						}
					}
				}
			}

			m_Containers = new List<LoadStarContainer>(completelyUntrustedClientMessage.Count);
			bool anyUsefulData = false;
			int errorLinesLogged = 0;
			foreach (string line in completelyUntrustedClientMessage)
			{
				LoadStarContainer container = new LoadStarContainer(line, loadDataStatus);
				if (container.MetaData_HasUsefulData)
					anyUsefulData = true;
				else if (errorLinesLogged < 5)
				{
					// Each entry starts with a line break, so once the header is prepended below,
					// a blank line follows it.
					readerData.TopOfErrorLog = readerData.TopOfErrorLog + Environment.NewLine + "Errors detected in following line";
					readerData.TopOfErrorLog = readerData.TopOfErrorLog + Environment.NewLine + "  " + line;
					readerData.TopOfErrorLog = readerData.TopOfErrorLog + Environment.NewLine + "Error description: " + container.MetaData_ParseLog;
					++errorLinesLogged;
				}
				m_Containers.Add(container);
			}
			if (!anyUsefulData)
				readerData.ContentButNoRecords = true;
			if (errorLinesLogged > 0)
				readerData.TopOfErrorLog = "Error when applying LoadStar reader to file" + Environment.NewLine + readerData.TopOfErrorLog;
		}

		[DataMember]
		public IList<LoadStarContainer> Containers
		{
			get
			{
				return this.m_Containers;
			}
		}

		[DataMember]
		public string MetaData_SourceFileName
		{
			get { return m_MetaData_SourceFileName; }
			private set { m_MetaData_SourceFileName = value; }
		}
	}
}
