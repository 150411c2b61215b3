using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valreren.Domain.DataInterChange.RDCcommon;

namespace Valreren.Domain.DataInterChange.RDCclient
{
    /// <summary>
    /// The RDC unit in demo mode: a small window whose check box connects and disconnects a
    /// simulated handheld. The unit keeps the last data file transferred to it and hands it back as
    /// its inspection file when it connects again. Closing the window only hides it; ForceClose
    /// closes it.
    /// </summary>
    public class RDCdemoSimulator : Form, IRDCunit
    {
        private readonly CheckBox m_Connected = new CheckBox();
        private RDCdataFileGeneric m_FileInUnit = null;
        private bool m_ForceClose = false;

        public RDCdemoSimulator()
        {
            Text = "RDC demo unit";
            ClientSize = new System.Drawing.Size(240, 60);
            m_Connected.Text = "RDC unit connected";
            m_Connected.AutoSize = true;
            m_Connected.Location = new System.Drawing.Point(12, 20);
            m_Connected.CheckedChanged += (s, e) =>
            {
                if (m_Connected.Checked) SimulateJustConnected();
                else OnConnectionChanged(false);
            };
            Controls.Add(m_Connected);
        }

        public bool IsActiveSyncAvailable
        {
            get { return true; }
        }

        public void StartCommunication()
        {
            OnConnectionChanged(m_Connected.Checked);
        }

        public void SimulateJustConnected()
        {
            OnConnectionChanged(true);
            if (RDCsoftwareVersionInfoChanged != null)
                RDCsoftwareVersionInfoChanged(this, new RDCsoftwareVersionEventArgs(RDCenums.RDCsoftwareVersionStatus.SWisOK, "Demo"));
            if (RDCdataFileRetrieveResult != null)
            {
                List<RDCdataFileGeneric> files = new List<RDCdataFileGeneric>();
                if (m_FileInUnit != null) files.Add(m_FileInUnit);
                RDCdataFileRetrieveResult(this, new RDCdataFileRetrieveResultEventArgs(
                    files.Count > 0 ? RDCenums.RDCdataFileRetrieveResult.FileRetrievedOK : RDCenums.RDCdataFileRetrieveResult.FileNotFound, files));
            }
        }

        private void OnConnectionChanged(bool connected)
        {
            if (RDCunitConnectionChanged != null)
                RDCunitConnectionChanged(this, new RDCconnectionChangedEventArgs(connected));
        }

        public bool TransferRDCsoftware()
        {
            if (RDCsoftwareTransferResult != null)
                RDCsoftwareTransferResult(this, new RDCsoftwareTransferResultEventArgs(RDCenums.RDCsoftwareTransferResult.SWtranferredOK));
            return true;
        }

        public bool TransferPreparedRDCdataFile(RDCdataFileGeneric newFile, bool isRDCplus, string alarmDefinitionsXmlPath,
            string alarmDefinitionsXsdPath, string alarmDefinitionsVerPath)
        {
            m_FileInUnit = newFile;
            if (RDCdataFileTransferResult != null)
                RDCdataFileTransferResult(this, new RDCdataFileTransferResultEventArgs(RDCenums.RDCdataFileTransferResult.FileTransferredOK));
            return true;
        }

        public bool DeleteDataFileFromRDC()
        {
            m_FileInUnit = null;
            return true;
        }

        public bool DeleteDataFileFromRDC(List<RDCignoredContainerRecord> files)
        {
            return DeleteDataFileFromRDC();
        }

        public void ForceClose()
        {
            m_ForceClose = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!m_ForceClose)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        public event EventHandler<RDCconnectionChangedEventArgs> RDCunitConnectionChanged;
        public event EventHandler<RDCsoftwareVersionEventArgs> RDCsoftwareVersionInfoChanged;
        public event EventHandler<RDCdataFileTransferResultEventArgs> RDCdataFileTransferResult;
        public event EventHandler<RDCdataFileRetrieveResultEventArgs> RDCdataFileRetrieveResult;
        public event EventHandler<RDCsoftwareTransferResultEventArgs> RDCsoftwareTransferResult;
    }
}
