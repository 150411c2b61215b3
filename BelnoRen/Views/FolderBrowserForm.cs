/*
 * Runs a modal dialog that lets the user pick a folder, and optionally a file, on the main PC
 * through the FileSystem service held in the parameters, and optionally define a share and Windows
 * user for that folder. Loading fills a tree with the allowed drives and walks the start drive
 * down to the start path; every other level is fetched lazily by addLevel, which always loads one
 * level ahead of what is visible. OK validates the path, logs one event per changed value, hands
 * all committed values to the Setter delegate and rolls them back if it fails. On success it sets
 * m_SelectionCompleted and closes, after which the Get methods return the results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Valreren.Domain.LoadData.GenericCsvReader;
using Valreren.Domain.TechnicalServices.ActionsGeneral;
using Valreren.Domain.TechnicalServices.RcEventLog;
using Valreren.Domain.TechnicalServices.UserTasksClient;
using Valreren.Foundation.DigitalAndAnalogIO;
using Valreren.Foundation.LogHandling.SimpleLogger;
using Valreren.Foundation.TimeHandling;
using Valreren.Foundation.UserAuthenticationCommon;
using Valreren.Foundation.UserAuthenticationMonitor;
using Valreren.Graphics;
using Valreren.Remoting.Configuration;
using Valreren.Translation;
using BelnoRen;
using ValrerenWaitForm;
using Valreren.Business.IBroker;

namespace BelnoRen.Views
{
	public class FolderBrowserForm : ValrerenForm
	{
        #region Private Consts

        // Constants representing some of the icons of the system image list
        private const int SI_UNKNOWN = 0;
        /// <summary>
        /// Passed as the icon index to ExtractIconEx on shell32.dll in GetIcon, one per image key
        /// registered in the Load handler.
        /// </summary>
        private const int SI_DEF_DOCUMENT = 1;
        private const int SI_FOLDER_CLOSED = 3;
        private const int SI_FOLDER_OPEN = 4;
        private const Int32 SI_HDD = 8;

        /// <summary>
        /// These keys name the images in the tree's ImageList and are also the nodes' ImageKey
        /// values; addLevel and the tree handlers compare ImageKey with them to tell drive, folder
        /// and file nodes apart, so the image key doubles as the node type.
        /// </summary>
        private const string KEY_FILE = "file";
        private const string KEY_DOCUMENT = "document";
        private const string KEY_FOLDER_CLOSED = "folder_closed";
        private const string KEY_FOLDER_OPEN = "folder_open";
        private const string KEY_HARD_DRIVE = "hard drive";

        #endregion Private Consts
        /// <summary>
        /// GetIcon asks this for a single icon and uses only the small icon handle it returns.
        /// </summary>
        [DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal static extern int ExtractIconEx
            (string stExeFileName, int nIconIndex, ref IntPtr phiconLarge, ref IntPtr phiconSmall, int nIcons);

        #region ShowWaitWindow

        protected override WaitFormOptions ShowWaitWindow()
        {
            return WaitFormOptions.Always;
        }

        protected override string WaitFormTitle()
        {
            return Translator.Translate("Please wait, maybe 1-2 minutes");
        }
        #endregion /ShowWaitWindow

        #region Private Members

        /// <summary>
        /// Supplies the FileSystem service, start folder and file, behaviour flags, user action
        /// IDs, the event log broker and the Validator and Setter delegates; set once in the
        /// constructor.
        /// </summary>
        private readonly FolderBrowserParameters m_Parms;

        /// <summary>
        /// Set by UpdatesharingFields from the server's share info for the folder in the text box;
        /// GetShareData hands out share data only while this is true.
        /// </summary>
        private bool m_ShareIsDefined = false;
        /// <summary>
        /// Becomes true only in but_OK_Click after every check has passed, or the user accepted
        /// anyway, and the Setter step succeeded or was not configured; until then the Get methods
        /// return empty strings.
        /// </summary>
        private bool m_SelectionCompleted = false;
        private bool m_SelectionIsFolder = true;

        /// <summary>
        /// Committed selection: seeded from the start values in the Load handler, compared with the
        /// text boxes on OK to detect a change, and restored from saved copies if the Setter fails.
        /// </summary>
        private string m_SelectedFolder;
        private string m_SelectedFile;

        /// <summary>
        /// Share state last read from the server in UpdatesharingFields, or last committed on OK;
        /// the pair is compared with the share fields to decide whether a share change must be
        /// logged.
        /// </summary>
        private string m_ShareName;
        private string m_WindowsUser;

        private string m_AddedUserName;
        private string m_AddedUserPassword;

        /// <summary>
        /// Two-character drive prefixes such as "C:", rebuilt by every Refill and checked by OK
        /// when RestrictToFixedDrives is set.
        /// </summary>
        private List<string> m_AllowedDrives = new List<string>();

        #endregion /Private Members

        #region Controls

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TextBox tb_SelectedFolder;
        private DevExpress.XtraEditors.SimpleButton but_Cancel;
        private DevExpress.XtraEditors.SimpleButton but_OK;
        private DevExpress.XtraEditors.LabelControl lbl_TreeViewCaption;
        private DevExpress.XtraEditors.LabelControl lbl_SelectedFolder;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton but_AddNetworkDrive;
        private System.Windows.Forms.TextBox tb_SelectedFile;
        private DevExpress.XtraEditors.LabelControl lbl_SelectedFile;
        private DevExpress.XtraEditors.LabelControl lbl_ShareName;
        private System.Windows.Forms.TextBox tb_ShareName;
        private DevExpress.XtraEditors.LabelControl lbl_ShareUser;
        private DevExpress.XtraEditors.ComboBoxEdit cmbShareUser;
        private DevExpress.XtraEditors.SimpleButton butAddUser;
        private DevExpress.XtraEditors.LabelControl lblMapGuideNote;

        #endregion /Controls

        #region Public Methods

        /// <summary>
        /// Only stores the parameters and builds the controls; all loading from the server happens
        /// in the Load handler.
        /// </summary>
        public FolderBrowserForm(FolderBrowserParameters parms)
		{

            m_Parms = parms;

			InitializeComponent();

		}

        #endregion /Public Methods

        #region Private Methods

        /// <summary>
        /// Adds the start folder's drive and walks down the start path one component at a time,
        /// loading the current node's children and grandchildren before looking up the next
        /// component by node key. Example: "D:\Data\Logs" splits into "D:", "Data", "Logs"; the
        /// loop loads "D:\", moves to the child keyed "Data", loads it and moves to "Logs". tnOK
        /// keeps the deepest node found; once a component is missing, tn is null and the remaining
        /// steps do nothing.
        /// </summary>
        private void AddCurrentSelection()
        {
            string startPath = "";
            // With files included and a start file given, the walk continues to the file node
            // itself.
            if ((m_Parms.IncludeFiles) && (m_Parms.StartFile.Length > 0))
                startPath = System.IO.Path.Combine(m_Parms.StartFolder, m_Parms.StartFile);
            else
                startPath = m_Parms.StartFolder;

            string[] startSplit = startPath.Split('\\');

            string rootPath = startSplit[0] + "\\";

            TreeNode tn, tnOK = treeView1.Nodes.Add(rootPath, rootPath);
            tnOK.Tag = rootPath;
            tnOK.ImageKey = KEY_HARD_DRIVE;
            tnOK.SelectedImageKey = KEY_HARD_DRIVE;

            tn = tnOK;

            for (int i = 1; i < startSplit.Length; i++)
            {
                if (tn != null)
                {
                    addLevel(tn);
                    foreach (TreeNode subNode in tn.Nodes)
                        addLevel(subNode);

                    tn = tn.Nodes[startSplit[i]];
                    if (tn != null)
                        tnOK = tn;
                }
            }


            string pathToMatch;
            // The text boxes are compared here rather than the start parameters, so the deepest
            // node found is selected only when its full path equals the currently shown selection,
            // ignoring case.
            if ((m_Parms.IncludeFiles) && (tb_SelectedFile.Text.Length > 0))
                pathToMatch = System.IO.Path.Combine(tb_SelectedFolder.Text, tb_SelectedFile.Text);
            else
                pathToMatch = tb_SelectedFolder.Text;

            if (tnOK.Tag.ToString().ToUpper() == pathToMatch.ToUpper())
                treeView1.SelectedNode = tnOK;
        }

        /// <summary>
        /// Rebuilds the drive list and the whole tree, so any expansion state is discarded.
        /// </summary>
        private void Refill()
        {
            m_AllowedDrives.Clear();
            string[] driveLetterList = m_Parms.FileSystem.GetTotalDriveLetterList();

            // Get list of allowed drives:
            foreach (string s in driveLetterList)
            {
                // Entries are matched by text markers: a drive is kept when it is not vacant or
                // reserved, carries "|READY" and, if restricted, contains the name of
                // DriveType.Fixed, "Fixed"; only its first two characters are stored.
                if (!s.Contains("VACANT") && !s.Contains("RESERVED"))
                {
                    if (!m_Parms.RestrictToFixedDrives || (m_Parms.RestrictToFixedDrives && s.Contains(DriveType.Fixed.ToString())))
                        if (s.Contains("|READY"))
                            m_AllowedDrives.Add(s.Substring(0, 2));
                }
            }

            treeView1.Nodes.Clear();
            
            // The drive of the start folder is added in method AddCurrentSelection(),
            // so we get the correct level for choosing a new folder.
            
            foreach (string s in m_AllowedDrives)
            {
                // Only the drive whose prefix equals the upper-cased start folder prefix is
                // expanded down to the start path; every other drive gets just its first level so
                // the expand glyph shows.
                if (s == m_Parms.StartFolder.Substring(0, 2).ToUpper())
                    AddCurrentSelection();
                else
                {
                    string drive = s + "\\";
                    TreeNode tn = treeView1.Nodes.Add(drive, drive);
                    tn.Tag = drive;
                    tn.ImageKey = KEY_HARD_DRIVE;
                    tn.SelectedImageKey = KEY_HARD_DRIVE;

                    // Try adding a sublevel :
                    addLevel(tn);
                }

            }
        }

        /// <summary>
        /// Visibility applies to the labels and the inputs, the enabled state only to the inputs
        /// and the user button.
        /// </summary>
        private void SetShareFieldsAvailibility(bool visible, bool enabled)
        {
            lbl_ShareName.Visible = visible;
            lbl_ShareUser.Visible = visible;
            tb_ShareName.Visible = visible;
            cmbShareUser.Visible = visible;
            butAddUser.Visible = visible;

            tb_ShareName.Enabled = enabled;
            cmbShareUser.Enabled = enabled;
            butAddUser.Enabled = enabled;
        }

        /// <summary>
        /// Sets captions, seeds the text boxes and committed values from the start parameters,
        /// prepares the share fields and images, fills the tree and only then attaches the tree
        /// handlers. AfterSelect is attached later in the Shown handler, so the selection made by
        /// AddCurrentSelection during Refill does not rewrite the text boxes or query share info.
        /// </summary>
        private void FolderBrowserForm_Load(object sender, EventArgs e)
		{
            if (m_Parms.IncludeFiles)
            {
                this.Text = Translator.Translate("Choose a file (or a folder) on the main PC");
                lbl_TreeViewCaption.Text = Translator.Translate("Please choose a file or a folder on the server machine:");
            }
            else
            {
                this.Text = Translator.Translate("Choose a folder on the main PC");
                lbl_TreeViewCaption.Text = Translator.Translate("Please choose a folder on the main PC's disk:");
                lbl_SelectedFile.Visible = false;
                tb_SelectedFile.Visible = false;
            }

            tb_SelectedFolder.Text = m_Parms.StartFolder;
            m_SelectedFolder = m_Parms.StartFolder;

            tb_SelectedFile.Text = m_Parms.StartFile;
            m_SelectedFile = m_Parms.StartFile;

            // With sharing requested, the first call loads the Windows user list as well as the
            // share state; otherwise the share controls are hidden and stay disabled.
            if (m_Parms.ShareIfLocal)
                UpdatesharingFields(true, false);
            else
                SetShareFieldsAvailibility(false, false);


            ImageList imageList = new ImageList();
            imageList.Images.Add(KEY_FILE, GetIcon(SI_UNKNOWN));
            imageList.Images.Add(KEY_DOCUMENT, GetIcon(SI_DEF_DOCUMENT));
            imageList.Images.Add(KEY_FOLDER_CLOSED, GetIcon(SI_FOLDER_CLOSED));
            imageList.Images.Add(KEY_FOLDER_OPEN, GetIcon(SI_FOLDER_OPEN));
            imageList.Images.Add(KEY_HARD_DRIVE, GetIcon(SI_HDD));

            treeView1.ImageList = imageList;

            // Fill tree:
            Refill();

			treeView1.BeforeExpand += new TreeViewCancelEventHandler(treeView1_BeforeExpand);
			treeView1.BeforeCollapse += new TreeViewCancelEventHandler(treeView1_BeforeCollapse);
            treeView1.MouseDoubleClick += new MouseEventHandler(treeView1_MouseDoubleClick);

			FormClosing += new FormClosingEventHandler(FolderBrowserForm_FormClosing);

		}

        /// <summary>
        /// Either flag reloads the Windows user combo from the server, keeping the previous
        /// selection when it is still listed; a null list hides the share fields. Then the share
        /// state for the folder in the text box is read, with three outcomes: the query fails, so
        /// the fields are cleared and disabled; it succeeds without a share, so they are cleared
        /// but enabled so one can be defined; or a share exists, so they are filled and enabled. An
        /// empty folder text leaves the stored share values untouched and disables the fields.
        /// </summary>
        private void UpdatesharingFields(bool firstTime, bool usersOnly)
        {
            // Get all windows users:
            if (firstTime || usersOnly)
            {
                string loggaID = string.Empty;
                List<string> allWinUsers = m_Parms.FileSystem.GetMainPcWindowsUsers(ref loggaID);

                if (allWinUsers == null)
                    SetShareFieldsAvailibility(false, false);
                else
                {
                    // Remember selected item from before update
                    object oldSel = null;
                    if (cmbShareUser.SelectedIndex >= 0)
                        oldSel = cmbShareUser.SelectedItem;

                    // Fill the combo anew
                    cmbShareUser.Properties.Items.Clear();
                    foreach (string s in allWinUsers)
                        cmbShareUser.Properties.Items.Add(s);

                    // Select old item if possible:
                    if (oldSel != null)
                        cmbShareUser.SelectedItem = oldSel;
                }
            }

            // Get share-status for folder :
            bool sharingEnabled = false;
            if (!string.IsNullOrEmpty(tb_SelectedFolder.Text.Trim()))
            {
                bool shareDefinedTemp = false;
                string shareNameTemp = string.Empty;
                string windowsUserTemp = string.Empty;
                // Results go to temporaries first, so a failed query cannot leave half-updated
                // share fields.
                bool okShare = m_Parms.FileSystem.GetShareInfoForFolder(tb_SelectedFolder.Text, ref shareDefinedTemp, ref shareNameTemp, ref windowsUserTemp);
                if (okShare)
                {
                    m_ShareIsDefined = shareDefinedTemp;
                    m_ShareName = shareNameTemp;
                    m_WindowsUser = windowsUserTemp;
                }
                else
                {
                    m_ShareIsDefined = false;
                    m_ShareName = string.Empty;
                    m_WindowsUser = string.Empty;
                }

                // Update editing of share fields:
                if (okShare && shareDefinedTemp)
                {
                    sharingEnabled = true;
                    tb_ShareName.Text = shareNameTemp;
                    cmbShareUser.SelectedItem = windowsUserTemp;
                    m_ShareIsDefined = true;
                }
                else
                {
                    sharingEnabled = okShare;
                    tb_ShareName.Text = string.Empty;
                    cmbShareUser.SelectedIndex = -1;
                    m_ShareIsDefined = false;
                }
            }

            SetShareFieldsAvailibility(true, sharingEnabled);

            // Update create/edit user-button:
            if (string.IsNullOrEmpty(m_Parms.SystemSettings.ValrerenDefinedUser.ValrerenDefinedUserName))
                butAddUser.Text = Translator.Translate("Add user");
            else
                butAddUser.Text = Translator.Translate("Edit user");
        }

        /// <summary>
        /// Replaces a drive or folder node's children with one BrowseFolder call on its Tag, which
        /// holds the full path, using the parameters' file mask; folders come first, then files.
        /// File nodes are left without children. Each child is keyed by its last path component,
        /// which lets AddCurrentSelection and the new-folder handler look children up by name. A
        /// failed browse leaves the node empty.
        /// </summary>
        private void addLevel(TreeNode tn)
        {
            tn.Nodes.Clear();
            if ((tn.ImageKey == KEY_FOLDER_CLOSED) || (tn.ImageKey == KEY_FOLDER_OPEN) || (tn.ImageKey == KEY_HARD_DRIVE))
            {
                BrowseResult br = GetFolders((string)(tn.Tag), m_Parms.FileMask);
                if (br != null)
                {
                    TreeNode tnSub;
                    if (br.Folders != null)
                    {
                        foreach (string s in br.Folders)
                        {
                            tnSub = tn.Nodes.Add(System.IO.Path.GetFileName(s), System.IO.Path.GetFileName(s));
                            tnSub.Tag = s;
                            tnSub.ImageKey = KEY_FOLDER_CLOSED;
                            tnSub.SelectedImageKey = KEY_FOLDER_CLOSED;
                        }
                    }

                    if (br.Files != null)
                    {
                        foreach (string s in br.Files)
                        {
                            tnSub = tn.Nodes.Add(System.IO.Path.GetFileName(s), System.IO.Path.GetFileName(s));
                            tnSub.Tag = s;
                            tnSub.ImageKey = KEY_DOCUMENT;
                            tnSub.SelectedImageKey = KEY_DOCUMENT;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the small icon at the given index, or null when the extracted handle is zero.
        /// </summary>
        private static Icon GetIcon(int whichIcon)
        {
            Icon icon = null;

            IntPtr phiconLarge = new IntPtr(0);
            IntPtr phiconSmall = new IntPtr(1);
            ExtractIconEx("shell32.dll", whichIcon, ref phiconLarge, ref phiconSmall, 1);
            if (phiconSmall != IntPtr.Zero)
            {
                icon = Icon.FromHandle(phiconSmall);
            }
            return icon;
        }

        /// <summary>
        /// Any exception from the service turns into null, which addLevel treats as a node with no
        /// children.
        /// </summary>
        private BrowseResult GetFolders(string rootFolder, string fileMask)
        {
            BrowseResult toReturn = null;
            try
            {
                toReturn = m_Parms.FileSystem.BrowseFolder(rootFolder, fileMask);
            }
            catch
            { // Nothing to do here :)
            }

            return toReturn;
        }


		/// <summary>
		/// Detaches every handler attached in the Load and Shown handlers, this one included;
		/// removal with a new delegate instance works because delegates compare equal by target and
		/// method.
		/// </summary>
		private void FolderBrowserForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			treeView1.AfterSelect -= new TreeViewEventHandler(treeView1_AfterSelect);
			treeView1.BeforeExpand -= new TreeViewCancelEventHandler(treeView1_BeforeExpand);
			treeView1.BeforeCollapse -= new TreeViewCancelEventHandler(treeView1_BeforeCollapse);
            treeView1.MouseDoubleClick -= new MouseEventHandler(treeView1_MouseDoubleClick);
			FormClosing -= new FormClosingEventHandler(FolderBrowserForm_FormClosing);
		}

        #endregion /Private Methods

        #region Event handling methods


        /// <summary>
        /// A double-click anywhere in the tree runs the full OK validation and apply path.
        /// </summary>
        void treeView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            but_OK_Click(sender, e);
        }

        /// <summary>
        /// Only the normal image is reset here; the selected image is chosen in the AfterSelect
        /// handler.
        /// </summary>
        private static void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.ImageKey == KEY_FOLDER_OPEN)
                e.Node.ImageKey = KEY_FOLDER_CLOSED;
        }

        /// <summary>
        /// The expanding node's children were loaded when it was itself a grandchild, so this step
        /// loads the next level for each child, letting the newly visible children show an expand
        /// glyph when they have content.
        /// </summary>
        void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node == null)
                return;

            WaitForm.Show(Translator.Translate("Retrieving server data..."), true);
            
            // We may do consecutive expansions that lead to nodes on the server machine, that have many(!)
            // sub folders and files, so prefer waiting to being able to work in the meantime:
            this.Enabled = false;

            foreach (TreeNode tn in e.Node.Nodes)
                addLevel(tn);

            if (e.Node.ImageKey == KEY_FOLDER_CLOSED)
                e.Node.ImageKey = KEY_FOLDER_OPEN;

            this.Enabled = true;

            WaitForm.Close();
        }

        /// <summary>
        /// Updates the selected image to match the expansion state, then copies the selection into
        /// the text boxes: a drive or folder node puts its Tag path in the folder box and leaves
        /// the file box as it was, while a file node splits its Tag, e.g. "D:\Data\a.csv" into
        /// "D:\Data" and "a.csv". With sharing requested, both cases reread the share state for the
        /// new folder.
        /// </summary>
        void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if ((e.Node.ImageKey == KEY_FOLDER_OPEN) || (e.Node.ImageKey == KEY_FOLDER_CLOSED))
            {
                if (e.Node.IsExpanded)
                    e.Node.SelectedImageKey = KEY_FOLDER_OPEN;
                else
                {
                    e.Node.SelectedImageKey = KEY_FOLDER_CLOSED;
                }
            }

            if ((e.Node.ImageKey == KEY_FOLDER_OPEN) || (e.Node.ImageKey == KEY_FOLDER_CLOSED) || e.Node.ImageKey == KEY_HARD_DRIVE)
            {
                string selectedFolder = e.Node.Tag as string;
                m_SelectionIsFolder = true;
                tb_SelectedFolder.Text = selectedFolder;

                // Update enabled status for share fields:
                if (m_Parms.ShareIfLocal)
                {
                    WaitForm.Show(Translator.Translate("Updating..."), true);
                    UpdatesharingFields(false, false);
                    WaitForm.Close();
                }
            }
            else if (e.Node.ImageKey == KEY_DOCUMENT)
            {
                string selectedFolder = System.IO.Path.GetDirectoryName(e.Node.Tag as string);
                string fileName = System.IO.Path.GetFileName(e.Node.Tag as string);

                m_SelectionIsFolder = false;
                tb_SelectedFolder.Text = selectedFolder;
                tb_SelectedFile.Text = fileName;

                // Update enabled status for share fields:
                if (m_Parms.ShareIfLocal)
                {
                    WaitForm.Show(Translator.Translate("Updating..."), true);
                    UpdatesharingFields(false, false);
                    WaitForm.Close();
                }
            }

        }

        /// <summary>
        /// Validates the typed selection in order: path syntax, allowed drive, file name, readiness
        /// and access rights through the service, then the optional Validator. On failure the
        /// dialog either refuses or asks whether to continue. Only then does it commit changes and
        /// close.
        /// </summary>
        private void but_OK_Click(object sender, EventArgs e)
        {
            string errorDescription = "OK";
            bool status = true;
            string folderName = null;
            string fileName = null;
            DriveInfo dInf = null;

            // Get drive name :
            try
            {
                folderName = tb_SelectedFolder.Text.Trim();

                // Directory.Exists and File.Exists check the file system of the machine running
                // this form, not the FileSystem service; when the folder box names an existing
                // file, it is split into folder and file box.
                if (!Directory.Exists(folderName) && File.Exists(folderName))
                {
                    folderName = Path.GetDirectoryName(tb_SelectedFolder.Text.Trim());
                    string f = Path.GetFileName(tb_SelectedFolder.Text.Trim());
                    tb_SelectedFile.Text = f;
                }

                dInf = new DriveInfo(Directory.GetDirectoryRoot(folderName));
            }
            catch (Exception)
            {
                errorDescription = "Path is illegal.";
                status = false;
            }

            // Test if drive is allowed drive :
            if (status && m_Parms.RestrictToFixedDrives && !m_AllowedDrives.Contains(folderName.Substring(0, 2)))
            {
                string msg = Translator.Translate("The path is not usable due to the following reason:") +
                    "\n\n" + "\"" + Translator.Translate("You must choose a folder on a fixed drive") + "\"";

                MessageBox.Show(msg, Translator.Translate("Unusable path:"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // Get file name :
                if (status && m_Parms.IncludeFiles)
                {
                    try
                    {
                        // GetFileName drops any directory part typed into the file box, e.g.
                        // "sub\a.csv" becomes "a.csv".
                        fileName = Path.GetFileName(tb_SelectedFile.Text.Trim());
                    }
                    catch (Exception)
                    {
                        errorDescription = "File is illegal.";
                        status = false;
                    }
                }

                // Test if drive is ready and has the needed access rights :
                if (status)
                {
                    // Checked through the service with a two-second timeout; errorDescription is
                    // overwritten with the service's reason.
                    status = m_Parms.FileSystem.ReadyForUse(folderName, m_Parms.NeedReadAccess, m_Parms.NeedWriteAccess, new TimeSpan(0, 0, 2), out errorDescription);
                }

                // Test delegate status :
                if (status && m_Parms.Validator != null)
                    status = m_Parms.Validator(folderName, out errorDescription);

                // RequireChosenFolderToExist makes any failure final; otherwise a Yes/No question
                // with No as default lets the user continue, and Yes turns status back to true.
                if (!status)
                {
                    if (m_Parms.RequireChosenFolderToExist)
                    {
                        string msgError = Translator.Translate("The path is not usable due to the following reason:") + "\n\n" + "\"" + errorDescription + "\"";
                        MessageBox.Show(msgError, Translator.Translate("Unusable path:"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        string msgQ = Translator.Translate("The path is not usable due to the following reason:") + "\n\n" + "\"" + errorDescription + "\"" + "\n\n" + Translator.Translate("Do you want to use your selection anyway?");

                        DialogResult res = MessageBox.Show(msgQ, Translator.Translate("Unusable path:"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                        status = (res == DialogResult.Yes);
                    }
                }

                // Get share name :
                string shareName = tb_ShareName.Text.Trim();

                // If we want a share but no share name is given, we reset selected item for cmbShareUser and thereby show
                // a requirement:
                if (status && m_Parms.ShareIfLocal && shareName.Equals(string.Empty))
                    cmbShareUser.SelectedIndex = -1;

                #region apply
                // Without a Setter the selection is only recorded and the dialog closes. With one,
                // each changed value is logged with its new and old value under the matching
                // action ID from the parameters, then committed; the saved copies allow a rollback
                // if the Setter fails.
                if (status)
                {
                    if (m_Parms.Setter != null)
                    {
                        WaitForm.Show(Translator.Translate("Applying changes"), true);

                        bool changed = false;
                        bool doMoveFiles = false;

                        RcUserAction ua;
                        string desc;
                        string permGroup;

                        string oldFolder = m_SelectedFolder;
                        string oldFile = m_SelectedFile;
                        string oldShareName = m_ShareName;
                        string oldWindowsUser = m_WindowsUser;

                        // Ordinal, case-sensitive comparison: "d:\data" against "D:\Data" counts
                        // as a change and is logged.
                        if (m_SelectedFolder == null || (!m_SelectedFolder.Equals(folderName)))
                        {
                            ua = RcUserActions.TheInstance.GetUserActionByID(m_Parms.FolderChangeAction);
                            desc = PermissionNode.GetPermissionDisplayName(ua.EventType.ToString());
                            permGroup = PermissionNode.GetPermissionDisplayName(ua.PermissionGroup);

                            m_Parms.RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(m_Parms.FolderChangeAction,
                                folderName,
                                m_SelectedFolder,
                                "",
                                Guid.Empty, desc, permGroup, CurrentUser.Name));

                            m_SelectedFolder = folderName;
                            changed = true;
                            // The wait form is closed while the move question is shown and
                            // reopened afterwards.
                            if (m_Parms.AskIfFileMove)
                            {
                                WaitForm.Close();

                                string msg = Translator.Translate("You have changed the folder.\n\n Do you want existing files to be moved to the new folder too?");
                                doMoveFiles = System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(msg, Translator.Translate("Question"),
                                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                                WaitForm.Show(Translator.Translate("Applying changes"), true);
                            }
                        }

                        // Checked only when files are included; fileName is assigned only in that
                        // case.
                        if (m_Parms.IncludeFiles && (m_SelectedFile == null || !m_SelectedFile.Equals(fileName)))
                        {
                            ua = RcUserActions.TheInstance.GetUserActionByID(m_Parms.FileChangeAction);
                            desc = PermissionNode.GetPermissionDisplayName(ua.EventType.ToString());
                            permGroup = PermissionNode.GetPermissionDisplayName(ua.PermissionGroup);

                            m_Parms.RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(m_Parms.FileChangeAction,
                                fileName,
                                m_SelectedFile,
                                "",
                                Guid.Empty, desc, permGroup, CurrentUser.Name));

                            m_SelectedFile = fileName;
                            changed = true;
                        }

                        // Test if share fields have changed :
                        if (m_Parms.ShareIfLocal)
                        {
                            if (m_ShareName != shareName)
                            {
                                ua = RcUserActions.TheInstance.GetUserActionByID(m_Parms.ShareNameChangeAction);
                                desc = PermissionNode.GetPermissionDisplayName(ua.EventType.ToString());
                                permGroup = PermissionNode.GetPermissionDisplayName(ua.PermissionGroup);

                                m_Parms.RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(m_Parms.ShareNameChangeAction,
                                    shareName,
                                    m_ShareName,
                                    "",
                                    Guid.Empty, desc, permGroup, CurrentUser.Name));

                                m_ShareName = shareName;
                                changed = true;
                            }

                            // The share user is compared only while a share name is committed; no
                            // combo selection counts as an empty user name.
                            if (!m_ShareName.Equals(string.Empty))
                            {
                                string newWinSelection = string.Empty;
                                if (cmbShareUser.SelectedIndex >= 0)
                                    newWinSelection = cmbShareUser.SelectedItem.ToString();

                                if (m_WindowsUser != newWinSelection)
                                {
                                    ua = RcUserActions.TheInstance.GetUserActionByID(m_Parms.ShareUserChangeAction);
                                    desc = PermissionNode.GetPermissionDisplayName(ua.EventType.ToString());
                                    permGroup = PermissionNode.GetPermissionDisplayName(ua.PermissionGroup);

                                    m_Parms.RcEvLogBroker.RcSubmitEvent(new RcGeneralEvent(m_Parms.ShareUserChangeAction,
                                        newWinSelection,
                                        m_WindowsUser,
                                        "",
                                        Guid.Empty, desc, permGroup, CurrentUser.Name));

                                    m_WindowsUser = newWinSelection;
                                    changed = true;
                                }
                            }
                        }

                        //Log entries are created outside funktion Setter to separate some logic from
                        //the actual execution to that IBroker.Methods. 
                        if (changed)
                        {
                            string failReason = string.Empty;
                            // The share is requested exactly when the share name is not empty. If
                            // the call fails, the dialog stays open and the stored values above
                            // are restored, but the log entries have already been sent.
                            if (!m_Parms.Setter(m_SelectedFolder, m_SelectedFile, doMoveFiles, !string.IsNullOrEmpty(m_ShareName), m_ShareName, m_WindowsUser, ref failReason))
                            {
                                m_SelectedFolder = oldFolder;
                                m_SelectedFile = oldFile;
                                m_ShareName = oldShareName;
                                m_WindowsUser = oldWindowsUser;

                                WaitForm.Close();

                                MessageBox.Show(Translator.Translate("The following error occurred when applying your changes:") + "\n" + failReason,
                                    Translator.Translate("Error"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                return;
                            }

                            //Update gui things as well:
                            if (m_Parms.ShareIfLocal)
                                UpdatesharingFields(false, false);
                        }

                        WaitForm.Close();
                    }

                    // Callers read the outcome through the Get methods, which check this flag.
                    m_SelectionCompleted = true;
                    Close();
                }

                #endregion /apply

            }
        }

        /// <summary>
        /// Asks for a new folder name and creates it under the folder in the text box through the
        /// service; an empty name does nothing. On success the selected node and its children are
        /// reloaded, so the new folder appears, and the node is expanded. Selecting the new child
        /// by key then fires AfterSelect, which puts its path into the folder box.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e)
        {
            CreateFolderForm createFolderForm = new CreateFolderForm();
            createFolderForm.ShowDialog();
            string newFolderName = createFolderForm.GetNewFolderName();

            if (newFolderName != "")
            {
                string newPath = Path.Combine(tb_SelectedFolder.Text, newFolderName);

                // Create this folder on the server:
                bool pathOk = m_Parms.FileSystem.CreateServerFolder(newPath);
                if (pathOk)
                {
                    // Make the new folder selected and visible:
                    addLevel(treeView1.SelectedNode);
                    foreach (TreeNode tn in treeView1.SelectedNode.Nodes)
                        addLevel(tn);
                    treeView1.SelectedNode.Expand();
                    treeView1.SelectedNode = treeView1.SelectedNode.Nodes[newFolderName];
                }
                else
                {
                    MessageBox.Show(Translator.Translate("Could not create folder on server machine."),
                        Translator.Translate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            treeView1.Focus();
        }

        #endregion /Event handling methods

        #region Public Interface

        /// <summary>
        /// Returns the committed folder only after a completed selection, otherwise an empty
        /// string; GetSelectedFile below follows the same rule.
        /// </summary>
        public string GetSelectedFolder()
        {
            string toReturn = "";
            if (m_SelectionCompleted)
                toReturn = m_SelectedFolder;
            return toReturn;
        }

        public string GetSelectedFile()
        {
            string toReturn = "";
            if (m_SelectionCompleted)
                toReturn = m_SelectedFile;
            return toReturn;
        }

        /// <summary>
        /// Copies the share values into the ref arguments and returns true only while a share is
        /// defined; otherwise the arguments are left unchanged and false is returned.
        /// </summary>
        public bool GetShareData(ref string shareName, ref string windowsUser, ref string addedUserName, ref string addedUserPassword)
        {
            if (m_ShareIsDefined)
            {
                shareName = m_ShareName;
                windowsUser = m_WindowsUser;

                addedUserName = m_AddedUserName;
                addedUserPassword = m_AddedUserPassword;

                return true;
            }
            else
                return false;
        }

        #endregion /Public Interface

        /// <summary>
        /// Passes the selected node's Tag, a full path rather than only a drive, or "C:" when
        /// nothing is selected. After the dialog, Refill rebuilds the tree so a newly connected
        /// drive appears, and the start path is walked again.
        /// </summary>
        private void but_AddNetworkDrive_Click(object sender, EventArgs e)
        {
            string selectedDrive = "C:";
            if (treeView1.SelectedNode != null)
                selectedDrive = treeView1.SelectedNode.Tag as string;

            ConnectDriveForm form = new ConnectDriveForm(m_Parms.FileSystem, selectedDrive);
            form.ShowDialog();

            Refill();
        }

        /// <summary>
        /// AfterSelect is attached only once the form is visible, after the programmatic selection
        /// made while loading.
        /// </summary>
        private void FolderBrowserForm_Shown(object sender, EventArgs e)
        {
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
        }

        /// <summary>
        /// Requires the current user to hold the permission for selecting the defined Windows user.
        /// Afterwards the user list, share state and button caption are reloaded, keeping the combo
        /// selection where possible.
        /// </summary>
        private void butAddUser_Click(object sender, EventArgs e)
        {
            //Check access rights:
            if (!UserAuthenticationMonitor.IsCurrentUserAllowed(RcUserActionIDs.SelectValrerenDefinedWindowsUser, this))
                return;

            CreateWindowsUserForm form = new CreateWindowsUserForm(m_Parms.SettBroker, m_Parms.SystemSettings, m_Parms.RcEvLogBroker);
            form.ShowDialog(this);

            WaitForm.Show(Translator.Translate("Updating..."), true);
            UpdatesharingFields(false, true);
            WaitForm.Close();
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resources. OK is wired to its click handler and is
        /// the accept button, so Enter runs the full validation; Cancel sets DialogResult.Cancel
        /// and is the cancel button. The Load and Shown handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderBrowserForm));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.tb_SelectedFolder = new System.Windows.Forms.TextBox();
            this.but_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.but_OK = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_TreeViewCaption = new DevExpress.XtraEditors.LabelControl();
            this.lbl_SelectedFolder = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.but_AddNetworkDrive = new DevExpress.XtraEditors.SimpleButton();
            this.tb_SelectedFile = new System.Windows.Forms.TextBox();
            this.lbl_SelectedFile = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ShareName = new DevExpress.XtraEditors.LabelControl();
            this.tb_ShareName = new System.Windows.Forms.TextBox();
            this.lbl_ShareUser = new DevExpress.XtraEditors.LabelControl();
            this.cmbShareUser = new DevExpress.XtraEditors.ComboBoxEdit();
            this.butAddUser = new DevExpress.XtraEditors.SimpleButton();
            this.lblMapGuideNote = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShareUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.BackColor = System.Drawing.Color.LightCyan;
            this.treeView1.Name = "treeView1";
            // 
            // tb_SelectedFolder
            // 
            resources.ApplyResources(this.tb_SelectedFolder, "tb_SelectedFolder");
            this.tb_SelectedFolder.BackColor = System.Drawing.Color.LightCyan;
            this.tb_SelectedFolder.Name = "tb_SelectedFolder";
            // 
            // but_Cancel
            // 
            resources.ApplyResources(this.but_Cancel, "but_Cancel");
            this.but_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.but_Cancel.Name = "but_Cancel";
            // 
            // but_OK
            // 
            resources.ApplyResources(this.but_OK, "but_OK");
            this.but_OK.Name = "but_OK";
            this.but_OK.Click += new System.EventHandler(this.but_OK_Click);
            // 
            // lbl_TreeViewCaption
            // 
            resources.ApplyResources(this.lbl_TreeViewCaption, "lbl_TreeViewCaption");
            this.lbl_TreeViewCaption.Name = "lbl_TreeViewCaption";
            // 
            // lbl_SelectedFolder
            // 
            resources.ApplyResources(this.lbl_SelectedFolder, "lbl_SelectedFolder");
            this.lbl_SelectedFolder.Name = "lbl_SelectedFolder";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // but_AddNetworkDrive
            // 
            resources.ApplyResources(this.but_AddNetworkDrive, "but_AddNetworkDrive");
            this.but_AddNetworkDrive.Name = "but_AddNetworkDrive";
            this.but_AddNetworkDrive.Click += new System.EventHandler(this.but_AddNetworkDrive_Click);
            // 
            // tb_SelectedFile
            // 
            resources.ApplyResources(this.tb_SelectedFile, "tb_SelectedFile");
            this.tb_SelectedFile.BackColor = System.Drawing.Color.LightCyan;
            this.tb_SelectedFile.Name = "tb_SelectedFile";
            // 
            // lbl_SelectedFile
            // 
            resources.ApplyResources(this.lbl_SelectedFile, "lbl_SelectedFile");
            this.lbl_SelectedFile.Name = "lbl_SelectedFile";
            // 
            // lbl_ShareName
            // 
            resources.ApplyResources(this.lbl_ShareName, "lbl_ShareName");
            this.lbl_ShareName.Name = "lbl_ShareName";
            // 
            // tb_ShareName
            // 
            resources.ApplyResources(this.tb_ShareName, "tb_ShareName");
            this.tb_ShareName.BackColor = System.Drawing.Color.LightCyan;
            this.tb_ShareName.Name = "tb_ShareName";
            // 
            // lbl_ShareUser
            // 
            resources.ApplyResources(this.lbl_ShareUser, "lbl_ShareUser");
            this.lbl_ShareUser.Name = "lbl_ShareUser";
            // 
            // cmbShareUser
            // 
            resources.ApplyResources(this.cmbShareUser, "cmbShareUser");
            this.cmbShareUser.Name = "cmbShareUser";
            this.cmbShareUser.Properties.Appearance.BackColor = System.Drawing.Color.LightCyan;
            this.cmbShareUser.Properties.Appearance.Options.UseBackColor = true;
            this.cmbShareUser.Properties.AppearanceDisabled.BackColor = System.Drawing.Color.White;
            this.cmbShareUser.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.cmbShareUser.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.cmbShareUser.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cmbShareUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbShareUser.Properties.Buttons"))))});
            this.cmbShareUser.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // butAddUser
            // 
            resources.ApplyResources(this.butAddUser, "butAddUser");
            this.butAddUser.Name = "butAddUser";
            this.butAddUser.Click += new System.EventHandler(this.butAddUser_Click);
            // 
            // lblMapGuideNote
            // 
            resources.ApplyResources(this.lblMapGuideNote, "lblMapGuideNote");
            this.lblMapGuideNote.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMapGuideNote.Appearance.ForeColor = System.Drawing.Color.Blue;
            this.lblMapGuideNote.Appearance.Options.UseFont = true;
            this.lblMapGuideNote.Appearance.Options.UseForeColor = true;
            this.lblMapGuideNote.Name = "lblMapGuideNote";
            // 
            // FolderBrowserForm
            // 
            this.AcceptButton = this.but_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.but_Cancel;
            this.Controls.Add(this.lblMapGuideNote);
            this.Controls.Add(this.butAddUser);
            this.Controls.Add(this.cmbShareUser);
            this.Controls.Add(this.lbl_ShareUser);
            this.Controls.Add(this.lbl_ShareName);
            this.Controls.Add(this.tb_ShareName);
            this.Controls.Add(this.lbl_SelectedFile);
            this.Controls.Add(this.tb_SelectedFile);
            this.Controls.Add(this.but_AddNetworkDrive);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.lbl_SelectedFolder);
            this.Controls.Add(this.lbl_TreeViewCaption);
            this.Controls.Add(this.but_OK);
            this.Controls.Add(this.but_Cancel);
            this.Controls.Add(this.tb_SelectedFolder);
            this.Controls.Add(this.treeView1);
            this.Name = "FolderBrowserForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FolderBrowserForm_Load);
            this.Shown += new System.EventHandler(this.FolderBrowserForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cmbShareUser.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

	}
}
