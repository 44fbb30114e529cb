/*
 * Each test builds a fresh FormSend in a new temporary folder made the current directory. It fills
 * the text boxes, picks a method by combo box index and clicks buttons through fnClick, then
 * checks what the form put in its request and response boxes. fnClick runs a 200 ms timer during
 * the click, so that any modal dialog the click opens is found among the open forms and closed, or
 * handed to a callback, and the click can return. Dispose closes and disposes the form after every
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using IcapClientWinforms;

namespace IcapClientTests {
    /// <summary>
    /// Drives FormSend as a user would, under Xvfb, against c-icap's echo service. Each test runs
    /// from its own folder whose path holds a hyphen, where the form writes its Dumps.
    /// </summary>
    public class FormSendTests : IDisposable {
        readonly string strFolder;
        readonly FormSend form;

        public FormSendTests() {
            // The random parent keeps each test's files and Dumps apart from every other test's.
            strFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "run-dir");
            Directory.CreateDirectory(strFolder);
            // This is set before the form is made, so the Dumps folder that the Dumps test reads
            // lands under strFolder.
            Environment.CurrentDirectory = strFolder;
            form = new FormSend();
            // Show makes the form visible, which Window_Opens checks.
            form.Show();
        }

        public void Dispose() {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Find with true searches nested containers too; Single throws, failing the test, when the
        /// name matches no control or more than one.
        /// </summary>
        T fnControl<T>(string strName) where T : Control => (T)form.Controls.Find(strName, true).Single();

        string strRequest => fnControl<TextBox>("textBoxRequest").Text;
        string strResponse => fnControl<TextBox>("textBoxResponse").Text;

        /// <summary>
        /// Setting Text raises TextChanged but not Leave, so the values are not trimmed here.
        /// </summary>
        void fnType(string strHost, string strPort, string strService) {
            fnControl<TextBox>("textBoxHostname").Text = strHost;
            fnControl<TextBox>("textBoxPort").Text = strPort;
            fnControl<TextBox>("textBoxServiceName").Text = strService;
        }

        /// <summary>
        /// Clicks a button and closes each dialog that it opens, after fnOnDialog has seen it.
        /// Returns the dialogs' captions.
        /// </summary>
        List<string> fnClick(string strButton, Action<Form> fnOnDialog = null) {
            List<string> captions = new List<string>();
            // The Windows Forms timer ticks on the UI thread through the message loop, so it still
            // fires while a modal dialog's own loop runs inside PerformClick.
            using (Timer timer = new Timer { Interval = 200 }) {
                timer.Tick += (sender, e) => {
                    // ToList copies the open forms first, so closing a dialog does not change the
                    // collection being looped over; the main form and hidden forms are skipped.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList()) {
                        captions.Add(dialog.Text);
                        if (fnOnDialog != null) { fnOnDialog(dialog); } else { dialog.Close(); }
                    }
                };
                timer.Start();
                // PerformClick runs the click handler synchronously and returns only after any
                // dialog it showed has closed; the using block then disposes the timer, so no
                // later tick fires.
                fnControl<Button>(strButton).PerformClick();
            }
            return captions;
        }

        List<string> fnMakeFiles() {
            // "hello" gives a 5-byte file; the 70000 zero bytes give the size that the scan test
            // expects back as the body length.
            List<string> filePaths = new List<string> { Path.Combine(strFolder, "one.txt"), Path.Combine(strFolder, "two.bin") };
            File.WriteAllText(filePaths[0], "hello");
            File.WriteAllBytes(filePaths[1], new byte[70000]);
            return filePaths;
        }

        [Fact]
        public void Window_Opens() {
            Assert.True(form.Visible);
            Assert.EndsWith("ICAP Client Utility", form.Text);
        }

        [Fact]
        public void Connect_LogsOptionsAndSaysConnected() {
            fnType("127.0.0.1", "1344", "");
            // With the service name empty, Connect must stay disabled until the name is typed.
            Assert.False(fnControl<Button>("buttonConnect").Enabled);
            fnControl<TextBox>("textBoxServiceName").Text = "echo";
            Assert.True(fnControl<Button>("buttonConnect").Enabled);
            // Each Connect click is expected to show exactly one dialog captioned "ICAP
            // Connection".
            Assert.Equal(new[] { "ICAP Connection" }, fnClick("buttonConnect"));
            Assert.Contains("OPTIONS icap://127.0.0.1:1344/echo ICAP/1.0", strRequest);
            Assert.Contains("Connected to ICAP Server.", strResponse);

            // An unknown service gets a non-200 answer from the server, so the form must report a
            // failed connection.
            fnControl<TextBox>("textBoxServiceName").Text = "nosuchservice";
            Assert.Equal(new[] { "ICAP Connection" }, fnClick("buttonConnect"));
            Assert.Contains("Failed to connect to ICAP Server.", strResponse);
        }

        [Fact]
        public void OptionsSend_ShowsServerOptions() {
            fnType("127.0.0.1", "1344", "echo");
            // Index 0 is the default method, which sends OPTIONS and must not show a dialog.
            Assert.Empty(fnClick("buttonSend"));
            Assert.Contains("ICAP/1.0 200 OK", strResponse);
            Assert.Contains("Methods: RESPMOD, REQMOD", strResponse);
        }

        [Theory]
        [InlineData(1, "RESPMOD", "ICAP/1.0 200")]
        [InlineData(2, "REQMOD", "ICAP/1.0 200")]
        [InlineData(3, "FILEMOD", "ICAP/1.0 400")]
        public void Scan_ShowsEachFilesRequestAndAnswer(int iMethod, string strMethod, string strStatus) {
            fnType("127.0.0.1", "1344", "echo");
            List<string> filePaths = fnMakeFiles();
            fnControl<ListBox>("listBoxFiles").Items.AddRange(filePaths.ToArray());
            fnControl<ComboBox>("comboBoxMethod").SelectedIndex = iMethod;
            Assert.Empty(fnClick("buttonSend"));
            // Splitting on the ICAP request line gives the text before the first request plus one
            // piece per request: two files give 3 pieces, and requests[1] and requests[2] hold the
            // files in list order.
            string[] requests = strRequest.Split(new[] { $"{strMethod} icap://127.0.0.1:1344/echo ICAP/1.0" }, StringSplitOptions.None);
            Assert.Equal(3, requests.Length);
            Assert.Contains("/one.txt HTTP/1.1", requests[1]);
            Assert.Contains("/two.bin HTTP/1.1", requests[2]);
            foreach (string strPath in filePaths) {
                // Each file's block must show its path with the status line directly under it.
                Assert.Contains($"{strPath}{Environment.NewLine}{strStatus}", strResponse);
            }
            // Only a 200 answer echoes the file back, so the 70000-byte body length is checked
            // only for RESPMOD and REQMOD.
            if (strStatus.EndsWith("200")) {
                Assert.Contains("Body length: 70000 bytes", strResponse);
            }
        }

        [Fact]
        public void BrowseFiles_ReplacesTheList() {
            List<string> filePaths = fnMakeFiles();
            ListBox listBoxFiles = fnControl<ListBox>("listBoxFiles");
            listBoxFiles.Items.Add("old.txt");
            // The callback fills the dialog and clicks Open itself, so fnClick does not close this
            // dialog.
            fnClick("buttonBrowseFile", dialog => {
                // Mono's file dialog: the name box takes quoted names, and Open picks them.
                Control[] controls = dialog.Controls.Cast<Control>().ToArray();
                controls.OfType<ComboBox>().First(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown).Text = string.Join(" ", filePaths.Select(p => $"\"{p}\""));
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            // old.txt must be gone: the chosen files replace the list rather than being appended
            // to it, and they keep their order.
            Assert.Equal(filePaths, listBoxFiles.Items.Cast<string>());
        }

        [Fact]
        public void ScanWithNoFiles_WarnsAndSendsNothing() {
            fnType("127.0.0.1", "1344", "echo");
            fnControl<ComboBox>("comboBoxMethod").SelectedIndex = 1;
            // A scan method with an empty file list must warn once and leave the request box
            // untouched.
            Assert.Equal(new[] { "Cannot scan" }, fnClick("buttonSend"));
            Assert.Empty(strRequest);
            Assert.Contains("One or more input values missing", strResponse);
        }

        [Fact]
        public void ResetAndClear_PutBackDefaultsAndEmptyBoxes() {
            fnType("127.0.0.1", "99", "echo");
            fnControl<ComboBox>("comboBoxMethod").SelectedIndex = 2;
            fnControl<ListBox>("listBoxFiles").Items.Add("a.txt");
            // Whatever this send reports, the response box must hold text, so that Clear has
            // something to empty.
            fnClick("buttonSend");
            Assert.NotEmpty(strResponse);
            fnClick("buttonReset");
            // Reset must restore the host, port, service and preview size defaults in this order.
            Assert.Equal(new[] { "", "1344", "", "1024" }, new[] { "textBoxHostname", "textBoxPort", "textBoxServiceName", "textBoxPreviewSize" }.Select(s => fnControl<TextBox>(s).Text));
            Assert.Equal(0, fnControl<ComboBox>("comboBoxMethod").SelectedIndex);
            Assert.Empty(fnControl<ListBox>("listBoxFiles").Items);
            fnClick("buttonClearAreas");
            Assert.Empty(strRequest);
            Assert.Empty(strResponse);
        }

        [Fact]
        public void Dumps_HoldEveryLineAndEndFilesOnClose() {
            fnType("127.0.0.1", "1344", "echo");
            fnClick("buttonSend");
            string strShownRequest = strRequest, strShownResponse = strResponse;
            // The form is closed before the Dumps folder is read, because the test expects the
            // dump files to be ended on close.
            form.Close();
            // Ordinal order puts both req_ files before the res_ files, since 'q' sorts before
            // 's', so indexes 0 and 1 hold requests and 2 and 3 hold responses.
            string[] dumps = Directory.GetFiles(Path.Combine(strFolder, "Dumps")).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
            Assert.Equal(4, dumps.Length);
            // Between req_dump_ and .txt, the name must hold no colon or hyphen.
            Assert.Matches(@"^req_dump_[^:\-]+\.txt$", dumps[0]);
            string fnRead(int i) => File.ReadAllText(Path.Combine(strFolder, "Dumps", dumps[i]));
            Assert.Equal(strShownRequest, fnRead(0));
            Assert.Equal(strShownRequest, fnRead(1));
            Assert.Equal(strShownResponse, fnRead(2));
            Assert.Equal(strShownResponse, fnRead(3));
        }

        [Fact]
        public void Fields_MethodSetsButtonDigitsOnlyTrimmedOnLeave() {
            ComboBox comboBoxMethod = fnControl<ComboBox>("comboBoxMethod");
            Button buttonSend = fnControl<Button>("buttonSend");
            Assert.Equal("Send", buttonSend.Text);
            // Choosing index 3 must relabel the button Scan, and index 0 must change it back to
            // Send.
            comboBoxMethod.SelectedIndex = 3;
            Assert.Equal("Scan", buttonSend.Text);
            comboBoxMethod.SelectedIndex = 0;
            Assert.Equal("Send", buttonSend.Text);

            // OnKeyPress and OnLeave are protected, so reflection calls them to raise the KeyPress
            // and Leave events that the form handles.
            MethodInfo fnOnKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo fnOnLeave = typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (string strName in new[] { "textBoxPort", "textBoxPreviewSize" }) {
                KeyPressEventArgs letter = new KeyPressEventArgs('a'), digit = new KeyPressEventArgs('7');
                fnOnKeyPress.Invoke(fnControl<TextBox>(strName), new object[] { letter });
                fnOnKeyPress.Invoke(fnControl<TextBox>(strName), new object[] { digit });
                // Handled set to true means the box rejects the letter; the digit must pass
                // through.
                Assert.True(letter.Handled);
                Assert.False(digit.Handled);
            }
            foreach (string strName in new[] { "textBoxHostname", "textBoxPort", "textBoxServiceName", "textBoxPreviewSize" }) {
                TextBox textBox = fnControl<TextBox>(strName);
                textBox.Text = " 12 ";
                // Leave must trim surrounding spaces in all four boxes, so " 12 " becomes "12".
                fnOnLeave.Invoke(textBox, new object[] { EventArgs.Empty });
                Assert.Equal("12", textBox.Text);
            }
        }
    }
}
