/*
 * Defines the EventArgs classes that carry RDC outcomes to event handlers: connection changes,
 * unit software version status, data file transfer and retrieve results, and software transfer
 * results. Each constructor copies its arguments into public fields, which handlers can read and
 * also overwrite.
 */
using System;
using System.Collections.Generic;
using Valreren.Domain.DataInterChange.RdcPlusValrerenXmlFileLibrary;

namespace Valreren.Domain.DataInterChange.RDCcommon
{
    public class RDCconnectionChangedEventArgs : EventArgs
	{
		public bool IsConnected;

		public RDCconnectionChangedEventArgs(bool isConnected)
		{
			IsConnected = isConnected;
		}

	}

    public class RDCsoftwareVersionEventArgs : EventArgs
    {
        public RDCenums.RDCsoftwareVersionStatus RDCunitSWstatus;
        public string SoftwareVersion;
        /// <summary>
        /// IsRdcPlus and RdcPlusVersion are not set by the constructor; they stay false and the
        /// default FileFormatVersions value unless the sender assigns them after construction.
        /// </summary>
        public bool IsRdcPlus = false;
        public FileFormatVersions RdcPlusVersion = default(FileFormatVersions);

        public RDCsoftwareVersionEventArgs(RDCenums.RDCsoftwareVersionStatus unitSWstatus,
                    string SWversion)
        {
            RDCunitSWstatus = unitSWstatus;
            SoftwareVersion = SWversion;
        }
    }

    public class RDCdataFileTransferResultEventArgs : EventArgs
	{
		public RDCenums.RDCdataFileTransferResult Result;

		public RDCdataFileTransferResultEventArgs(RDCenums.RDCdataFileTransferResult result)
		{
			Result = result;
		}
	}

	public class RDCdataFileRetrieveResultEventArgs : EventArgs
	{
		public RDCenums.RDCdataFileRetrieveResult Result;
		/// <summary>
		/// The list reference is stored as passed, with no copy and no null check.
		/// </summary>
		public List<RDCdataFileGeneric> RetrievedDataFiles;

		public RDCdataFileRetrieveResultEventArgs(RDCenums.RDCdataFileRetrieveResult result,
			List<RDCdataFileGeneric> retrievedDataFiles)
		{
			Result = result;
			RetrievedDataFiles = retrievedDataFiles;
		}
	}


	public class RDCsoftwareTransferResultEventArgs : EventArgs
	{
		public RDCenums.RDCsoftwareTransferResult Result;

		public RDCsoftwareTransferResultEventArgs(RDCenums.RDCsoftwareTransferResult result)
		{
			Result = result;
		}
	}
}
