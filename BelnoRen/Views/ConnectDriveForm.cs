/*
 * Lets the user map a drive letter to a network share or unmap it, through the IBrowsable passed
 * to the constructor. On load it fills the drive letter combo and a domain list built from the
 * file system and DomainCollector, then calls UpdateUI. UpdateUI rebuilds the combo from the
 * pipe-separated entries of GetTotalDriveLetterList and sets the status label, share path and
 * credential fields from the selected entry. m_DriveSelectionChanged tells UpdateUI whether to
 * overwrite the path and credential fields, and is cleared after each call. Connect and disconnect
 * call the file system, refresh through UpdateUI, show a message box and close the form on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Valreren.Business.IBroker;
using Valreren.Translation;

namespace BelnoRen.Views
{
  public partial class ConnectDriveForm : ValrerenForm
  {
    /// <summary>
    /// Fallback index whenever the combo has no selection; on load it becomes the position of the
    /// start drive in the A: to Z: list, e.g. "D:" gives 3, or -1 if the letter is not found.
    /// </summary>
    private int m_StartIndex = 2;
    private IBrowsable m_FileSystem = null;
    private string m_SelectedStartDrive = null;
    /// <summary>
    /// Starts true so the first UpdateUI call fills the share path and credentials from the start
    /// drive.
    /// </summary>
    private bool m_DriveSelectionChanged = true;
    /// <summary>
    /// The first entry is empty so that no domain can be chosen; server names typed into the share
    /// path are appended later.
    /// </summary>
    private List<string> m_DomainProposals = new List<string>();

    public ConnectDriveForm(IBrowsable fileSystem, string selectedDrive)
    {
      m_FileSystem = fileSystem;
      // Keeps only the first character, uppercased, plus a colon, e.g. "d:\\data" becomes "D:"; an
      // empty string throws here.
      m_SelectedStartDrive = selectedDrive.Substring(0, 1).ToUpper() + ":";
      InitializeComponent();
    }

    private string GetUsernameToUse()
    {
      string usernameToUse = te_Username.Text;
      if (cb_Domain.Enabled && cb_Domain.SelectedItem != null && !String.IsNullOrEmpty(cb_Domain.SelectedItem.ToString()))
      {
        usernameToUse = cb_Domain.SelectedItem.ToString() + "\\" + te_Username.Text;
      }
      return usernameToUse;
    }
    private void but_Connect_Click(object sender, EventArgs e)
    {
      string errorMessage = "OK";

      this.Cursor = Cursors.WaitCursor;
      string username = "";
      string  password = "";
      // When credentials are unchecked, empty username and password are passed.
      if (cb_UseCredentials.Checked)
      {
        username = GetUsernameToUse();
        password = te_Password.Text;
      }
      bool connected = m_FileSystem.ConnectNetworkDrive(cbb_DriveLetter.SelectedItem.ToString(), te_SharePath.Text, username, password, out errorMessage);
      this.Cursor = Cursors.Arrow;

      // UpdateUI reloads the drive list so the reported result can be checked against the drive's
      // actual state.
      UpdateUI();
      bool stateIsOK = lbl_Status.Text == Translator.Translate("CONNECTED");
      if (connected)
      {
        string messageBoxText;
        if (stateIsOK)
        {
          // Substring(0, 2) takes the "X:" from combo text that may be followed by spaces and a
          // path.
          messageBoxText = Translator.Translate("Drive ") + cbb_DriveLetter.SelectedItem.ToString().Substring(0, 2) + Translator.Translate(" has successfully been connected.");
          System.Windows.Forms.MessageBox.Show(messageBoxText, Translator.Translate("Operation completed"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          // The call reported success but the drive is not READY, so the mapping is removed again
          // before the failure is shown.
          m_FileSystem.DisconnectNetworkDrive(cbb_DriveLetter.SelectedItem.ToString());
          UpdateUI();
          messageBoxText = Translator.Translate("Drive ") + cbb_DriveLetter.SelectedItem.ToString().Substring(0, 2) + Translator.Translate(" could not be connected.") + "\n\n" + Translator.Translate("Make sure that the network drive is available and\nyou use the proper credentials.");
          System.Windows.Forms.MessageBox.Show(messageBoxText, Translator.Translate("Operation failed"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show(errorMessage, Translator.Translate("Connection Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      // Closes only when the call succeeded and the status label shows connected, so the user can
      // retry otherwise.
      if (connected && stateIsOK) Close();
    }
    private void but_Disconnect_Click(object sender, EventArgs e)
    {
      // Passes the combo text as displayed, e.g. "E:    \\\\srv\\share", not just the letter.
      bool disconnected = m_FileSystem.DisconnectNetworkDrive(cbb_DriveLetter.SelectedItem.ToString());
      UpdateUI();
      string messageBoxText;
      string caption;
      if (disconnected)
      {
        caption = Translator.Translate("Operation completed");
        messageBoxText = Translator.Translate("Drive ") + cbb_DriveLetter.SelectedItem.ToString().Substring(0, 2) + Translator.Translate(" has been disconnected.");
      }
      else
      {
        caption = Translator.Translate("Operation failed");
        messageBoxText = Translator.Translate("Could not disconnect drive ") + cbb_DriveLetter.SelectedItem.ToString().Substring(0, 2);

      }
      System.Windows.Forms.MessageBox.Show(messageBoxText, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      if (disconnected) Close();
    }
    private void but_Close_Click(object sender, EventArgs e)
    {
      this.Close();
    }
    private void ConnectDriveForm_Load(object sender, EventArgs e)
    {
      // Temporary list used only to find the start index; UpdateUI replaces these items with the
      // file system's entries.
      List<string> driveLetterProposal = new List<string>()
      {
        "A:", "B:", "C:", "D:", "E:", "F:", "G:", "H:", "I:",
        "J:", "K:", "L:", "M:", "N:", "O:", "P:", "Q:", "R:",
        "S:", "T:", "U:", "V:", "W:", "X:", "Y:", "Z:"
      };
      cbb_DriveLetter.Properties.Items.AddRange(driveLetterProposal);
      m_StartIndex = driveLetterProposal.IndexOf(m_SelectedStartDrive.ToUpper());
      cbb_DriveLetter.SelectedIndex = m_StartIndex;

      m_DomainProposals.Add("");
      // Order is empty entry, file system domains, then proposals not already present, so
      // duplicates are skipped.
      m_DomainProposals.AddRange(m_FileSystem.GetDomainList(true, true));
      string[] addDomains = Valreren.Utilities.DomainCollector.GetDomainProposals(true, true);
      foreach (string addDomain in addDomains)
      {
        if (!m_DomainProposals.Contains(addDomain)) m_DomainProposals.Add(addDomain);
      }
      cb_Domain.DataSource = m_DomainProposals;

      UpdateUI();
    }

    private void cbb_DriveLetter_SelectedIndexChanged(object sender, EventArgs e)
    {
      m_DriveSelectionChanged = true;
      UpdateUI();
    }
    /// <summary>
    /// Entries look like letter|type|state|path|user|password. The display text is the letter plus
    /// the path when there are four or more tokens, otherwise plus the type unless VACANT, e.g.
    /// "C:|Fixed|READY" gives "C:    Fixed". At least two tokens are expected.
    /// </summary>
    private string GetDriveLetterString(string EncodedDriveString)
    {
      string[] tokens = EncodedDriveString.Split('|');
      string driveLetter = tokens[0];
      if (tokens.Length >= 4)
        driveLetter += "    " + tokens[3];
      else if (tokens[1] != "VACANT")
        driveLetter += "    " + tokens[1];
      return driveLetter;
    }

    private void UpdateUI()
    {

      // Remembers the selection before the items are cleared so the same position is selected
      // after the rebuild.
      int selectedIndex = cbb_DriveLetter.SelectedIndex;
      if (selectedIndex < 0) selectedIndex = m_StartIndex;

      //collect current drive letters for combobox
      string[] driveLetters = m_FileSystem.GetTotalDriveLetterList();
      List<string> letterList = new List<string>();
      Dictionary<string, string> driveInfo = new Dictionary<string, string>();
      foreach (string driveString in driveLetters)
      {
        letterList.Add(GetDriveLetterString(driveString));
        // Keyed by the two-character letter; a later entry with the same letter overwrites an
        // earlier one.
        driveInfo[driveString.Substring(0, 2)] = driveString;
      }
      //update the display
      cbb_DriveLetter.SelectedIndexChanged -= cbb_DriveLetter_SelectedIndexChanged;
      cbb_DriveLetter.Properties.Items.Clear();
      cbb_DriveLetter.Properties.Items.AddRange(letterList);
      cbb_DriveLetter.SelectedIndex = selectedIndex;
      cbb_DriveLetter.SelectedIndexChanged += cbb_DriveLetter_SelectedIndexChanged;

      string driveStatusValue = driveInfo[cbb_DriveLetter.SelectedItem.ToString().Substring(0, 2)];
      string[] statusTokens = driveStatusValue.Split('|');
      string driveType = statusTokens[1];
      bool driveReady = false;
      // Missing tokens leave the defaults: not ready, empty path, user and password.
      if (statusTokens.Length >= 3)
        driveReady = statusTokens[2] == "READY";
      string drivePath = "";
      if (statusTokens.Length >= 4)
        drivePath = statusTokens[3];
      string userName = "";
      if (statusTokens.Length >= 5)
        userName = statusTokens[4];
      string password = "";
      if (statusTokens.Length >= 6)
        password = statusTokens[5];

      lab_DriveType.Text = "";

      // The type token is compared to the enum name, "Network".
      if (driveType == DriveType.Network.ToString())
      {
        if (driveReady)
        {
          lbl_Status.Text = Translator.Translate("CONNECTED");
          lbl_Status.ForeColor = Color.ForestGreen;
        }
        else
        {
          lbl_Status.Text = Translator.Translate("DISCONNECTED");
          lbl_Status.ForeColor = Color.DarkRed;
        }
      }
      else
      {
        if (driveType == "VACANT")
        {
          lbl_Status.Text = Translator.Translate("VACANT");
          lbl_Status.ForeColor = Color.DarkBlue;
        }
        else
        {
          if (driveReady)
          {
            lbl_Status.Text = Translator.Translate("READY");
            lbl_Status.ForeColor = Color.ForestGreen;
          }
          else
          {
            lbl_Status.Text = Translator.Translate("NOT READY");
            lbl_Status.ForeColor = Color.DarkRed;
          }
        }

      }
      // Path and credentials are reset only on a new selection, so text the user typed survives
      // refreshes after connect or disconnect.
      if (m_DriveSelectionChanged)
      {
        if (driveType == "VACANT")
        {
          te_SharePath.Enabled = true;
          te_SharePath.Text = "";
        }
        else
        {
          if (driveType == DriveType.Network.ToString())
          {
            te_SharePath.Enabled = true;
            te_SharePath.Text = drivePath;

          }
          else
          {
            te_SharePath.Enabled = false;
            te_SharePath.Text = "";
          }
        }
      }
      cb_UseCredentials.Enabled = te_SharePath.Text.Length > 0;
      if (m_DriveSelectionChanged)
      {
        // Credentials start checked only when the entry carries a non-empty password.
        cb_UseCredentials.Checked = password != "";
        te_Username.Text = userName;
        te_Password.Text = password;
      }
      groupBox1.Enabled = cb_UseCredentials.Checked;
      but_Connect.Enabled = te_SharePath.Text.Length > 0;
      but_Disconnect.Enabled = te_SharePath.Text.Length > 0;

      m_DriveSelectionChanged = false;
    }

    /// <summary>
    /// Applies the same enabling rule as UpdateUI while the user types.
    /// </summary>
    private void te_SharePath_EditValueChanged(object sender, EventArgs e)
    {
      but_Connect.Enabled = te_SharePath.Text.Length > 0;
      but_Disconnect.Enabled = te_SharePath.Text.Length > 0;
      cb_UseCredentials.Enabled = te_SharePath.Text.Length > 0;
    }
    private void cb_UseCredentials_CheckedChanged(object sender, EventArgs e)
    {
      groupBox1.Enabled = cb_UseCredentials.Checked;
    }
    /// <summary>
    /// A username already containing "\\" or "@" carries its own domain, so the domain combo is
    /// disabled and GetUsernameToUse ignores it.
    /// </summary>
    private void te_Username_EditValueChanged(object sender, EventArgs e)
    {
      string username = te_Username.Text;
      bool usernameHasDomall = (username.Contains("\\") || username.Contains("@"));
      cb_Domain.Enabled = !usernameHasDomall;
    }
    /// <summary>
    /// Takes the server name from a UNC path, e.g. "\\\\fileserver\\docs" gives "fileserver", and
    /// adds it to the domain proposals; nothing happens unless a backslash follows the server name.
    /// </summary>
    private void te_SharePath_Leave(object sender, EventArgs e)
    {
      const string CROOK = "\\\\";
      string sharePath = te_SharePath.Text;
      if (sharePath.Contains(CROOK))
      {
        sharePath = sharePath.Substring(sharePath.IndexOf(CROOK) + 2);
        if (sharePath.Contains("\\"))
        {
          sharePath = sharePath.Substring(0, sharePath.IndexOf("\\"));
          int pos = cb_Domain.SelectedIndex;
          // The data source is detached and reattached because a List<string> raises no change
          // notifications, so the combo would not show the new item otherwise; the earlier index
          // is then restored.
          cb_Domain.DataSource = null;
          if (!m_DomainProposals.Contains(sharePath)) m_DomainProposals.Add(sharePath);
          cb_Domain.DataSource = m_DomainProposals;
          cb_Domain.Refresh();
          cb_Domain.SelectedIndex = pos;
        }
      }
    }
  }
}
