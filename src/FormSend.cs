/*
 * Provides a Windows Forms window for sending ICAP requests: the user enters host, port and
 * service, picks one of four methods and a set of files, and the form drives an IcapConnection to
 * connect, query options or scan files. One IcapConnection field is shared by the Connect button
 * and all send paths. A send reuses that connection while it reports connected and otherwise
 * builds a new one from the current fields, disposing the old one first. Every status line goes
 * both to the request or response text box and, by append, to a per-instance pair of dump files
 * under a Dumps folder. While a call runs, the input group, buttons and cursor are locked, and
 * finally blocks restore them. On closing, the connection is disposed and the full text of both
 * panes is written to separate end-of-session files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using IcapClientDll;

namespace IcapClientWinforms {
    /// <summary>
    /// Event handlers run on the UI thread, and the IcapConnection calls here are synchronous,
    /// their return values used directly, so handlers switch to the wait cursor and disable inputs
    /// before calling out.
    /// </summary>
    public class FormSend : Form {
        /// <summary>
        /// Shared by Connect and all four send methods; null until the first connect attempt. Each
        /// replacement disposes the previous instance before assigning, and FormClosing disposes
        /// the last one.
        /// </summary>
        IcapConnection icapConnection;
        /// <summary>
        /// Full paths of the request and response dump files, fixed in the constructor; every
        /// logged message is appended to one of them, and the closing handler derives the _end file
        /// names from them.
        /// </summary>
        string strResponseFilePath, strRequestFilePath;

        #region UI
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageListSend;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Panel panelResponse;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelInput;
        /// <summary>
        /// Holds all input controls, including Connect, Send and both browse buttons, so disabling
        /// it during a call disables all of them at once.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxInput;
        /// <summary>
        /// Set invisible in the designer and placed at the same location as the Send button.
        /// </summary>
        private System.Windows.Forms.Button buttonBrowseFolder;
        private System.Windows.Forms.Label labelFiles;
        /// <summary>
        /// Holds the full file paths to scan; selection mode is None, so the list only displays
        /// paths. A browse action replaces its contents, and each RESPMOD, REQMOD or FILEMOD send
        /// passes every item.
        /// </summary>
        private System.Windows.Forms.ListBox listBoxFiles;
        /// <summary>
        /// Typed input is limited to digits by textBox_KeyPress; Reset restores its Tag value 1024.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxPreviewSize;
        private System.Windows.Forms.Label labelPreviewSize;
        /// <summary>
        /// Item order OPTIONS, RESPMOD, REQMOD, FILEMOD maps to indexes 0 to 3, which
        /// buttonSend_Click and each send method compare against; reordering the items breaks that
        /// mapping.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxMethod;
        private System.Windows.Forms.Label labelMethod;
        private System.Windows.Forms.TextBox textBoxServiceName;
        private System.Windows.Forms.Label labelServiceName;
        /// <summary>
        /// Typed input is limited to digits and MaxLength is 5; Reset restores its Tag value 1344.
        /// Its text goes through Convert.ToInt32 whenever a connection is built.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.TextBox textBoxHostname;
        private System.Windows.Forms.Label labelHostname;
        private System.Windows.Forms.Label labelStatus;
        /// <summary>
        /// Read-only running log of status lines and server replies; every text added here is also
        /// appended to the response dump file.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxResponse;
        private System.Windows.Forms.Button buttonReset;
        /// <summary>
        /// The form's AcceptButton, so Enter triggers a send; its caption switches between Send and
        /// Scan with the selected method.
        /// </summary>
        private System.Windows.Forms.Button buttonSend;
        /// <summary>
        /// Starts disabled in the designer and is enabled by textBox_TextChanged only while host,
        /// port and service name are all non-empty.
        /// </summary>
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.ToolTip toolTipSend;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button buttonBrowseFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label labelRequest;
        /// <summary>
        /// Read-only running log of request payloads; every text added here is also appended to the
        /// request dump file.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxRequest;
        private System.Windows.Forms.Button buttonClearAreas;
        #endregion

        /// <summary>
        /// Builds the controls first, then prepares the dump folder and file names. No dump file is
        /// created here, since File.AppendAllText creates each one on its first append.
        /// </summary>
        public FormSend() {
            InitializeComponent();
            // The path is relative, so the Dumps folder is resolved against the process's current
            // working directory, which need not be the executable's folder.
            string strLogPath = Path.GetFullPath("Dumps");
            // The folder must exist up front because File.AppendAllText creates missing files but
            // not missing directories.
            if (!Directory.Exists(strLogPath)) { Directory.CreateDirectory(strLogPath); }
            // The long date and time strings can hold colons, which Windows forbids in file names,
            // so both names are rewritten below. Hyphens are replaced too, so each name uses one
            // separator style. One pair of dump files is made per form instance, and every later
            // append goes to it.
            strResponseFilePath = Path.Combine(strLogPath, $"resp_dump_{DateTime.Now.ToLongDateString()}_{DateTime.Now.ToLongTimeString()}.txt".Replace(":", "_").Replace("-", "_"));
            strRequestFilePath = Path.Combine(strLogPath, $"req_dump_{DateTime.Now.ToLongDateString()}_{DateTime.Now.ToLongTimeString()}.txt".Replace(":", "_").Replace("-", "_"));
        }

        /// <summary>
        /// Restores defaults from each control's Tag: port 1344 and preview size 1024. Hostname and
        /// service name carry no Tag, so as string yields null and those boxes end up empty, which
        /// fires textBox_TextChanged and disables Connect. This also runs on Esc, since the button
        /// is the form's CancelButton. The current connection is left untouched.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e) {
            textBoxHostname.Text = textBoxHostname.Tag as string;
            textBoxPort.Text = textBoxPort.Tag as string;
            textBoxServiceName.Text = textBoxServiceName.Tag as string;
            // Back to OPTIONS; this fires comboBoxMethod_SelectedIndexChanged, which resets the
            // button caption to Send.
            comboBoxMethod.SelectedIndex = 0;
            textBoxPreviewSize.Text = textBoxPreviewSize.Tag as string;
            listBoxFiles.Items.Clear();
            textBoxHostname.Focus();
        }

        /// <summary>
        /// Called from the Load handler so the drop-down list starts on OPTIONS instead of showing
        /// no selection.
        /// </summary>
        private void Init() {
            comboBoxMethod.SelectedIndex = 0;
        }

        /// <summary>
        /// Shared by the port and preview-size boxes. A keystroke is swallowed unless it is a digit
        /// or a control character, so Backspace and Ctrl shortcuts still pass; typing 'a' is
        /// dropped while '7' is accepted.
        /// </summary>
        [SuppressMessage("Usage", "CA1801:Review unused parameters", Justification = "Event Handler")]
        private void textBox_KeyPress(object sender, KeyPressEventArgs e) {
            e.Handled = !Char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        /// <summary>
        /// Explicit connect: it always discards any existing connection and builds a new one from
        /// the current fields, whereas the send methods keep one that is already connected. It logs
        /// the attempt, the options request text and the outcome, then reports by message box.
        /// Errors, such as a port Convert.ToInt32 cannot parse, go to fnShowExceptionMessageBox.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void buttonConnect_Click(object sender, EventArgs e) {
            try {
                // The attempt is logged before any state changes, so the log records it even when
                // the constructor below throws.
                string strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connecting to Server with hostname - {textBoxHostname.Text} on port number - {textBoxPort.Text}{Environment.NewLine}";
                textBoxResponse.Text += strMessage;
                File.AppendAllText(strResponseFilePath, strMessage);
                // Inputs are locked before the blocking constructor call, so the fields cannot be
                // edited and no second attempt can start mid-connect.
                buttonConnect.Enabled = false;
                Cursor = Cursors.WaitCursor;
                groupBoxInput.Enabled = false;
                // The old instance is disposed before the field is overwritten, so at most one
                // connection is held at a time.
                icapConnection?.Dispose();
                // IsConnected is read right after this constructor returns, so the connection
                // attempt happens during construction.
                icapConnection = new IcapConnection(textBoxHostname.Text, Convert.ToInt32(textBoxPort.Text), textBoxServiceName.Text, comboBoxMethod.SelectedText, -1);
                // The new connection's options request text goes to the request pane and file,
                // prefixed by the time, e.g. "14:05:09 -- " followed by the payload.
                string strRequestText = DateTime.Now.ToLongTimeString() + " -- " + icapConnection.strOptionsRequestPayload;
                textBoxRequest.Text += strRequestText;
                File.AppendAllText(strRequestFilePath, strRequestText);
                if (icapConnection != null) {
                    // Both outcomes end their status line with a blank line, separating this block
                    // from the next entry in the log.
                    if (icapConnection.IsConnected) {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connected to ICAP Server.{Environment.NewLine}{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        MessageBox.Show("Successfully connected to ICAP Server.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    } else {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Failed to connect to ICAP Server.{Environment.NewLine}{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        MessageBox.Show("Unable to connect to ICAP server with the credentials you have provided.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            } catch (Exception ex) {
                fnShowExceptionMessageBox("Connection to ICAP Server", ex);
            } finally {
                // Runs after success, failure and exception alike, so the form does not stay
                // locked after a connect attempt.
                Cursor = Cursors.Default;
                groupBoxInput.Enabled = true;
                buttonConnect.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the error, then appends the same text to the response dump without a trailing
        /// newline, so the next entry in the file continues on that line. Any failure inside, such
        /// as a write error on the dump file, is swallowed, so this method does not throw.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "Nothing to do")]
        private void fnShowExceptionMessageBox(string strFunction, Exception ex) {
            try {
                string strMessage = $"Error in {strFunction}: {ex.Message}";
                MessageBox.Show(strMessage, "ICAP", MessageBoxButtons.OK, MessageBoxIcon.Error);
                File.AppendAllText(strResponseFilePath, strMessage);
            } catch (Exception) { }
        }

        /// <summary>
        /// Wired to the host, port and service-name boxes; recomputes Connect's enabled state on
        /// every edit. For example, host "srv", an empty port and service "avscan" leave Connect
        /// disabled until a port digit is typed.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void textBox_TextChanged(object sender, EventArgs e) {
            try {
                if (!string.IsNullOrEmpty(textBoxHostname.Text)
                    && !string.IsNullOrEmpty(textBoxPort.Text)
                    && !string.IsNullOrEmpty(textBoxServiceName.Text)) {
                    buttonConnect.Enabled = true;
                } else {
                    buttonConnect.Enabled = false;
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Selects OPTIONS and then calls the text-change handler once, so Connect's state matches
        /// the initial field contents; sender and args are passed only to satisfy the handler
        /// signature.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "Nothing to do")]
        private void FormSend_Load(object sender, EventArgs e) {
            try {
                Init();
                textBox_TextChanged(sender, e);
            } catch (Exception) { }
        }

        /// <summary>
        /// Dispatches by combo index to one of the four send methods, each of which re-checks its
        /// inputs and the index. Exceptions escaping them are swallowed here, and the finally block
        /// restores the cursor, Send button and input group that the send methods lock while they
        /// work.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Usage", "CA1501:Avoid excessive inheritance", Justification = "<Pending>")]
        private void buttonSend_Click(object sender, EventArgs e) {
            try {
                // An index of -1 (no selection) or anything above 3 lands in the default branch.
                switch (comboBoxMethod.SelectedIndex) {
                    case 0:
                        fnSendOptions();
                        break;
                    case 1:
                        fnSendRespMod();
                        break;
                    case 2:
                        fnSendReqMod();
                        break;
                    case 3:
                        fnSendFileMod();
                        break;
                    default:
                        MessageBox.Show("Wrong method selected.", "Wrong method.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            } catch (Exception) { }
            finally {
                Cursor = Cursors.Default;
                buttonSend.Enabled = true;
                groupBoxInput.Enabled = true;
            }
        }

        /// <summary>
        /// Replaces the file list with the files under the chosen folder, recursing into subfolders
        /// through SearchOption.AllDirectories with the pattern "*.". Cancelling the dialog, or a
        /// path that does not exist, leaves the list unchanged. If enumeration throws, the
        /// exception is swallowed after the list was already cleared, so the list ends up empty.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void buttonBrowse_Click(object sender, EventArgs e) {
            try {
                if (folderBrowserDialog.ShowDialog().Equals(DialogResult.OK)) {
                    if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath) && Directory.Exists(folderBrowserDialog.SelectedPath)) {
                        if (listBoxFiles.Items.Count > 0) { listBoxFiles.Items.Clear(); }
                        listBoxFiles.Items.AddRange(Directory.EnumerateFiles(folderBrowserDialog.SelectedPath, "*.", SearchOption.AllDirectories).ToArray());
                    }
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Multiselect is on, so FileNames can hold several full paths; they replace the current
        /// list in the order the dialog returns them. Cancelling leaves the list unchanged.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void buttonBrowseFile_Click(object sender, EventArgs e) {
            try {
                if (openFileDialog.ShowDialog().Equals(DialogResult.OK)) {
                    if (openFileDialog.FileNames.Length > 0) {
                        if (listBoxFiles.Items.Count > 0) { listBoxFiles.Items.Clear(); }
                        listBoxFiles.Items.AddRange(openFileDialog.FileNames);
                    }
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Sends an ICAP OPTIONS query. It validates the fields and that OPTIONS is selected, locks
        /// the UI, makes sure a connection exists, then calls fnGetServerOptions and logs the
        /// reply. When the reply is null or empty, it logs the connection's Error text instead.
        /// This method does not unlock the UI: buttonSend_Click's finally does that, while this
        /// method's own finally only scrolls the response pane.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private void fnSendOptions() {
            try {
                if (!string.IsNullOrEmpty(textBoxHostname.Text)
                    && !string.IsNullOrEmpty(textBoxPort.Text)
                    && !string.IsNullOrEmpty(textBoxServiceName.Text)
                    && comboBoxMethod.SelectedIndex == 0) {
                    buttonSend.Enabled = false;
                    groupBoxInput.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- Getting ICAP Server Options.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    // This stays true when a connected one already exists, which is reused.
                    bool bConnected = true;
                    // A connection is created here only when none exists yet or the last one
                    // failed. Once one is connected, later sends reuse it even if host, port or
                    // service were edited since. Only Connect builds a new one from the fields.
                    if (icapConnection == null || !icapConnection.IsConnected) {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connecting to Server with hostname - {textBoxHostname.Text} on port number - {textBoxPort.Text}.....{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        icapConnection?.Dispose();
                        icapConnection = new IcapConnection(textBoxHostname.Text, Convert.ToInt32(textBoxPort.Text), textBoxServiceName.Text, comboBoxMethod.SelectedText, -1);
                        string strRequestText = DateTime.Now.ToLongTimeString() + " -- " + icapConnection.strOptionsRequestPayload;
                        textBoxRequest.Text += strRequestText;
                        File.AppendAllText(strRequestFilePath, strRequestText);
                        if (icapConnection != null) {
                            if (icapConnection.IsConnected) {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connected to ICAP Server.{Environment.NewLine}{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = true;
                            } else {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Failed to connect to ICAP Server.{Environment.NewLine}{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = false;
                                MessageBox.Show("Unable to connect to ICAP server with the credentials you have provided.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    // When a fresh connection failed, the send is skipped; the next send tries a
                    // new one.
                    if (bConnected) {
                        string strOptionsResponse = icapConnection.fnGetServerOptions();
                        string strRequestText = $"{DateTime.Now.ToLongTimeString()} -- {icapConnection.strOptionsRequestPayload}";
                        textBoxRequest.Text += strRequestText;
                        File.AppendAllText(strRequestFilePath, strRequestText);
                        // An empty reply is treated as failure; the Error line ends with a single
                        // newline, not the blank-line gap used after replies.
                        if (!string.IsNullOrEmpty(strOptionsResponse)) {
                            strMessage = $"{DateTime.Now.ToLongTimeString()} -- {strOptionsResponse}{Environment.NewLine}{Environment.NewLine}";
                            textBoxResponse.Text += strMessage;
                            File.AppendAllText(strResponseFilePath, strMessage);
                        } else {
                            strMessage = $"{DateTime.Now.ToLongTimeString()} -- {icapConnection.Error}{Environment.NewLine}";
                            textBoxResponse.Text += strMessage;
                            File.AppendAllText(strResponseFilePath, strMessage);
                        }
                    }
                } else {
                    // Reached when a field is empty or the index is not 0; nothing is sent, and
                    // the UI was never locked.
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- One or more input values missing.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    MessageBox.Show($"One or more input values are missing. Please check before proceeding.", "Cannot scan",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                File.AppendAllText(strResponseFilePath, ex.Message);
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                // Moving the caret to the end and scrolling keeps the newest log lines in view
                // after each send.
                textBoxResponse.SelectionStart = textBoxResponse.Text.Length;
                textBoxResponse.ScrollToCaret();
            }
        }

        /// <summary>
        /// Scans every listed file with RESPMOD. It checks the fields, the selected index and that
        /// at least one file is listed, locks the UI, reuses or rebuilds the connection as
        /// fnSendOptions does, then passes all paths in one call to fnScanFiles_RESPMOD. The
        /// returned list goes to fnParseResponse. Unlike fnSendOptions, its own finally re-enables
        /// the controls.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "<Pending>")]
        private void fnSendRespMod() {
            try {
                if (!string.IsNullOrEmpty(textBoxHostname.Text)
                    && !string.IsNullOrEmpty(textBoxPort.Text)
                    && !string.IsNullOrEmpty(textBoxServiceName.Text)
                    && comboBoxMethod.SelectedIndex == 1
                    && listBoxFiles.Items.Count > 0) {
                    buttonSend.Enabled = false;
                    groupBoxInput.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    // The count is the number of listed paths; three selected files give "Sending
                    // RESPMOD for 3 files."
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- Sending RESPMOD for {listBoxFiles.Items.Count} files.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    bool bConnected = true;
                    // Same reuse rule as OPTIONS: a connected instance is kept even if host, port
                    // or service were edited since it was made.
                    if (icapConnection == null || !icapConnection.IsConnected) {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connecting to Server with hostname - {textBoxHostname.Text} on port number - {textBoxPort.Text}.....{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        icapConnection?.Dispose();
                        icapConnection = new IcapConnection(textBoxHostname.Text, Convert.ToInt32(textBoxPort.Text), textBoxServiceName.Text, comboBoxMethod.SelectedText, -1);
                        string strRequestText = DateTime.Now.ToLongTimeString() + " -- " + icapConnection.strOptionsRequestPayload;
                        textBoxRequest.Text += strRequestText;
                        File.AppendAllText(strRequestFilePath, strRequestText);
                        if (icapConnection != null) {
                            if (icapConnection.IsConnected) {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connected to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = true;
                            } else {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Failed to connect to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = false;
                                MessageBox.Show("Unable to connect to ICAP server with the credentials you have provided.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    // When a fresh connection failed, no scan is sent and only the finally block
                    // runs afterwards.
                    if (bConnected) {
                        // The ListBox items are copied into a List<string> because the scan call
                        // takes a list. The string cast in foreach holds because both browse
                        // handlers add only path strings.
                        List<string> filePaths = new List<string>();
                        foreach (string item in listBoxFiles.Items) {
                            filePaths.Add(item);
                        }
                        // All files go in one call, and the results come back as one list that
                        // fnParseResponse logs item by item.
                        List<IcapResponse> responses = icapConnection.fnScanFiles_RESPMOD(filePaths);
                        fnParseResponse(responses);
                    }
                } else {
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- (RESPMOD) One or more input values missing.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    MessageBox.Show($"One or more input values are missing. Please check before proceeding.", "Cannot scan",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                // The exception text is appended without timestamp or newline, so it runs into the
                // next entry in the dump file.
                File.AppendAllText(strResponseFilePath, ex.Message);
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                buttonSend.Enabled = true;
                groupBoxInput.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow as fnSendRespMod, but it requires index 2, calls fnScanFiles_REQMOD and tags
        /// its log lines REQMOD.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "<Pending>")]
        private void fnSendReqMod() {
            try {
                if (!string.IsNullOrEmpty(textBoxHostname.Text)
                    && !string.IsNullOrEmpty(textBoxPort.Text)
                    && !string.IsNullOrEmpty(textBoxServiceName.Text)
                    && comboBoxMethod.SelectedIndex == 2
                    && listBoxFiles.Items.Count > 0) {
                    buttonSend.Enabled = false;
                    groupBoxInput.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- Sending REQMOD for {listBoxFiles.Items.Count} files.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    bool bConnected = true;
                    if (icapConnection == null || !icapConnection.IsConnected) {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connecting to Server with hostname - {textBoxHostname.Text} on port number - {textBoxPort.Text}.....{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        icapConnection?.Dispose();
                        icapConnection = new IcapConnection(textBoxHostname.Text, Convert.ToInt32(textBoxPort.Text), textBoxServiceName.Text, comboBoxMethod.SelectedText, -1);
                        string strRequestText = DateTime.Now.ToLongTimeString() + " -- " + icapConnection.strOptionsRequestPayload;
                        textBoxRequest.Text += strRequestText;
                        File.AppendAllText(strRequestFilePath, strRequestText);
                        if (icapConnection != null) {
                            if (icapConnection.IsConnected) {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connected to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = true;
                            } else {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Failed to connect to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = false;
                                MessageBox.Show("Unable to connect to ICAP server with the credentials you have provided.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    if (bConnected) {
                        List<string> filePaths = new List<string>();
                        foreach (string item in listBoxFiles.Items) {
                            filePaths.Add(item);
                        }
                        // REQMOD scan of the whole path list; the replies are logged by
                        // fnParseResponse exactly as for RESPMOD.
                        List<IcapResponse> responses = icapConnection.fnScanFiles_REQMOD(filePaths);
                        fnParseResponse(responses);
                    }
                } else {
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- (REQMOD) One or more input values missing.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    MessageBox.Show($"One or more input values are missing. Please check before proceeding.", "Cannot scan",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } catch (Exception ex) {
                File.AppendAllText(strResponseFilePath, ex.Message);
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                buttonSend.Enabled = true;
                groupBoxInput.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Same flow as the other scan methods, with index 3 and fnScanFiles_FILEMOD as the scan
        /// call.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "<Pending>")]
        private void fnSendFileMod() {
            try {
                if (!string.IsNullOrEmpty(textBoxHostname.Text)
                    && !string.IsNullOrEmpty(textBoxPort.Text)
                    && !string.IsNullOrEmpty(textBoxServiceName.Text)
                    && comboBoxMethod.SelectedIndex == 3
                    && listBoxFiles.Items.Count > 0) {
                    buttonSend.Enabled = false;
                    groupBoxInput.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    string strMessage = $"{DateTime.Now.ToLongTimeString()} -- Sending FILEMOD for {listBoxFiles.Items.Count} files.{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);
                    bool bConnected = true;
                    if (icapConnection == null || !icapConnection.IsConnected) {
                        strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connecting to Server with hostname - {textBoxHostname.Text} on port number - {textBoxPort.Text}.....{Environment.NewLine}";
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                        icapConnection?.Dispose();
                        icapConnection = new IcapConnection(textBoxHostname.Text, Convert.ToInt32(textBoxPort.Text), textBoxServiceName.Text, comboBoxMethod.SelectedText, -1);
                        string strRequestText = DateTime.Now.ToLongTimeString() + " -- " + icapConnection.strOptionsRequestPayload;
                        textBoxRequest.Text += strRequestText;
                        File.AppendAllText(strRequestFilePath, strRequestText);
                        if (icapConnection != null) {
                            if (icapConnection.IsConnected) {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Connected to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = true;
                            } else {
                                strMessage = $"{DateTime.Now.ToLongTimeString()} -- Failed to connect to ICAP Server.{Environment.NewLine}";
                                textBoxResponse.Text += strMessage;
                                File.AppendAllText(strResponseFilePath, strMessage);
                                bConnected = false;
                                MessageBox.Show("Unable to connect to ICAP server with the credentials you have provided.", "ICAP Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    if (bConnected) {
                        List<string> filePaths = new List<string>();
                        foreach (string item in listBoxFiles.Items) {
                            filePaths.Add(item);
                        }
                        // FILEMOD scan of all listed paths in a single call.
                        List<IcapResponse> responses = icapConnection.fnScanFiles_FILEMOD(filePaths);
                        fnParseResponse(responses);
                    }
                }
            } catch (Exception ex) {
                File.AppendAllText(strResponseFilePath, ex.Message);
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                buttonSend.Enabled = true;
                groupBoxInput.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disposes the connection, then writes the complete contents of both panes to sibling
        /// files whose names end in _end.txt, e.g. req_dump_..._end.txt beside req_dump_....txt.
        /// These hold only what the panes show at closing, so text removed with Clear Request and
        /// Response stays in the running dumps but not in the _end files. Any exception is
        /// swallowed, and the handler never sets e.Cancel, so an error here does not keep the form
        /// open.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "Nothing to do")]
        private void FormSend_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (icapConnection != null) {
                    icapConnection.Dispose();
                }
                File.AppendAllText(strRequestFilePath.Replace(".txt", "_end.txt"), textBoxRequest.Text);
                File.AppendAllText(strResponseFilePath.Replace(".txt", "_end.txt"), textBoxResponse.Text);
            } catch (Exception) { }
        }

        /// <summary>
        /// Sets the caption to Send for OPTIONS and to Scan for the three file-scanning methods.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void comboBoxMethod_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                if (comboBoxMethod.SelectedIndex == 0) {
                    buttonSend.Text = "Send";
                } else {
                    buttonSend.Text = "Scan";
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Logs a scan's result list. It writes a header line, then for each IcapResponse in list
        /// order its request payload to the request pane and its fnGetString text to the response
        /// pane. A null or empty list shows a "No response" box and logs that text without a
        /// newline. Its finally unlocks the UI, so controls are re-enabled before the calling send
        /// method's own finally repeats it.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "<Pending>")]
        private void fnParseResponse(List<IcapResponse> responses) {
            try {
                if (responses != null && responses.Count > 0) {
                    string strMessage = $"{Environment.NewLine}{DateTime.Now.ToLongTimeString()} -- RESPONSE FROM SERVER{Environment.NewLine}";
                    textBoxResponse.Text += strMessage;
                    File.AppendAllText(strResponseFilePath, strMessage);

                    foreach (IcapResponse icapResponse in responses) {
                        string strText = $"{Environment.NewLine}{DateTime.Now.ToLongTimeString()} -- {icapResponse.RequestPaylod}{Environment.NewLine}";
                        textBoxRequest.Text += strText;
                        File.AppendAllText(strRequestFilePath, strText);

                        // fnGetString receives Environment.NewLine as separator, so the reply uses
                        // the same line breaks as the other text written to the multiline box.
                        strMessage = icapResponse.fnGetString(Environment.NewLine);
                        textBoxResponse.Text += strMessage;
                        File.AppendAllText(strResponseFilePath, strMessage);
                    }
                } else {
                    string strMessage = "No response received from ICAP server.";
                    MessageBox.Show(strMessage, "No response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    File.AppendAllText(strResponseFilePath, strMessage);
                }
            } catch (Exception ex) {
                File.AppendAllText(strResponseFilePath, ex.Message);
                MessageBox.Show(ex.Message, "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                buttonSend.Enabled = true;
                groupBoxInput.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears only the two panes; the running dump files keep everything already appended, and
        /// later logging continues into them.
        /// </summary>
        [SuppressMessage("Usage", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
        private void buttonClearAreas_Click(object sender, EventArgs e) {
            try {
                textBoxRequest.Text = "";
                textBoxResponse.Text = "";
            } catch (Exception) { }
        }

        /// <summary>
        /// Trims leading and trailing spaces when focus leaves the host, port, service-name or
        /// preview-size box. On the first three, the change re-runs textBox_TextChanged, so a host
        /// made only of spaces becomes empty and disables Connect.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e) {
            try {
                if (sender is TextBox textBox) textBox.Text = textBox.Text.Trim();
            } catch (Exception) {}
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer container, which owns the image list and tooltip created with it;
        /// the ICAP connection is released in FormClosing instead.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the input panel docks at the top, the button panel at the bottom,
        /// and the request and response panel fills the rest, with layout suspended until every
        /// property is set. It also attaches each event handler of this class to its control, so
        /// renaming a handler requires updating its subscription here.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSend));
            this.imageListSend = new System.Windows.Forms.ImageList(this.components);
            this.panelButton = new System.Windows.Forms.Panel();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.panelResponse = new System.Windows.Forms.Panel();
            this.labelRequest = new System.Windows.Forms.Label();
            this.textBoxRequest = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.textBoxResponse = new System.Windows.Forms.TextBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelInput = new System.Windows.Forms.Panel();
            this.groupBoxInput = new System.Windows.Forms.GroupBox();
            this.buttonBrowseFile = new System.Windows.Forms.Button();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.labelFiles = new System.Windows.Forms.Label();
            this.listBoxFiles = new System.Windows.Forms.ListBox();
            this.textBoxPreviewSize = new System.Windows.Forms.TextBox();
            this.labelPreviewSize = new System.Windows.Forms.Label();
            this.comboBoxMethod = new System.Windows.Forms.ComboBox();
            this.labelMethod = new System.Windows.Forms.Label();
            this.textBoxServiceName = new System.Windows.Forms.TextBox();
            this.labelServiceName = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.textBoxHostname = new System.Windows.Forms.TextBox();
            this.labelHostname = new System.Windows.Forms.Label();
            this.toolTipSend = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonClearAreas = new System.Windows.Forms.Button();
            this.panelButton.SuspendLayout();
            this.panelResponse.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelInput.SuspendLayout();
            this.groupBoxInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListSend
            // 
            this.imageListSend.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSend.ImageStream")));
            this.imageListSend.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSend.Images.SetKeyName(0, "favicon.ico");
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.buttonClearAreas);
            this.panelButton.Controls.Add(this.buttonReset);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButton.Location = new System.Drawing.Point(0, 584);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(769, 54);
            this.panelButton.TabIndex = 4;
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReset.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReset.Location = new System.Drawing.Point(641, 14);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 28);
            this.buttonReset.TabIndex = 1;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnect.Enabled = false;
            this.buttonConnect.Location = new System.Drawing.Point(534, 40);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(94, 28);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "&Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSend.Location = new System.Drawing.Point(512, 247);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(116, 28);
            this.buttonSend.TabIndex = 0;
            this.buttonSend.Text = "&Send";
            this.toolTipSend.SetToolTip(this.buttonSend, "Send an ICAP request to the ICAP Server ");
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // panelResponse
            // 
            this.panelResponse.Controls.Add(this.labelRequest);
            this.panelResponse.Controls.Add(this.textBoxRequest);
            this.panelResponse.Controls.Add(this.labelStatus);
            this.panelResponse.Controls.Add(this.textBoxResponse);
            this.panelResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelResponse.Location = new System.Drawing.Point(0, 310);
            this.panelResponse.Name = "panelResponse";
            this.panelResponse.Size = new System.Drawing.Size(769, 274);
            this.panelResponse.TabIndex = 6;
            // 
            // labelRequest
            // 
            this.labelRequest.AutoSize = true;
            this.labelRequest.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelRequest.Location = new System.Drawing.Point(37, 0);
            this.labelRequest.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelRequest.Name = "labelRequest";
            this.labelRequest.Size = new System.Drawing.Size(59, 16);
            this.labelRequest.TabIndex = 26;
            this.labelRequest.Text = "Request";
            // 
            // textBoxRequest
            // 
            this.textBoxRequest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxRequest.Location = new System.Drawing.Point(40, 25);
            this.textBoxRequest.Multiline = true;
            this.textBoxRequest.Name = "textBoxRequest";
            this.textBoxRequest.ReadOnly = true;
            this.textBoxRequest.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxRequest.Size = new System.Drawing.Size(316, 243);
            this.textBoxRequest.TabIndex = 25;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelStatus.Location = new System.Drawing.Point(390, 0);
            this.labelStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(71, 16);
            this.labelStatus.TabIndex = 24;
            this.labelStatus.Text = "Response";
            // 
            // textBoxResponse
            // 
            this.textBoxResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxResponse.Location = new System.Drawing.Point(393, 25);
            this.textBoxResponse.Multiline = true;
            this.textBoxResponse.Name = "textBoxResponse";
            this.textBoxResponse.ReadOnly = true;
            this.textBoxResponse.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxResponse.Size = new System.Drawing.Size(323, 243);
            this.textBoxResponse.TabIndex = 0;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelResponse);
            this.panelMain.Controls.Add(this.panelInput);
            this.panelMain.Controls.Add(this.panelButton);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(4);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(769, 638);
            this.panelMain.TabIndex = 0;
            // 
            // panelInput
            // 
            this.panelInput.Controls.Add(this.groupBoxInput);
            this.panelInput.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInput.Location = new System.Drawing.Point(0, 0);
            this.panelInput.Name = "panelInput";
            this.panelInput.Size = new System.Drawing.Size(769, 310);
            this.panelInput.TabIndex = 7;
            // 
            // groupBoxInput
            // 
            this.groupBoxInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxInput.Controls.Add(this.buttonConnect);
            this.groupBoxInput.Controls.Add(this.buttonSend);
            this.groupBoxInput.Controls.Add(this.buttonBrowseFile);
            this.groupBoxInput.Controls.Add(this.buttonBrowseFolder);
            this.groupBoxInput.Controls.Add(this.labelFiles);
            this.groupBoxInput.Controls.Add(this.listBoxFiles);
            this.groupBoxInput.Controls.Add(this.textBoxPreviewSize);
            this.groupBoxInput.Controls.Add(this.labelPreviewSize);
            this.groupBoxInput.Controls.Add(this.comboBoxMethod);
            this.groupBoxInput.Controls.Add(this.labelMethod);
            this.groupBoxInput.Controls.Add(this.textBoxServiceName);
            this.groupBoxInput.Controls.Add(this.labelServiceName);
            this.groupBoxInput.Controls.Add(this.textBoxPort);
            this.groupBoxInput.Controls.Add(this.labelPort);
            this.groupBoxInput.Controls.Add(this.textBoxHostname);
            this.groupBoxInput.Controls.Add(this.labelHostname);
            this.groupBoxInput.Location = new System.Drawing.Point(40, 9);
            this.groupBoxInput.Name = "groupBoxInput";
            this.groupBoxInput.Size = new System.Drawing.Size(676, 286);
            this.groupBoxInput.TabIndex = 6;
            this.groupBoxInput.TabStop = false;
            this.groupBoxInput.Text = "Input";
            // 
            // buttonBrowseFile
            // 
            this.buttonBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseFile.Location = new System.Drawing.Point(372, 247);
            this.buttonBrowseFile.Name = "buttonBrowseFile";
            this.buttonBrowseFile.Size = new System.Drawing.Size(116, 28);
            this.buttonBrowseFile.TabIndex = 24;
            this.buttonBrowseFile.Text = "Browse Files...";
            this.buttonBrowseFile.UseVisualStyleBackColor = true;
            this.buttonBrowseFile.Click += new System.EventHandler(this.buttonBrowseFile_Click);
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseFolder.Location = new System.Drawing.Point(512, 247);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(116, 28);
            this.buttonBrowseFolder.TabIndex = 23;
            this.buttonBrowseFolder.Text = "Browse Folder...";
            this.buttonBrowseFolder.UseVisualStyleBackColor = true;
            this.buttonBrowseFolder.Visible = false;
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelFiles
            // 
            this.labelFiles.AutoSize = true;
            this.labelFiles.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelFiles.Location = new System.Drawing.Point(36, 177);
            this.labelFiles.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Size = new System.Drawing.Size(37, 16);
            this.labelFiles.TabIndex = 22;
            this.labelFiles.Text = "Files";
            // 
            // listBoxFiles
            // 
            this.listBoxFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxFiles.FormattingEnabled = true;
            this.listBoxFiles.ItemHeight = 16;
            this.listBoxFiles.Location = new System.Drawing.Point(39, 196);
            this.listBoxFiles.Name = "listBoxFiles";
            this.listBoxFiles.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxFiles.Size = new System.Drawing.Size(589, 36);
            this.listBoxFiles.TabIndex = 21;
            // 
            // textBoxPreviewSize
            // 
            this.textBoxPreviewSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPreviewSize.Location = new System.Drawing.Point(329, 147);
            this.textBoxPreviewSize.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxPreviewSize.Name = "textBoxPreviewSize";
            this.textBoxPreviewSize.Size = new System.Drawing.Size(299, 22);
            this.textBoxPreviewSize.TabIndex = 20;
            this.textBoxPreviewSize.Tag = "1024";
            this.textBoxPreviewSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBoxPreviewSize.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelPreviewSize
            // 
            this.labelPreviewSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPreviewSize.AutoSize = true;
            this.labelPreviewSize.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelPreviewSize.Location = new System.Drawing.Point(327, 127);
            this.labelPreviewSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPreviewSize.Name = "labelPreviewSize";
            this.labelPreviewSize.Size = new System.Drawing.Size(126, 16);
            this.labelPreviewSize.TabIndex = 19;
            this.labelPreviewSize.Text = "Preview Size (in KB)";
            // 
            // comboBoxMethod
            // 
            this.comboBoxMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMethod.FormattingEnabled = true;
            this.comboBoxMethod.Items.AddRange(new object[] {
            "OPTIONS",
            "RESPMOD",
            "REQMOD",
            "FILEMOD"});
            this.comboBoxMethod.Location = new System.Drawing.Point(39, 147);
            this.comboBoxMethod.Name = "comboBoxMethod";
            this.comboBoxMethod.Size = new System.Drawing.Size(214, 24);
            this.comboBoxMethod.TabIndex = 18;
            this.comboBoxMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxMethod_SelectedIndexChanged);
            // 
            // labelMethod
            // 
            this.labelMethod.AutoSize = true;
            this.labelMethod.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelMethod.Location = new System.Drawing.Point(36, 128);
            this.labelMethod.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMethod.Name = "labelMethod";
            this.labelMethod.Size = new System.Drawing.Size(53, 16);
            this.labelMethod.TabIndex = 17;
            this.labelMethod.Text = "Method";
            // 
            // textBoxServiceName
            // 
            this.textBoxServiceName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxServiceName.Location = new System.Drawing.Point(39, 95);
            this.textBoxServiceName.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxServiceName.Name = "textBoxServiceName";
            this.textBoxServiceName.Size = new System.Drawing.Size(589, 22);
            this.textBoxServiceName.TabIndex = 16;
            this.textBoxServiceName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxServiceName.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelServiceName
            // 
            this.labelServiceName.AutoSize = true;
            this.labelServiceName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelServiceName.Location = new System.Drawing.Point(36, 75);
            this.labelServiceName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelServiceName.Name = "labelServiceName";
            this.labelServiceName.Size = new System.Drawing.Size(127, 16);
            this.labelServiceName.TabIndex = 15;
            this.labelServiceName.Text = "ICAP Service Name";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPort.Location = new System.Drawing.Point(403, 43);
            this.textBoxPort.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxPort.MaxLength = 5;
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(105, 22);
            this.textBoxPort.TabIndex = 14;
            this.textBoxPort.Tag = "1344";
            this.textBoxPort.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.textBoxPort.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelPort
            // 
            this.labelPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPort.AutoSize = true;
            this.labelPort.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelPort.Location = new System.Drawing.Point(401, 23);
            this.labelPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(32, 16);
            this.labelPort.TabIndex = 13;
            this.labelPort.Text = "Port";
            // 
            // textBoxHostname
            // 
            this.textBoxHostname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHostname.Location = new System.Drawing.Point(39, 43);
            this.textBoxHostname.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxHostname.Name = "textBoxHostname";
            this.textBoxHostname.Size = new System.Drawing.Size(319, 22);
            this.textBoxHostname.TabIndex = 12;
            this.textBoxHostname.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxHostname.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelHostname
            // 
            this.labelHostname.AutoSize = true;
            this.labelHostname.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelHostname.Location = new System.Drawing.Point(36, 23);
            this.labelHostname.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelHostname.Name = "labelHostname";
            this.labelHostname.Size = new System.Drawing.Size(79, 16);
            this.labelHostname.TabIndex = 11;
            this.labelHostname.Text = "Server Host";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.SupportMultiDottedExtensions = true;
            // 
            // buttonClearAreas
            // 
            this.buttonClearAreas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClearAreas.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClearAreas.Location = new System.Drawing.Point(412, 14);
            this.buttonClearAreas.Name = "buttonClearAreas";
            this.buttonClearAreas.Size = new System.Drawing.Size(206, 28);
            this.buttonClearAreas.TabIndex = 2;
            this.buttonClearAreas.Text = "&Clear Request and Response";
            this.buttonClearAreas.UseVisualStyleBackColor = true;
            this.buttonClearAreas.Click += new System.EventHandler(this.buttonClearAreas_Click);
            // 
            // FormSend
            // 
            this.AcceptButton = this.buttonSend;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonReset;
            this.ClientSize = new System.Drawing.Size(769, 638);
            this.Controls.Add(this.panelMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(775, 500);
            this.Name = "FormSend";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quatefen ICAP Client Utility";
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSend_FormClosing);
            this.Load += new System.EventHandler(this.FormSend_Load);
            this.panelButton.ResumeLayout(false);
            this.panelResponse.ResumeLayout(false);
            this.panelResponse.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelInput.ResumeLayout(false);
            this.groupBoxInput.ResumeLayout(false);
            this.groupBoxInput.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
