/*
 * Converts MBOX mailboxes into Lotus Notes databases from a Windows Forms window. The user picks
 * input files, either by multi-selecting them or by choosing a folder that is searched for .mbox
 * files, then picks an output location and presses Convert. bttnstart_Click then runs OnConvert on
 * a worker thread. OnConvert opens a Notes session and, for each input file, creates an NSF from a
 * template and passes a reader to ReadFolderStructure, which writes each message as a Notes memo
 * with an HTML MIME body and embedded attachments. The worker and the UI share arrMboxCollection,
 * txtadd2, CfName and the cancel and error flags; ShowTotal and OnClear marshal themselves back to
 * the UI thread. On load, validateMe sets demo or full mode, and demo mode caps each file at 25
 * messages.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Aspose.Email.Formats.Mbox;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

namespace Mbox2Nsf
{
    /// <summary>
    /// Main window; it holds every piece of conversion state as fields, so only one conversion can
    /// run at a time.
    /// </summary>
    public class frmMainControl : Form
    {
        /// <summary>
        /// ShowTotal and OnClear use ShowTotalDelegate and SetByTextDelegate to call themselves
        /// again through Control.Invoke when the worker thread calls them.
        /// </summary>
        delegate void SetTotalDelegate(int Total);
        delegate void ShowTotalDelegate(int Total);
        delegate void SetByTextDelegate();

        /// <summary>
        /// Created and initialised by OnConvert, read by ReadFolderStructure for streams and the
        /// ConvertMime switch, and set to null when the file loop ends.
        /// </summary>
        Domino.NotesSession dsmSession;
        /// <summary>
        /// dbDb is the template database and dbNew the per-file target that ReadFolderStructure
        /// writes documents into; dbNew must be set before ReadFolderStructure is called.
        /// </summary>
        Domino.NotesDatabase dbDb;
        Domino.NotesDatabase dbNew;
        Domino.NotesDatabase dbEf;

        /// <summary>
        /// Created lazily by ReadFolderStructure only for saving type 4; once set it stays set, so
        /// later calls reuse the same writer.
        /// </summary>
        MboxrdStorageWriter mboxWriter;
        /// <summary>
        /// True means demo mode: validateMe sets it to true and clears it only when it finds the
        /// registry value, and every converter stops at 25 items while it is true.
        /// </summary>
        bool blnFlgKeyRegistered;
        /// <summary>
        /// Set by the Stop button on the UI thread and polled by the worker between files and
        /// between messages; OnClear sets it back to false.
        /// </summary>
        bool bCancelFlg;
        /// <summary>
        /// Set when a file or message could not be converted; OnClear resets it.
        /// </summary>
        bool bErrorFlg;
        /// <summary>
        /// Worker thread running OnConvert; the Stop button suspends it while asking for
        /// confirmation and resumes it afterwards.
        /// </summary>
        Thread ThrdCurrent;
        /// <summary>
        /// Default base name offered by the save dialog, later used by ConvertToPst as the PST
        /// display name.
        /// </summary>
        string FName;

        private IContainer components;
        private ProgressBar progressBar1;
        private OpenFileDialog openFileDialog1;
        private Button btnOrder;
        private SaveFileDialog saveFileDialog1;
        private Button btnBuyNow;
        private RadioButton radioButton1;
        private TextBox txtadd1;
        private Label label1;
        private Label lblMessages;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label lblConvertedMessages;
        private ProgressBar progressBar2;
        private Label txtUpdateMessage;
        private Label labelStatusMessage;
        private DataGridView dataGridView1;
        private GroupBox groupBox1;
        private PictureBox picboxabout;
        private PictureBox picboxwebsite1;
        private PictureBox picboxsupport;
        private PictureBox picboxregister;
        private Button End;
        private RadioButton rdoNsf;
        private RadioButton rdoOneEmailInOneFolder;
        private RadioButton rdoMultipleEmailsInOnefolder;
        private RadioButton rdoOneEmailsInMultipleFolders;
        private Button bttnstart;
        private Button btnselectoutputfolder;
        private TextBox txtadd2;
        private Label labelOr;
        private TextBox txtadd3;
        private Button btnSelectFolder;
        private Button cmdAddToList;
        private OpenFileDialog OFD_IncrMigration;

        string appname = string.Empty;
        string strFormTitle = string.Empty;
        /// <summary>
        /// Registry subkey name that validateMe derives with GetBytes; it is also passed as the
        /// argument to the registration programs.
        /// </summary>
        string splShortCut = string.Empty;
        /// <summary>
        /// Caption for every message box; validateMe sets it according to the mode.
        /// </summary>
        string strDialogHeader = string.Empty;
        /// <summary>
        /// File name with its extension of the MBOX being converted, shown by ShowTotal in the
        /// status line.
        /// </summary>
        string sCurrentFileName = string.Empty;
        string basepath = string.Empty;
        string strCpath = string.Empty;
        /// <summary>
        /// Conversion mode chosen by btnselectoutputfolder_Click; bttnstart_Click starts a worker
        /// only when it equals one of the two strings set there.
        /// </summary>
        string CfName = string.Empty;
        /// <summary>
        /// Input file paths; each new selection clears it first, OnClear empties it, and Start
        /// refuses to run while it is empty.
        /// </summary>
        ArrayList arrMboxCollection = new ArrayList();
        public string GlobalFolderName = string.Empty;
        /// <summary>
        /// PPF_FileDetail rows bound to the hidden grid; AddItemToArrMboxCollection appends to it
        /// without clearing, so rows build up across selections.
        /// </summary>
        ArrayList arrColForGrid = new ArrayList();
        int IdataGridCount = 1;
        /// <summary>
        /// Paths already added through the file dialog, used to keep duplicate rows out of the grid
        /// while arrMboxCollection still receives every selected path.
        /// </summary>
        ArrayList arrFolderPath = new ArrayList();

        /// <summary>
        /// Builds the controls first, then hooks FormClosing, so every close path goes through the
        /// exit confirmation.
        /// </summary>
        public frmMainControl()
        {
            InitializeComponent();
            this.FormClosing += new FormClosingEventHandler(frmMainControl_FormClosing);
        }

        /// <summary>
        /// Binds the grid to a one-row placeholder list; the header and width can only be set after
        /// binding, because the columns are generated from the bound item type at that point.
        /// </summary>
        void addOldPath()
        {
            dataGridView1.DataSource = GetOldPathArrayList();
            dataGridView1.Columns[0].HeaderText = "File Name";
            dataGridView1.Columns[0].Width = 1000;
        }

        #region WEBSITE BUTTONS
        /// <summary>
        /// Opens the product page in the default browser through the shell.
        /// </summary>
        private void btnBuyNow_Click(object sender, EventArgs e) => Process.Start("https://www.converter-vendor.example/software-tools/mbox-to-nsf-converter/");
        #endregion

        #region BUTTON ADD TO LIST
        /// <summary>
        /// Replaces the input list with the files chosen in the multi-select dialog; any exception,
        /// including one from an empty list, is swallowed.
        /// </summary>
        private void cmdAddToList_Click(object sender, EventArgs e)
        {
            try
            {

                if (OFD_IncrMigration.ShowDialog() == DialogResult.OK)
                {

                    // The "Browse" type makes AddItemToArrMboxCollection take these names as
                    // given, without filtering by extension.
                    AddItemToArrMboxCollection("Browse", OFD_IncrMigration.FileNames);

                    string pth = string.Empty;
                    // txtadd3 shows the folder of the first selected file, trailing separator
                    // included.
                    int LastBackS = arrMboxCollection[0].ToString().LastIndexOf(Path.DirectorySeparatorChar);
                    // For example, "C:\mail\inbox.mbox" has its last separator at index 7, which
                    // gives "C:\mail\".
                    if (LastBackS != -1)
                    {
                        pth = arrMboxCollection[0].ToString().Substring(0, LastBackS + 1);
                        txtadd3.Text = pth;
                    }

                }
            }
            catch { }
        }
        #endregion

        #region OUTPUT LOCATION BUTTON
        /// <summary>
        /// Two branches: if any of the three format radios is checked, a folder is chosen and a
        /// timestamped subfolder is made; otherwise a single NSF file name is asked for. The radios
        /// are hidden in the designer and OnClear re-checks the MSG one, so the folder branch is
        /// the one normally taken.
        /// </summary>
        private void btnselectoutputfolder_Click(object sender, EventArgs e)
        {
            if (rdoOneEmailsInMultipleFolders.Checked || rdoMultipleEmailsInOnefolder.Checked || rdoOneEmailInOneFolder.Checked)
            {
                txtadd2.Text = string.Empty;
                folderBrowserDialog1.SelectedPath = string.Empty;
                if (folderBrowserDialog1.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // The format uses hyphens instead of colons, so the stamp is valid inside a folder
                // name.
                string MKDT = System.DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss");
                string path = folderBrowserDialog1.SelectedPath;
                path = path + Path.DirectorySeparatorChar + "DAT_MKD_NSF_" + MKDT;
                // The subfolder is created as soon as it is chosen, whether or not a conversion is
                // started later.
                Directory.CreateDirectory(path);
                txtadd2.Text = path;

                // The return keeps the save-dialog branch from also running.
                CfName = "NSF Only - MIME";
                return;
            }
            FName = string.Empty;
            txtadd2.Text = string.Empty;
            // The proposed file name carries the same timestamp pattern; saveFileDialog1 filters
            // on *.nsf.
            string dtt = DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss");
            string fname = "DAT_MKD_NSF_" + dtt;
            FName = fname;
            saveFileDialog1.FileName = fname;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtadd2.Text = saveFileDialog1.FileName;

                CfName = "Single NSF - MIME";
            }
        }
        #endregion

        private void ShowExitMessage(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// On Yes it opens the vendor site and kills every process whose lower-case name contains
        /// "powerbrow"; it does not close the form itself.
        /// </summary>
        private void guna2BttnExtLnkProSOpt_Click(object sender, EventArgs e)
        {
            string strMessage = "Do you want to exit the application?";

            DialogResult result = MessageBox.Show(strMessage, strDialogHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);


            if (result == DialogResult.Yes)
            {
                Process.Start("https://www.converter-vendor.example/");
                foreach (Process p in Process.GetProcesses())
                {
                    string str = p.ProcessName.ToLower();
                    if (str.Contains("powerbrow"))
                        p.Kill();
                }
            }
        }

        #region SOFTWARE INFO BUTTON
        private void PiStopInfo_Click(object sender, EventArgs e)
        {
            // Same target as btnBuyNow_Click.
            Process.Start("https://www.converter-vendor.example/software-tools/mbox-to-nsf-converter/");
        }

        /// <summary>
        /// Wired to btnOrder in InitializeComponent.
        /// </summary>
        private void soft_webs_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.converter-vendor.example/software-tools/mbox-to-nsf-converter/");
        }
        #endregion

        /// <summary>
        /// Pads the form title with spaces so that it appears centred.
        /// </summary>
        private void CenterTitle()
        {
            // Pads the title with spaces until it would pass the point where centred text starts.
            // For example, a width of 800 gives 400; a 300 px title gives startPos 250; with 4 px
            // spaces the loop adds 62 spaces to the initial one, so 63 in all.
            Graphics g = this.CreateGraphics();
            // Width / 2 is integer division before it is widened, so 799 gives 399.
            float halfWidth = this.Width / 2;
            SizeF size = g.MeasureString(this.Text.Trim(), this.Font);
            double startPos = halfWidth - size.Width / 2f;
            size = g.MeasureString(" ", this.Font);
            double spaceWidth = size.Width;
            string padding = " ";
            for (double pos = 0d; pos + spaceWidth < startPos; pos += spaceWidth)
                padding += " ";
            this.Text = padding + this.Text.Trim();
        }

        /// <summary>
        /// Designer disposal pattern: the component container is disposed only on an explicit
        /// dispose, never from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the input list from either a recursive scan of txtadd1 or the given names,
        /// appends the matching grid rows, and resets the progress maximum.
        /// </summary>
        void AddItemToArrMboxCollection(string strType, string[] pth)
        {
            PPF_FileDetail fileDetail = null;
            // Only the input list is cleared; arrColForGrid keeps earlier rows.
            arrMboxCollection.Clear();
            if (strType != "Browse")
            {
                foreach (string fileIns in Directory.GetFiles(txtadd1.Text.Trim(), "*.*", SearchOption.AllDirectories))
                {
                    // The folder scan takes every file except .nsf and .pst, compared
                    // case-insensitively, with no duplicate check.
                    if (!fileIns.ToLower().EndsWith(".nsf") && !fileIns.ToLower().EndsWith(".pst"))
                    {
                        arrMboxCollection.Add(fileIns);
                        fileDetail = new PPF_FileDetail();
                        fileDetail.FileName = fileIns;
                        IdataGridCount++;
                        arrColForGrid.Add(fileDetail);
                    }
                }
            }
            else
            {
                foreach (string fileIns in pth)
                {
                    arrMboxCollection.Add(fileIns);
                    // A repeated path is still converted again, because it was added to
                    // arrMboxCollection above, but it gets no second grid row.
                    if (!arrFolderPath.Contains(fileIns))
                    {
                        fileDetail = new PPF_FileDetail();
                        fileDetail.FileName = fileIns;
                        IdataGridCount++;
                        arrColForGrid.Add(fileDetail);
                        arrFolderPath.Add(fileIns);
                    }
                }
            }
            // Three files give "3Files", with no space; label1 is hidden.
            label1.Text = arrMboxCollection.Count.ToString() + @"Files";

            // Setting the source to null first forces the grid to rebind, since the same ArrayList
            // instance is assigned again after it has grown.
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = arrColForGrid;
            dataGridView1.Columns[0].HeaderText = "File Name";
            dataGridView1.Columns[0].Width = 1000;
            // Rows[0] throws when arrColForGrid is empty, and the exception goes to the caller's
            // catch.
            dataGridView1.Rows[0].Selected = true;
            progressBar1.Maximum = arrMboxCollection.Count;
        }

        /// <summary>
        /// Order matters: validateMe sets the mode and the captions, Common installs the Aspose
        /// licence before any Aspose call, and addOldPath shows the placeholder row. The result of
        /// validateMe is not used.
        /// </summary>
        private void frmMainControl_Load(object sender, EventArgs e)
        {
            bool bFlag;
            bFlag = validateMe();
            Common();
            addOldPath();
        }

        #region VALIDATE REGISTRATION KEY
        /// <summary>
        /// Checks the registry to see whether the product is registered
        /// and switches the form between demo and full mode.
        /// </summary>
        /// <returns>true</returns>
        private bool validateMe()
        {
            // Demo mode is the default; only finding the registry value below switches to full
            // mode.
            blnFlgKeyRegistered = true;
            string strback = "REGISTRY_KEY_PLACEHOLDER";

            // The subkey name comes from XOR-ing the UTF-8 bytes of the fixed string with 10
            // through GetBytes.
            byte[] bytes1 = System.Text.Encoding.UTF8.GetBytes(strback);
            byte[] Byt = GetBytes(bytes1, 10);
            splShortCut =
            System.Text.Encoding.UTF8.GetString(Byt);

            try
            {
                // The key is opened read-only under HKEY_CLASSES_ROOT; a missing key returns null
                // and an exception is swallowed, and both leave demo mode in place.
                Microsoft.Win32.RegistryKey rkAppKey =
                Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(splShortCut);
                if (rkAppKey != null)
                {
                    Object oResult = rkAppKey.GetValue("REGISTRY_VALUE_PLACEHOLDER");
                    if (oResult != null)
                        blnFlgKeyRegistered = false;
                }
            }
            catch (Exception)
            { }

            // Demo mode hides End; full mode hides both buy buttons, shows End and disables the
            // register picture.
            if (blnFlgKeyRegistered == true)
            {
                strDialogHeader = "MBOX to NSF Converter - Demo Version";
                strFormTitle = "MBOX to NSF Converter - Demo Version";
                End.Visible = false;
            }
            else
            {
                strDialogHeader = "MBOX to NSF Converter";
                strFormTitle = "MBOX to NSF Converter - Full Version";
                btnBuyNow.Visible = false;
                btnOrder.Visible = false;
                End.Visible = true;
                picboxregister.Enabled = false;
            }
            // This overwrites the title set in the designer.
            this.Text = strFormTitle;
            // Always returns true, so callers cannot tell the two modes apart from the result.
            return true;
        }
        #endregion


        /// <summary>
        /// To add one item to Array List
        /// </summary>
        ArrayList GetOldPathArrayList()
        {
            // The single blank item gives the grid a type to generate its FileName column from, so
            // Columns[0] and Rows[0] exist before any file is chosen.
            ArrayList myAL = new ArrayList();
            PPF_FileDetail fileDetail = new PPF_FileDetail();
            fileDetail.FileName = string.Empty;
            myAL.Add(fileDetail);

            return myAL;
        }

        /// <summary>
        /// Worker-thread entry point started by bttnstart_Click; it converts every input file to
        /// its own NSF, then reports the result and resets the form through OnClear.
        /// </summary>
        private void OnConvert()
        {
            try
            {
                string strNotesVersion = string.Empty;
                string mboxName = string.Empty;
                string strNotesMessage = string.Empty;
                try
                {
                    // -1 makes ShowTotal show the "Connecting to Lotus Notes" status.
                    ShowTotal(-1);
                    dsmSession = new Domino.NotesSession();
                    // An empty password makes Notes use the current user's ID; any failure here is
                    // reported as Notes not being installed, and the run stops.
                    dsmSession.Initialize("");
                    string notesVersion = dsmSession.NotesVersion;
                    notesVersion = notesVersion.Replace("Release ", "");
                    // For example, "Release 10.0.1 FP2" gives "10.0.1 FP2", then "10.", then "10".
                    // A version string shorter than three characters makes Substring throw, which
                    // the catch reports as Notes not installed.
                    strNotesVersion = notesVersion.Substring(0, 3);
                    // After Substring(0, 3) the length is always 3, so this check passes whenever
                    // it is reached.
                    if (strNotesVersion.Length > 0)
                    {
                        strNotesVersion = strNotesVersion.Replace(".", "");
                        strNotesVersion = strNotesVersion.Replace(",", "");
                    }
                }
                catch
                {
                    strNotesMessage = "Notes Not Installed: " + "This System Does not Support Lotus Notes" + "\n" + "Please Install Lotus Notes Client and Try Again!!!";
                    TopMostMessageBox.Show(strNotesMessage, strDialogHeader, MessageBoxButtons.OK);
                    OnClear();
                    return;
                }

                // Each MBOX file gets its own NSF next to the others in the output location; a
                // failure while opening or creating the databases shows the Notes message and
                // stops all remaining files, while a failure in opening or reading the MBOX file
                // only skips that file.
                for (int i = 0; i < arrMboxCollection.Count; i++)
                {
                    try
                    {
                        // Cancel is checked once per file here and per message inside
                        // ReadFolderStructure.
                        if (bCancelFlg)
                        {
                            break;
                        }
                        mboxName = string.Empty;
                        // Path.DirectorySeparatorChar is '\' on Windows. For example,
                        // "C:\mail\inbox.old.mbox" gives sCurrentFileName "inbox.old.mbox" and
                        // mboxName "inbox.old", because only the last dot is cut.
                        int pos = arrMboxCollection[i].ToString().LastIndexOf(Path.DirectorySeparatorChar);
                        if (pos != -1)
                        {
                            mboxName = arrMboxCollection[i].ToString().Substring(pos + 1);
                            sCurrentFileName = mboxName;
                            pos = mboxName.LastIndexOf('.');
                            if (pos != -1)
                            {
                                mboxName = mboxName.Substring(0, pos);
                            }
                        }


                        try
                        {
                            // The references are cleared so a failure for this file cannot reuse
                            // the previous file's database.
                            dbEf = null;
                            dbNew = null;

                            // Output names come from the MBOX file name without extension, e.g.
                            // "C:\mail\inbox.mbox" gives "<output>/inbox-Mbox2NSF-output.nsf";
                            // when the path has no directory separator mboxName stays empty and the
                            // file is just "-Mbox2NSF-output.nsf".
                            appname = txtadd2.Text + @"/" + mboxName + @"-Dominodb.nsf";
                            string fileName = txtadd2.Text + @"/" + mboxName + "-Mbox2NSF-output.nsf";
                            // The template is opened by a path relative to the Notes data
                            // directory, named from the version digits, e.g. "Release 9.0.1"
                            // becomes "9.0" and then "90", giving "RALRETRO_PowerBrowser/90.nsf";
                            // the third argument asks Notes to create it if it cannot be opened.
                            string path = "RALRETRO_PowerBrowser" + "/" + strNotesVersion + ".nsf";

                            dbDb = dsmSession.GetDatabase(String.Empty, path, true);
                            // The new database copies the template's design; the true argument
                            // also makes it inherit later design changes.
                            dbNew = dbDb.CreateFromTemplate("", fileName, true);
                            // Default access is set to Reader.
                            dbNew.GrantAccess("-Default-", Domino.ACLLEVEL.ACLLEVEL_READER);


                            string dirPath = txtadd2.Text;

                            FileStream fStream = null;
                            MboxrdStorageReader objMStorageReader = null;
                            try
                            {
                                // Read-only access lets the file be converted while another
                                // program has it open for reading.
                                fStream = new FileStream(arrMboxCollection[i].ToString(), FileMode.Open, FileAccess.Read);
                                objMStorageReader = new MboxrdStorageReader(fStream, false);
                                // Saving type 10 selects the NSF path in ReadFolderStructure, and
                                // mboxName becomes the Notes folder the memos are filed into.
                                ReadFolderStructure(10, objMStorageReader, null, dirPath, arrMboxCollection[i].ToString(), mboxName);
                                objMStorageReader.Dispose();
                            }
                            catch
                            {
                                bErrorFlg = true;
                                if (fStream != null)
                                    fStream.Close();
                            }

                            // The database references are released before the next file so each
                            // file works on its own NSF.
                            dbEf = null;
                            dbNew = null;
                            dbDb = null;
                        }
                        catch
                        {
                            strNotesMessage = "Notes Not Installed: " + "This System Does not Support Lotus Notes" + "\n" + "Please Install Lotus Notes Client and Try Again!!!";
                            TopMostMessageBox.Show(strNotesMessage, strDialogHeader, MessageBoxButtons.OK);
                            bErrorFlg = true;
                            break;
                        }
                    }
                    catch
                    {

                    }
                }
                try
                {
                    // Only the reference is dropped here; no explicit Notes shutdown is called.
                    dsmSession = null;
                }
                catch
                {
                }
                #region completion message

                // The output path and the cancel and error flags must be read before OnClear,
                // because OnClear empties txtadd2 and resets both flags to false.
                string strPath2 = txtadd2.Text;

                string strMsg;

                // Cancel takes priority over error, and error over success.
                if (bCancelFlg)
                {
                    strMsg = "Conversion stopped by the user.";
                }
                else if (bErrorFlg)
                { strMsg = "Some MBOX files or messages could not be converted."; }
                else
                { strMsg = "MBOX files converted to NSF successfully."; }
                strMsg += "\nOutput Location: " + txtadd2.Text.Trim();


                OnClear();



                // The boxes appear after OnClear, so the form is already reset while the user
                // reads them; they are shown from the worker thread.
                TopMostMessageBox.Show(strMsg, strDialogHeader);
                if (blnFlgKeyRegistered)
                {
                    strMsg = "This demo version converts only the first 25 messages of each file.\nPlease buy the full version to convert all messages.";
                    TopMostMessageBox.Show(strMsg, strDialogHeader);
                }

                // Finally Open the Folder.
                if (Directory.Exists(strPath2))
                {
                    Process.Start("explorer.exe", strPath2);
                }
                try
                {
                    // OnClear has already emptied txtadd2, and any failure of this launch is
                    // ignored.
                    Process.Start(getRootPath(txtadd2.Text.Trim()));
                }
                catch
                {
                }
                #endregion completion message
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                OnClear();
            }
        }

        /// <summary>
        /// Reads messages one by one until ReadNextMessage returns null; for saving type 10 it
        /// writes each message into dbNew as a memo filed under strCurrentFolder. dsmSession and
        /// dbNew must already be set by OnConvert.
        /// </summary>
        public void ReadFolderStructure(int iSavingType, MboxrdStorageReader objMStorageReader, Aspose.Email.Outlook.Pst.FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder)
        {
            try
            {
                MailMessage mailMessageObj = objMStorageReader.ReadNextMessage();

                // For type 4 an MBOX writer named with a timestamp is opened in folderPath the
                // first time and reused afterwards.
                if (iSavingType == 4)
                {
                    if (mboxWriter == null)
                    {
                        string filename = string.Empty;
                        string temp = System.DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss");
                        filename = "DAT_MKD_NSF_" + temp + "Output";
                        string fileLocation = folderPath + "\\" + filename;
                        // Create the mbox file
                        mboxWriter = new MboxrdStorageWriter(fileLocation, false);
                    }
                }
                // The counter starts at zero for each file and counts messages started, whether or
                // not they convert.
                int MessageCount = 0;
                while (mailMessageObj != null)
                {
                    try
                    {
                        if (bCancelFlg)
                        {
                            break;
                        }
                        // In demo mode a 30-message file processes 25 messages and stops when the
                        // counter reaches 25, at the 26th.
                        if (blnFlgKeyRegistered == true && MessageCount >= 25)
                        {
                            break;
                        }
                        MessageCount++;
                        // The count is reported before conversion, so 1 produces the singular
                        // status text.
                        ShowTotal(MessageCount);

                        // The message goes to MAPI form, and an interpreter chosen by its message
                        // class turns it back into a MailMessage, which is used for the subject,
                        // recipients, date and attachments.
                        MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessageObj);

                        MailMessageInterpretor objInterpretor = MailMessageInterpretorFactory.Instance.GetIntepretor(mapiMessage.MessageClass);
                        // Get equivalent MailMessage object
                        MailMessage objMessage = objInterpretor.Interpret(mapiMessage);
                        if (iSavingType == 10)
                        {
                            string tmpFolder = System.IO.Path.GetTempPath();
                            // Temp names depend only on MessageCount, which restarts for every
                            // file, so each file reuses the same names; both temp files are
                            // deleted once the message is done, saved or not.
                            string mailMsgPath = tmpFolder + @"RALRETROTemp" + MessageCount.ToString() + ".msg";
                            string eLocation = tmpFolder + @"RALRETROTemp" + MessageCount.ToString() + ".html";
                            try
                            {
                                // Round trip: the message is saved as Unicode MSG, reloaded, and
                                // saved as HTML; that HTML file becomes the memo body.
                                objMessage.Save(mailMsgPath, SaveOptions.DefaultMsgUnicode);
                                MailMessage mailMsg = MailMessage.Load(mailMsgPath);
                                mailMsg.Save(eLocation, SaveOptions.DefaultHtml);
                                if (System.IO.File.Exists(eLocation))
                                {
                                    // From is taken from the reloaded message; a null From or
                                    // Subject throws, which marks an error and skips the message.
                                    string sd = mailMsg.From.ToString();
                                    string sub = objMessage.Subject.ToString();

                                    Domino.NotesStream oStream = dsmSession.CreateStream();
                                    Domino.NotesDocument oDocument = dbNew.CreateDocument();
                                    // Form=Memo makes Notes treat the document as a mail memo.
                                    oDocument.ReplaceItemValue("Form", "Memo");

                                    // Subject, SendTo and From are written as MIME headers of the
                                    // Body entity, while PostedDate is a normal item.
                                    Domino.NotesMIMEEntity mimeBody = oDocument.CreateMIMEEntity("Body");
                                    mimeBody.CreateHeader("Subject").SetHeaderVal(sub);
                                    mimeBody.CreateHeader("SendTo").SetHeaderVal(objMessage.To.ToString());
                                    mimeBody.CreateHeader("From").SetHeaderVal(sd);
                                    oDocument.ReplaceItemValue("PostedDate", objMessage.Date);
                                    // The stream reads the HTML file, and its bytes become the
                                    // text/html body without transfer encoding; the stream is
                                    // closed after the document is saved so the finally block can
                                    // delete the file.
                                    oStream.Open(eLocation, "");
                                    mimeBody.SetContentFromBytes(oStream, "text/html", Domino.MIME_ENCODING.ENC_NONE);
                                    // Turns on MIME conversion for the session after the MIME body
                                    // is built.
                                    dsmSession.ConvertMime = true;
                                    // Attachments go into their own rich-text item rather than the
                                    // MIME body.
                                    Domino.NotesRichTextItem richText = oDocument.CreateRichTextItem("Attachments");
                                    {
                                        foreach (Aspose.Email.Mail.Attachment attachment in objMessage.Attachments)
                                        {
                                            try
                                            {
                                                // The temp name is the attachment name with
                                                // "Unknown" removed and any directory part dropped
                                                // by Path.GetFileName, so attachments with the same
                                                // name reuse one temp path in turn.
                                                string attachmentPath = tmpFolder + Path.GetFileName(attachment.Name.Replace("Unknown", ""));
                                                attachment.Save(attachmentPath);
                                                // Embedding copies the file into the document, which
                                                // is why the temp file can be deleted straight
                                                // after.
                                                richText.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", attachmentPath, "Attachments");
                                                File.Delete(attachmentPath);
                                            }
                                            catch
                                            {
                                                // A failed attachment only sets the error flag; the
                                                // memo is still saved without it.
                                                bErrorFlg = true;
                                            }

                                        }
                                    }
                                    // Arguments: force the save, create as a response if needed,
                                    // and do not mark the document read.
                                    oDocument.Save(true, true, false);
                                    // The true argument creates the folder if it does not exist
                                    // yet.
                                    oDocument.PutInFolder(strCurrentFolder, true);
                                    oStream.Close();
                                }
                            }
                            catch
                            {
                                bErrorFlg = true;
                            }
                            finally
                            {
                                // Runs after success or failure; File.Delete does not throw when
                                // the file does not exist.
                                File.Delete(eLocation);
                                File.Delete(mailMsgPath);
                            }
                        }
                    }
                    catch
                    {
                        // A failure in conversion or memo writing skips only this message.
                        bErrorFlg = true;
                    }
                    try
                    {
                        // If reading the next message throws, the catch tries once more; a second
                        // failure leaves the loop through the outer catch and ends this file.
                        mailMessageObj = objMStorageReader.ReadNextMessage();
                    }
                    catch
                    {
                        bErrorFlg = true;
                        mailMessageObj = objMStorageReader.ReadNextMessage();
                    }
                }
            }
            catch
            {
                bErrorFlg = true;
            }
        }

        /// <summary>
        /// Converts the selected files into a single PST file.
        /// </summary>
        private void ConvertToPst()
        {
            try
            {
                // Creates a Unicode PST at the output path, places each input file as one message
                // in a folder chain taken from its path below basepath, then adds any missing
                // standard folders.
                PersonalStorage pst = PersonalStorage.Create(txtadd2.Text.Trim(), FileFormatVersion.Unicode);
                pst.Store.ChangeDisplayName(FName);
                ArrayList defaultFolders = new ArrayList();
                defaultFolders.Add("Inbox");
                defaultFolders.Add("Sent Items");
                defaultFolders.Add("Deleted Items");
                defaultFolders.Add("Outbox");
                defaultFolders.Add("Drafts");
                defaultFolders.Add("Junk E-mail");
                defaultFolders.Add("Calendar");
                int basePathLength = basepath.Length;

                for (int i = 0; i < arrMboxCollection.Count; i++)
                {
                    if (bCancelFlg)
                    {
                        break;
                    }
                    FolderInfo targetFolder = null;
                    // For each file a predefined Inbox-type folder named after the last segment of
                    // basepath is requested; if creating it throws, the existing predefined Inbox
                    // is used instead.
                    int pos = basepath.LastIndexOf('\\');
                    if (pos != -1)
                    {
                        string rootName = basepath.Substring(pos + 1);
                        try
                        {
                            targetFolder = pst.CreatePredefinedFolder(rootName, StandardIpmFolder.Inbox);
                        }
                        catch
                        {
                            targetFolder = pst.GetPredefinedFolder(StandardIpmFolder.Inbox);
                        }
                    }
                    else
                    {
                        targetFolder = pst.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    }

                    // The part after basepath and one separator is walked folder by folder. For
                    // example, basepath "C:\mail" and "C:\mail\archive\work\a.eml" give subfolders
                    // "archive" and then "work", leaving "a.eml".
                    string relativePath = arrMboxCollection[i].ToString().Substring(basePathLength + 1);
                    if (basepath.LastIndexOf('\\') != -1)
                    {
                        int sep;
                        while ((sep = relativePath.IndexOf('\\')) != -1)
                        {
                            string subName = relativePath.Substring(0, sep);
                            FolderInfo existing = targetFolder.GetSubFolder(subName);
                            // Existing subfolders are reused, so files from the same directory
                            // land together.
                            targetFolder = existing == null ? targetFolder.AddSubFolder(subName) : existing;
                            relativePath = relativePath.Remove(0, sep + 1);
                        }
                    }
                    // Here the demo limit counts files, not messages: input files from the 26th on
                    // are skipped.
                    if (blnFlgKeyRegistered && i >= 25)
                    {
                        break;
                    }
                    try
                    {
                        if (targetFolder != null)
                        {
                            // Each input path is loaded as a single message file; a load or add
                            // failure skips that file silently.
                            MailMessage message = MailMessage.Load(arrMboxCollection[i].ToString());
                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(message);
                            targetFolder.AddMessage(mapiMessage);
                        }
                    }
                    catch
                    {
                    }
                    // i is zero-based, so the first file shows the "Reading mailbox" status rather
                    // than a count.
                    ShowTotal(i);
                }

                // Standard folders are added at the root only if they are missing, after all
                // messages are in place.
                foreach (string folderName in defaultFolders)
                {
                    if (pst.RootFolder.GetSubFolder(folderName) == null)
                        pst.RootFolder.AddSubFolder(folderName);
                }
                pst.Dispose();

                string strMsg = bCancelFlg ? "Conversion stopped by the user." : "MBOX files converted to NSF successfully.";
                strMsg += "\nOutput Location: " + txtadd2.Text.Trim();

                string outputFolder = string.Empty;
                // For example, "D:\out\a.pst" gives "D:\out\"; with no backslash outputFolder
                // stays empty and Explorer is not opened.
                int lastSep = txtadd2.Text.LastIndexOf('\\');
                if (lastSep != -1)
                {
                    outputFolder = txtadd2.Text.Remove(lastSep + 1);
                }

                // The result message is built from txtadd2 before OnClear empties it.
                OnClear();
                TopMostMessageBox.Show(strMsg, strDialogHeader);
                if (blnFlgKeyRegistered)
                {
                    strMsg = "This demo version converts only the first 25 messages of each file.\nPlease buy the full version to convert all messages.";
                    TopMostMessageBox.Show(strMsg, strDialogHeader);
                }
                if (Directory.Exists(outputFolder))
                {
                    Process.Start("explorer.exe", outputFolder);
                }
                try
                {
                    Process.Start(getRootPath(txtadd2.Text.Trim()));
                }
                catch
                {
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        /// <summary>
        /// Saves every message of the selected files as separate EML files.
        /// </summary>
        private void ConvertToEml()
        {
            try
            {
                int messageNumber = 0;
                for (int fileIndex = 0; fileIndex < arrMboxCollection.Count; fileIndex++)
                {
                    if (bCancelFlg)
                    {
                        break;
                    }
                    // Numbering restarts for each file, so names repeat only across different
                    // folders.
                    messageNumber = 0;
                    string fileName = string.Empty;
                    // A path without a backslash leaves fileName empty, so messages go straight
                    // into the output folder.
                    int pos = arrMboxCollection[fileIndex].ToString().LastIndexOf('\\');
                    if (pos != -1)
                        fileName = arrMboxCollection[fileIndex].ToString().Substring(pos + 1);
                    string outputFolder = txtadd2.Text + "/" + fileName;
                    Directory.CreateDirectory(outputFolder);

                    FileStream fStream = new FileStream(arrMboxCollection[fileIndex].ToString(), FileMode.Open, FileAccess.Read);
                    MboxrdStorageReader reader = new MboxrdStorageReader(fStream, false);
                    MailMessage message = reader.ReadNextMessage();
                    int readCount = 0;
                    while (message != null)
                    {
                        if (bCancelFlg)
                        {
                            break;
                        }
                        readCount++;
                        // In demo mode readCount reaches 26 on the 26th message, so at most 25 are
                        // saved per file.
                        if (blnFlgKeyRegistered && readCount > 25)
                        {
                            break;
                        }
                        messageNumber++;
                        // The extension is .eml when the EML radio is checked and .emlx otherwise,
                        // but the content is saved in EML format either way.
                        string extension = rdoMultipleEmailsInOnefolder.Checked ? ".eml" : ".emlx";
                        string target = outputFolder + "/" + messageNumber.ToString() + extension;
                        message.Save(target, SaveOptions.DefaultEml);
                        message = reader.ReadNextMessage();
                        ShowTotal(messageNumber);
                    }
                    fStream.Close();
                }

                string strMsg = bCancelFlg ? "Conversion stopped by the user." : "MBOX files converted successfully.";
                strMsg += "\nOutput Location: " + txtadd2.Text.Trim();
                OnClear();
                TopMostMessageBox.Show(strMsg, strDialogHeader);
                if (blnFlgKeyRegistered)
                {
                    strMsg = "This demo version converts only the first 25 messages of each file.\nPlease buy the full version to convert all messages.";
                    TopMostMessageBox.Show(strMsg, strDialogHeader);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves every message of the selected files as separate MSG files.
        /// </summary>
        private void ConvertToMsg()
        {
            try
            {
                int messageNumber = 0;
                for (int fileIndex = 0; fileIndex < arrMboxCollection.Count; fileIndex++)
                {
                    if (bCancelFlg)
                    {
                        break;
                    }
                    messageNumber = 0;
                    string fileName = string.Empty;
                    int pos = arrMboxCollection[fileIndex].ToString().LastIndexOf('\\');
                    if (pos != -1)
                        fileName = arrMboxCollection[fileIndex].ToString().Substring(pos + 1);
                    string outputFolder = txtadd2.Text + "/" + fileName;
                    Directory.CreateDirectory(outputFolder);

                    FileStream fStream = new FileStream(arrMboxCollection[fileIndex].ToString(), FileMode.Open, FileAccess.Read);
                    MboxrdStorageReader reader = new MboxrdStorageReader(fStream, false);
                    MailMessage message = reader.ReadNextMessage();
                    int readCount = 0;
                    while (message != null)
                    {
                        if (bCancelFlg)
                        {
                            break;
                        }
                        readCount++;
                        if (blnFlgKeyRegistered && readCount > 25)
                        {
                            break;
                        }
                        messageNumber++;
                        string target = outputFolder + "/" + messageNumber.ToString() + ".msg";
                        message.Save(target, SaveOptions.DefaultMsgUnicode);
                        message = reader.ReadNextMessage();
                        ShowTotal(messageNumber);
                    }
                    // The reader is disposed before its stream is closed.
                    reader.Dispose();
                    fStream.Close();
                }

                string strMsg = bCancelFlg ? "Conversion stopped by the user." : "MBOX files converted successfully.";
                strMsg += "\nOutput Location: " + txtadd2.Text.Trim();
                OnClear();
                TopMostMessageBox.Show(strMsg, strDialogHeader);
                if (blnFlgKeyRegistered)
                {
                    strMsg = "This demo version converts only the first 25 messages of each file.\nPlease buy the full version to convert all messages.";
                    TopMostMessageBox.Show(strMsg, strDialogHeader);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Designer code. Several controls are created hidden (the grid, the format radios,
        /// txtadd1, label1, progressBar1 and the status labels), progressBar2 is a marquee that
        /// ShowTotal reveals, and the file dialog allows multiple MBOX files.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMainControl));
            this.progressBar1 = new ProgressBar();
            this.openFileDialog1 = new OpenFileDialog();
            this.btnOrder = new Button();
            this.saveFileDialog1 = new SaveFileDialog();
            this.btnBuyNow = new Button();
            this.radioButton1 = new RadioButton();
            this.txtadd1 = new TextBox();
            this.label1 = new Label();
            this.lblMessages = new Label();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.lblConvertedMessages = new Label();
            this.progressBar2 = new ProgressBar();
            this.OFD_IncrMigration = new OpenFileDialog();
            this.txtUpdateMessage = new Label();
            this.labelStatusMessage = new Label();
            this.dataGridView1 = new DataGridView();
            this.groupBox1 = new GroupBox();
            this.picboxabout = new PictureBox();
            this.picboxwebsite1 = new PictureBox();
            this.picboxsupport = new PictureBox();
            this.picboxregister = new PictureBox();
            this.End = new Button();
            this.rdoNsf = new RadioButton();
            this.rdoOneEmailInOneFolder = new RadioButton();
            this.rdoMultipleEmailsInOnefolder = new RadioButton();
            this.rdoOneEmailsInMultipleFolders = new RadioButton();
            this.bttnstart = new Button();
            this.btnselectoutputfolder = new Button();
            this.txtadd2 = new TextBox();
            this.labelOr = new Label();
            this.txtadd3 = new TextBox();
            this.btnSelectFolder = new Button();
            this.cmdAddToList = new Button();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            ((ISupportInitialize)this.picboxabout).BeginInit();
            ((ISupportInitialize)this.picboxwebsite1).BeginInit();
            ((ISupportInitialize)this.picboxsupport).BeginInit();
            ((ISupportInitialize)this.picboxregister).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(422, 71);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(39, 11);
            this.progressBar1.TabIndex = 51;
            this.progressBar1.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnOrder
            // 
            this.btnOrder.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.btnOrder.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnOrder.Location = new Point(34, 407);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new Size(78, 26);
            this.btnOrder.TabIndex = 54;
            this.btnOrder.Text = "Buy Now";
            this.btnOrder.UseVisualStyleBackColor = true;
            this.btnOrder.Click += new EventHandler(this.soft_webs_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "NSF Files|*.nsf";
            this.saveFileDialog1.FileOk += new CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.BackColor = Color.White;
            this.btnBuyNow.Cursor = Cursors.Hand;
            this.btnBuyNow.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.btnBuyNow.ForeColor = Color.Red;
            this.btnBuyNow.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnBuyNow.Location = new Point(34, 406);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new Size(78, 27);
            this.btnBuyNow.TabIndex = 55;
            this.btnBuyNow.Text = "Order Now";
            this.btnBuyNow.UseVisualStyleBackColor = false;
            this.btnBuyNow.Click += new EventHandler(this.btnBuyNow_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new Point(0, 0);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(104, 24);
            this.radioButton1.TabIndex = 0;
            // 
            // txtadd1
            // 
            this.txtadd1.BackColor = Color.White;
            this.txtadd1.Location = new Point(211, 99);
            this.txtadd1.Name = "txtadd1";
            this.txtadd1.ReadOnly = true;
            this.txtadd1.Size = new Size(184, 20);
            this.txtadd1.TabIndex = 43;
            this.txtadd1.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(403, 205);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 14);
            this.label1.TabIndex = 48;
            this.label1.Visible = false;
            // 
            // lblMessages
            // 
            this.lblMessages.AutoSize = true;
            this.lblMessages.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblMessages.Location = new Point(16, 652);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new Size(0, 15);
            this.lblMessages.TabIndex = 47;
            // 
            // lblConvertedMessages
            // 
            this.lblConvertedMessages.AutoSize = true;
            this.lblConvertedMessages.Font = new Font("Arial Narrow", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblConvertedMessages.Location = new Point(413, 652);
            this.lblConvertedMessages.Name = "lblConvertedMessages";
            this.lblConvertedMessages.Size = new Size(0, 16);
            this.lblConvertedMessages.TabIndex = 57;
            // 
            // progressBar2
            // 
            this.progressBar2.BackColor = Color.Red;
            this.progressBar2.ForeColor = Color.Red;
            this.progressBar2.Location = new Point(189, 446);
            this.progressBar2.MarqueeAnimationSpeed = 1;
            this.progressBar2.Maximum = 5;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new Size(451, 11);
            this.progressBar2.Step = 1;
            this.progressBar2.Style = ProgressBarStyle.Marquee;
            this.progressBar2.TabIndex = 59;
            this.progressBar2.Visible = false;
            // 
            // OFD_IncrMigration
            // 
            this.OFD_IncrMigration.Filter = "MBOX Files (*.mbox)|*.mbox|All Files (*.*)|*.*";
            this.OFD_IncrMigration.Multiselect = true;
            // 
            // txtUpdateMessage
            // 
            this.txtUpdateMessage.AutoSize = true;
            this.txtUpdateMessage.BackColor = Color.Transparent;
            this.txtUpdateMessage.Font = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.txtUpdateMessage.ForeColor = Color.Black;
            this.txtUpdateMessage.Location = new Point(367, 83);
            this.txtUpdateMessage.Name = "txtUpdateMessage";
            this.txtUpdateMessage.Size = new Size(100, 13);
            this.txtUpdateMessage.TabIndex = 66;
            this.txtUpdateMessage.Text = "Please wait...";
            this.txtUpdateMessage.Visible = false;
            // 
            // labelStatusMessage
            // 
            this.labelStatusMessage.AutoSize = true;
            this.labelStatusMessage.BackColor = Color.Transparent;
            this.labelStatusMessage.Font = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelStatusMessage.ForeColor = Color.Black;
            this.labelStatusMessage.Location = new Point(187, 428);
            this.labelStatusMessage.Name = "labelStatusMessage";
            this.labelStatusMessage.Size = new Size(231, 13);
            this.labelStatusMessage.TabIndex = 67;
            this.labelStatusMessage.Text = "Conversion in progress, please wait...";
            this.labelStatusMessage.Visible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(28, 99);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.DefaultCellStyle.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = Color.Green;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(216, 10);
            this.dataGridView1.TabIndex = 49;
            this.dataGridView1.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.FlatStyle = FlatStyle.Popup;
            this.groupBox1.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.groupBox1.Location = new Point(569, 361);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(22, 13);
            this.groupBox1.TabIndex = 63;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Conversion Options";
            this.groupBox1.Visible = false;
            // 
            // picboxabout
            // 
            this.picboxabout.BackColor = Color.Transparent;
            this.picboxabout.Cursor = Cursors.Hand;
            this.picboxabout.Location = new Point(42, 255);
            this.picboxabout.Name = "picboxabout";
            this.picboxabout.Size = new Size(75, 66);
            this.picboxabout.TabIndex = 72;
            this.picboxabout.TabStop = false;
            this.picboxabout.Click += new EventHandler(this.picboxabout_Click);
            // 
            // picboxwebsite1
            // 
            this.picboxwebsite1.BackColor = Color.Transparent;
            this.picboxwebsite1.Cursor = Cursors.Hand;
            this.picboxwebsite1.Location = new Point(42, 32);
            this.picboxwebsite1.Name = "picboxwebsite1";
            this.picboxwebsite1.Size = new Size(75, 63);
            this.picboxwebsite1.TabIndex = 73;
            this.picboxwebsite1.TabStop = false;
            this.picboxwebsite1.Click += new EventHandler(this.picboxwebsite1_Click);
            // 
            // picboxsupport
            // 
            this.picboxsupport.BackColor = Color.Transparent;
            this.picboxsupport.Cursor = Cursors.Hand;
            this.picboxsupport.Location = new Point(40, 146);
            this.picboxsupport.Name = "picboxsupport";
            this.picboxsupport.Size = new Size(77, 64);
            this.picboxsupport.TabIndex = 74;
            this.picboxsupport.TabStop = false;
            this.picboxsupport.Click += new EventHandler(this.picboxsupport_Click);
            // 
            // picboxregister
            // 
            this.picboxregister.BackColor = Color.Transparent;
            this.picboxregister.Cursor = Cursors.Hand;
            this.picboxregister.Location = new Point(215, 543);
            this.picboxregister.Name = "picboxregister";
            this.picboxregister.Size = new Size(204, 20);
            this.picboxregister.TabIndex = 75;
            this.picboxregister.TabStop = false;
            this.picboxregister.Click += new EventHandler(this.picboxregister_Click);
            // 
            // End
            // 
            this.End.BackColor = Color.White;
            this.End.BackgroundImageLayout = ImageLayout.None;
            this.End.Enabled = false;
            this.End.FlatAppearance.BorderSize = 0;
            this.End.FlatStyle = FlatStyle.Flat;
            this.End.ForeColor = Color.White;
            this.End.Location = new Point(179, 529);
            this.End.Margin = new Padding(4);
            this.End.Name = "End";
            this.End.Size = new Size(249, 38);
            this.End.TabIndex = 79;
            this.End.UseVisualStyleBackColor = false;
            // 
            // rdoNsf
            // 
            this.rdoNsf.AutoSize = true;
            this.rdoNsf.BackColor = Color.Transparent;
            this.rdoNsf.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.rdoNsf.ForeColor = Color.Purple;
            this.rdoNsf.Location = new Point(184, 264);
            this.rdoNsf.Name = "rdoNsf";
            this.rdoNsf.Size = new Size(51, 18);
            this.rdoNsf.TabIndex = 0;
            this.rdoNsf.Text = "NSF";
            this.rdoNsf.UseVisualStyleBackColor = false;
            this.rdoNsf.Visible = false;
            this.rdoNsf.Click += new EventHandler(this.rdoFormat_Click);
            // 
            // rdoOneEmailInOneFolder
            // 
            this.rdoOneEmailInOneFolder.AutoSize = true;
            this.rdoOneEmailInOneFolder.BackColor = Color.Transparent;
            this.rdoOneEmailInOneFolder.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.rdoOneEmailInOneFolder.ForeColor = Color.Purple;
            this.rdoOneEmailInOneFolder.Location = new Point(367, 264);
            this.rdoOneEmailInOneFolder.Name = "rdoOneEmailInOneFolder";
            this.rdoOneEmailInOneFolder.Size = new Size(61, 18);
            this.rdoOneEmailInOneFolder.TabIndex = 2;
            this.rdoOneEmailInOneFolder.Text = "EMLX";
            this.rdoOneEmailInOneFolder.UseVisualStyleBackColor = false;
            this.rdoOneEmailInOneFolder.Visible = false;
            this.rdoOneEmailInOneFolder.Click += new EventHandler(this.rdoFormat_Click);
            // 
            // rdoMultipleEmailsInOnefolder
            // 
            this.rdoMultipleEmailsInOnefolder.AutoSize = true;
            this.rdoMultipleEmailsInOnefolder.BackColor = Color.Transparent;
            this.rdoMultipleEmailsInOnefolder.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.rdoMultipleEmailsInOnefolder.ForeColor = Color.Purple;
            this.rdoMultipleEmailsInOnefolder.Location = new Point(306, 264);
            this.rdoMultipleEmailsInOnefolder.Name = "rdoMultipleEmailsInOnefolder";
            this.rdoMultipleEmailsInOnefolder.Size = new Size(52, 18);
            this.rdoMultipleEmailsInOnefolder.TabIndex = 1;
            this.rdoMultipleEmailsInOnefolder.Text = "EML";
            this.rdoMultipleEmailsInOnefolder.UseVisualStyleBackColor = false;
            this.rdoMultipleEmailsInOnefolder.Visible = false;
            this.rdoMultipleEmailsInOnefolder.Click += new EventHandler(this.rdoFormat_Click);
            // 
            // rdoOneEmailsInMultipleFolders
            // 
            this.rdoOneEmailsInMultipleFolders.AutoSize = true;
            this.rdoOneEmailsInMultipleFolders.BackColor = Color.Transparent;
            this.rdoOneEmailsInMultipleFolders.Checked = true;
            this.rdoOneEmailsInMultipleFolders.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.rdoOneEmailsInMultipleFolders.ForeColor = Color.Purple;
            this.rdoOneEmailsInMultipleFolders.Location = new Point(245, 264);
            this.rdoOneEmailsInMultipleFolders.Name = "rdoOneEmailsInMultipleFolders";
            this.rdoOneEmailsInMultipleFolders.Size = new Size(55, 18);
            this.rdoOneEmailsInMultipleFolders.TabIndex = 3;
            this.rdoOneEmailsInMultipleFolders.TabStop = true;
            this.rdoOneEmailsInMultipleFolders.Text = "MSG";
            this.rdoOneEmailsInMultipleFolders.UseVisualStyleBackColor = false;
            this.rdoOneEmailsInMultipleFolders.Visible = false;
            this.rdoOneEmailsInMultipleFolders.Click += new EventHandler(this.rdoFormat_Click);
            // 
            // bttnstart
            // 
            this.bttnstart.BackColor = Color.FromArgb(89, 136, 204);
            this.bttnstart.Cursor = Cursors.Hand;
            this.bttnstart.FlatStyle = FlatStyle.Flat;
            this.bttnstart.Font = new Font("Verdana", 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.bttnstart.ForeColor = Color.White;
            this.bttnstart.ImageAlign = ContentAlignment.MiddleLeft;
            this.bttnstart.Location = new Point(655, 519);
            this.bttnstart.Name = "bttnstart";
            this.bttnstart.Size = new Size(110, 41);
            this.bttnstart.TabIndex = 81;
            this.bttnstart.Text = "Convert";
            this.bttnstart.UseVisualStyleBackColor = false;
            this.bttnstart.Click += new EventHandler(this.bttnstart_Click);
            // 
            // btnselectoutputfolder
            // 
            this.btnselectoutputfolder.BackColor = Color.FromArgb(1, 72, 178);
            this.btnselectoutputfolder.FlatStyle = FlatStyle.Flat;
            this.btnselectoutputfolder.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnselectoutputfolder.ForeColor = Color.White;
            this.btnselectoutputfolder.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnselectoutputfolder.Location = new Point(626, 298);
            this.btnselectoutputfolder.Name = "btnselectoutputfolder";
            this.btnselectoutputfolder.Size = new Size(122, 30);
            this.btnselectoutputfolder.TabIndex = 82;
            this.btnselectoutputfolder.Text = "Browse...";
            this.btnselectoutputfolder.UseVisualStyleBackColor = false;
            this.btnselectoutputfolder.Click += new EventHandler(this.btnselectoutputfolder_Click);
            // 
            // txtadd2
            // 
            this.txtadd2.BackColor = Color.FromArgb(224, 224, 224);
            this.txtadd2.Font = new Font("Verdana", 9.75f, FontStyle.Bold);
            this.txtadd2.Location = new Point(223, 332);
            this.txtadd2.Multiline = true;
            this.txtadd2.Name = "txtadd2";
            this.txtadd2.ReadOnly = true;
            this.txtadd2.Size = new Size(525, 25);
            this.txtadd2.TabIndex = 83;
            // 
            // labelOr
            // 
            this.labelOr.AutoSize = true;
            this.labelOr.BackColor = Color.Transparent;
            this.labelOr.Font = new Font("Verdana", 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelOr.ForeColor = Color.Gray;
            this.labelOr.Location = new Point(580, 200);
            this.labelOr.Name = "labelOr";
            this.labelOr.Size = new Size(25, 18);
            this.labelOr.TabIndex = 99;
            this.labelOr.Text = "OR";
            // 
            // txtadd3
            // 
            this.txtadd3.BackColor = Color.FromArgb(224, 224, 224);
            this.txtadd3.Font = new Font("Verdana", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.txtadd3.Location = new Point(224, 228);
            this.txtadd3.Multiline = true;
            this.txtadd3.Name = "txtadd3";
            this.txtadd3.ReadOnly = true;
            this.txtadd3.Size = new Size(525, 25);
            this.txtadd3.TabIndex = 97;
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.BackColor = Color.FromArgb(1, 72, 178);
            this.btnSelectFolder.FlatAppearance.BorderSize = 0;
            this.btnSelectFolder.FlatStyle = FlatStyle.Flat;
            this.btnSelectFolder.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnSelectFolder.ForeColor = Color.White;
            this.btnSelectFolder.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSelectFolder.Location = new Point(611, 195);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new Size(137, 30);
            this.btnSelectFolder.TabIndex = 98;
            this.btnSelectFolder.Text = "Select Folder";
            this.btnSelectFolder.UseVisualStyleBackColor = false;
            this.btnSelectFolder.Click += new EventHandler(this.btnSelectFolder_Click);
            // 
            // cmdAddToList
            // 
            this.cmdAddToList.BackColor = Color.FromArgb(1, 72, 178);
            this.cmdAddToList.FlatAppearance.BorderSize = 0;
            this.cmdAddToList.FlatStyle = FlatStyle.Flat;
            this.cmdAddToList.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.cmdAddToList.ForeColor = Color.White;
            this.cmdAddToList.ImageAlign = ContentAlignment.MiddleLeft;
            this.cmdAddToList.Location = new Point(429, 195);
            this.cmdAddToList.Name = "cmdAddToList";
            this.cmdAddToList.Size = new Size(142, 30);
            this.cmdAddToList.TabIndex = 96;
            this.cmdAddToList.Text = "Select MBOX Files";
            this.cmdAddToList.UseVisualStyleBackColor = false;
            this.cmdAddToList.Click += new EventHandler(this.cmdAddToList_Click);
            // 
            // frmMainControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(799, 597);
            this.Controls.Add(this.labelOr);
            this.Controls.Add(this.txtadd3);
            this.Controls.Add(this.btnSelectFolder);
            this.Controls.Add(this.cmdAddToList);
            this.Controls.Add(this.btnselectoutputfolder);
            this.Controls.Add(this.txtadd2);
            this.Controls.Add(this.bttnstart);
            this.Controls.Add(this.End);
            this.Controls.Add(this.picboxregister);
            this.Controls.Add(this.picboxsupport);
            this.Controls.Add(this.picboxwebsite1);
            this.Controls.Add(this.picboxabout);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.rdoOneEmailInOneFolder);
            this.Controls.Add(this.rdoOneEmailsInMultipleFolders);
            this.Controls.Add(this.rdoMultipleEmailsInOnefolder);
            this.Controls.Add(this.labelStatusMessage);
            this.Controls.Add(this.txtUpdateMessage);
            this.Controls.Add(this.rdoNsf);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.lblConvertedMessages);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnOrder);
            this.Controls.Add(this.btnBuyNow);
            this.Controls.Add(this.txtadd1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMessages);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "frmMainControl";
            this.RightToLeft = RightToLeft.No;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MBOX to NSF Converter";
            this.Load += new EventHandler(this.frmMainControl_Load);
            ((ISupportInitialize)this.dataGridView1).EndInit();
            ((ISupportInitialize)this.picboxabout).EndInit();
            ((ISupportInitialize)this.picboxwebsite1).EndInit();
            ((ISupportInitialize)this.picboxsupport).EndInit();
            ((ISupportInitialize)this.picboxregister).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Can be called from either thread; off the UI thread it re-invokes itself through Invoke.
        /// The first block sets the counter label and shows the marquee; the second picks the
        /// status text: -1 connecting, 0 reading, 1 the singular form, -2 leaves it unchanged, and
        /// any other value the plural form. For example, 7 with "inbox.mbox" gives "inbox.mbox : 7
        /// messages converted".
        /// </summary>
        public void ShowTotal(int Total)
        {
            try
            {
                if (!lblConvertedMessages.InvokeRequired)
                {
                    lblConvertedMessages.Text = "Converted Messages: " + Total.ToString();
                    progressBar2.Visible = true;
                    labelStatusMessage.Visible = true;
                }
                else
                {
                    ShowTotalDelegate d = new ShowTotalDelegate(ShowTotal);
                    this.Invoke(d, new object[] { Total });
                }
            }
            catch
            { }
            try
            {
                if (labelStatusMessage.InvokeRequired)
                {
                    ShowTotalDelegate d = new ShowTotalDelegate(ShowTotal);
                    this.Invoke(d, new object[] { Total });
                }
                else if (Total == -1)
                {
                    labelStatusMessage.Visible = true;
                    labelStatusMessage.Text = "Connecting to Lotus Notes, please wait...";
                }
                else if (Total == 0)
                {
                    labelStatusMessage.Visible = true;
                    labelStatusMessage.Text = "Reading mailbox, please wait...";
                }
                else if (Total == 1)
                {
                    labelStatusMessage.Visible = true;
                    labelStatusMessage.Text = sCurrentFileName + " : " + "1 message converted";
                }
                else if (Total != -2)
                {
                    labelStatusMessage.Visible = true;
                    labelStatusMessage.Text = sCurrentFileName + " : " + Total.ToString() + " messages converted";
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Clears the hidden folder path and puts the placeholder row back in the grid.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            txtadd1.Text = string.Empty;
            addOldPath();
        }

        private void rdoFormat_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the Aspose.Email licence from an in-memory UTF-8 stream; it must run before any
        /// Aspose call, which the Load handler ensures.
        /// </summary>
        private void Common()
        {
            string MatchKey = "ASPOSE_LICENSE_XML_PLACEHOLDER";
            byte[] bytes1 = System.Text.Encoding.UTF8.GetBytes(MatchKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes1);
            new Aspose.Email.License().SetLicense(ms);
        }

        /// <summary>
        /// XORs each byte with iValue into a new array of the same length, so applying it twice
        /// with the same value restores the input; for example, 65 with 10 becomes 75. With iValue
        /// 10 every result stays below 256, so Convert.ToByte never overflows.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] b1 = new byte[szData.Length];

            for (int i = 0; i < szData.Length; i++)
            {
                b1[i] = System.Convert.ToByte(szData[i] ^ iValue);
            }

            return b1;
        }

        /// <summary>
        /// Resets inputs, output path, progress controls, the button states and both flags; from
        /// the worker thread it re-invokes itself on the UI thread. Callers must read txtadd2,
        /// bCancelFlg and bErrorFlg first. It re-checks the MSG radio, so the next output choice
        /// takes the folder branch.
        /// </summary>
        private void OnClear()
        {
            try
            {
                if (!txtadd1.InvokeRequired)
                {
                    arrMboxCollection.Clear();
                    txtadd1.Text = string.Empty;
                    txtadd2.Text = string.Empty;
                    txtadd3.Text = string.Empty;
                    addOldPath();
                    progressBar1.Value = 0;
                    progressBar1.Visible = false;
                    txtUpdateMessage.Visible = false;
                    progressBar2.Visible = false;
                    labelStatusMessage.Visible = false;
                    lblMessages.Text = string.Empty;
                    label1.Text = string.Empty;
                    lblConvertedMessages.Text = string.Empty;
                    rdoOneEmailsInMultipleFolders.Checked = true;
                    bttnstart.Text = "Convert";
                    cmdAddToList.Enabled = true;
                    btnselectoutputfolder.Enabled = true;
                    bCancelFlg = false;
                    bErrorFlg = false;
                }
                else
                {
                    SetByTextDelegate d = new SetByTextDelegate(OnClear);
                    this.Invoke(d);
                }
            }
            catch
            { }

        }
        private string getImageName(string sFileName)
        {
            // Only '/' is searched for: "out/a/b.nsf" gives "b.nsf", and a name without '/' comes
            // back whole.
            int pos = sFileName.LastIndexOf(@"/");
            if (pos != -1)
            {
                return sFileName.Substring(pos + 1, sFileName.Length - pos - 1);
            }
            else
                return sFileName;
        }

        /// <summary>
        /// Returns the path without the file name.
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns>Folder path</returns>
        private string getRootPath(string sFileName)
        {
            // Only '/' counts as a separator: "D:\out/x.nsf" gives "D:\out", while a path with
            // only backslashes is returned unchanged.
            int pos = sFileName.LastIndexOf(@"/");
            if (pos != -1)
            {
                return sFileName.Substring(0, pos);
            }
            else
                return sFileName;
        }
        private string ConvertTitleCase(string folderName)
        {
            // Lower-casing first matters because ToTitleCase leaves all-capital words alone: "SENT
            // ITEMS" becomes "Sent Items".
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(folderName.ToLower());
        }
        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Runs the registration program with the key name, blocks the UI until it exits, then
            // calls validateMe again so the form picks up the new mode.
            System.Diagnostics.Process proc = System.Diagnostics.Process.Start("Register.exe", splShortCut);
            proc.WaitForExit();
            bool bTmpFlg; bTmpFlg = validateMe();
        }

        /// <summary>
        /// To validate Exit event.
        /// This message shows Exit Warning Messages for 
        /// confirmation to Exit
        /// </summary> 
        private void frmMainControl_FormClosing(Object sender,
        System.Windows.Forms.FormClosingEventArgs e)
        {
            // Runs for every close request; Yes opens the vendor site, kills processes whose names
            // contain "powerbrow" and lets the close go on, while No cancels it.
            string strMessage = "Do you want to exit the application?";

            DialogResult result = MessageBox.Show(strMessage, strDialogHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);


            if (result == DialogResult.Yes)
            {
                Process.Start("https://www.converter-vendor.example/");
                foreach (Process p in Process.GetProcesses())
                {
                    string str = p.ProcessName.ToLower();
                    if (str.Contains("powerbrow"))
                        p.Kill();
                }
                return;
            }
            e.Cancel = true;
        }

        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
        }

        private void picboxabout_Click(object sender, EventArgs e)
        {
            // Opens the About window modally.
            new About().ShowDialog();
        }

        private void picboxwebsite1_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.converter-vendor.example/software-tools/mbox-to-nsf-converter/");
        }

        private void picboxsupport_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.converter-vendor.example/support/");
        }

        private void picboxregister_Click(object sender, EventArgs e)
        {
            // The relative name is resolved against the current directory; validateMe disables
            // this picture in full mode.
            if (File.Exists("RegisterProduct.exe"))
            {
                Process proc = Process.Start("RegisterProduct.exe", splShortCut);
                proc.WaitForExit();
                bool bTmpFlg = validateMe();
            }
        }

        #region START BUTTON
        /// <summary>
        /// The button doubles as Start and Stop depending on its text. Stop only sets bCancelFlg,
        /// which the worker notices at its next file or message check; Start checks the inputs and
        /// launches OnConvert on a new thread.
        /// </summary>
        private void bttnstart_Click(object sender, EventArgs e)
        {
            string strMessage;
            try
            {

                if (bttnstart.Text == "Stop")
                {
                    // The worker is paused so it makes no progress while the confirmation dialog
                    // is open.
                    if (ThrdCurrent != null)

                        ThrdCurrent.Suspend();
                    strMessage = "Do you want to stop the conversion?";

                    DialogResult result = MessageBox.Show(strMessage, strDialogHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        bCancelFlg = true;
                    }
                    else
                    {
                        // Answering No clears any earlier cancel request.
                        bCancelFlg = false;
                    }
                    if (ThrdCurrent != null)

                        ThrdCurrent.Resume();
                }
                else
                {

                    // Both the input list and an output location are required before a worker
                    // starts.
                    if (arrMboxCollection.Count == 0)
                    {
                        strMessage = "Please select the MBOX files to convert.";

                        MessageBox.Show(strMessage, strDialogHeader, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (!(txtadd2.Text.Trim() == string.Empty))
                    {
                        ThrdCurrent = null;

                        // Both modes run the same OnConvert; when CfName matches neither string,
                        // nothing starts and the button stays on Convert.
                        if (CfName == "NSF Only - MIME")
                        {
                            ThrdCurrent = new Thread(new ThreadStart(OnConvert));
                            if (ThrdCurrent != null)
                            {
                                // Locking the selection buttons keeps the input list and output
                                // path from changing while the worker reads them.
                                bttnstart.Text = "Stop";
                                cmdAddToList.Enabled = false;
                                btnselectoutputfolder.Enabled = false;
                            }
                            ThrdCurrent.Start();
                        }
                        else if (CfName == "Single NSF - MIME")
                        {
                            ThrdCurrent = new Thread(new ThreadStart(OnConvert));
                            if (ThrdCurrent != null)
                            {
                                bttnstart.Text = "Stop";
                                cmdAddToList.Enabled = false;
                                btnselectoutputfolder.Enabled = false;
                            }
                            ThrdCurrent.Start();
                        }
                    }
                    else
                    {
                        strMessage = "Please select the output location.";

                        MessageBox.Show(strMessage, strDialogHeader, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Replaces the input list with every .mbox file found under the chosen folder, and mirrors
        /// the folder into txtadd3 and the hidden txtadd1.
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            try
            {
                ArrayList tmpArrayList = new ArrayList();
                PPF_FileDetail fileDetail = null;
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    txtadd3.Text = folderBrowserDialog1.SelectedPath;
                    txtadd1.Text = folderBrowserDialog1.SelectedPath;
                    arrMboxCollection.Clear();
                    int itmpcnt = 1;
                    foreach (string fileIns in Directory.GetFiles(txtadd1.Text.Trim(), "*.*", SearchOption.AllDirectories))
                    {
                        // Folder selection takes .mbox files at any depth, unlike the list built
                        // by AddItemToArrMboxCollection.
                        if (fileIns.ToLower().EndsWith(".mbox"))
                        {
                            arrMboxCollection.Add(fileIns);
                            fileDetail = new PPF_FileDetail();
                            fileDetail.FileName = fileIns;
                            itmpcnt++;
                            tmpArrayList.Add(fileDetail);
                        }
                    }
                    if (arrMboxCollection.Count != 0)
                        label1.Text = arrMboxCollection.Count.ToString() + @"Files";
                    else
                        label1.Text = arrMboxCollection.Count.ToString() + @"Files";


                    dataGridView1.DataSource = null;
                    dataGridView1.DataSource = arrColForGrid;
                    // The hidden progress bar's maximum follows the number of files found.
                    progressBar1.Maximum = arrMboxCollection.Count;
                }
            }
            catch
            {
            }
        }
    }
}
