/*
 * Each test drives frmMainControl through its private members: Convert picks mbox files as if
 * browsed, sets the output folder in txtadd2, calls OnConvert and lists what was written. The NSF
 * files come from the Domino stub as text, so Documents cuts them into one string per saved note
 * and the assertions look for item and header lines in that text. Every test gets a new temporary
 * folder, deleted in Dispose. Dialogs closed by the timer are kept in closedDialogs, so a test can
 * count them or read their text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Mbox2Nsf.Tests
{
    /// <summary>
    /// Each test shows the main form on its own thread and reaches its private members by
    /// reflection; a timer closes every other window that opens, so no test waits on a dialog.
    /// </summary>
    public class FormTests : IDisposable
    {
        /// <summary>
        /// The separator line starts the message; the mboxrd reader strips one '&gt;' from the body
        /// line "&gt;From the start", so the memo text reads "From the start it worked."
        /// </summary>
        const string PlainMessage = "From alice@example.com Mon Jan  5 10:00:00 2026\n" +
            "From: \"Alice\" <alice@example.com>\nTo: \"Bob\" <bob@example.com>\nSubject: Plain hello\n" +
            "Date: Mon, 05 Jan 2026 10:00:00 +0000\nContent-Type: text/plain\n\nHi Bob,\n>From the start it worked.\n\n";
        /// <summary>
        /// A multipart message with an HTML part and a base64 attachment; 16 base64 characters
        /// ending in "==" give 16 / 4 * 3 - 2 = 10 bytes, the size the conversion test expects.
        /// </summary>
        const string HtmlMessage = "From carol@example.com Tue Jan  6 11:30:00 2026\n" +
            "From: \"Carol\" <carol@example.com>\nTo: \"Dave\" <dave@example.com>\nSubject: Html with file\n" +
            "Date: Tue, 06 Jan 2026 11:30:00 +0000\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"b1\"\n\n" +
            "--b1\nContent-Type: text/html\n\n<p>See <b>attached</b></p>\n--b1\n" +
            "Content-Type: text/plain; name=\"notes.txt\"\nContent-Disposition: attachment; filename=\"notes.txt\"\n" +
            "Content-Transfer-Encoding: base64\n\naGVsbG8gZmlsZQ==\n--b1--\n\n";

        /// <summary>
        /// xUnit builds a new class instance for each test, so every test has its own form, timer
        /// and folder.
        /// </summary>
        readonly frmMainControl form = new frmMainControl();
        /// <summary>
        /// A Windows Forms timer ticks through the thread's message loop, and a modal dialog runs
        /// its own loop, so the timer still fires while a dialog blocks the test.
        /// </summary>
        readonly Timer dialogCloser = new Timer { Interval = 100 };
        readonly List<Form> closedDialogs = new List<Form>();
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public FormTests()
        {
            Directory.CreateDirectory(folder);
            // The open forms are copied with ToList before any is closed, because closing a form
            // changes Application.OpenForms during the loop.
            dialogCloser.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(open => open != form).ToList())
                {
                    closedDialogs.Add(dialog);
                    dialog.Close();
                }
            };
            dialogCloser.Start();
            form.Show();
        }

        /// <summary>
        /// Runs after each test; the recursive delete also removes the out folder and the NSF files
        /// in it.
        /// </summary>
        public void Dispose()
        {
            dialogCloser.Dispose();
            form.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A misspelled field name makes GetField return null, so the test fails with a
        /// NullReferenceException.
        /// </summary>
        object Field(string name)
        {
            return typeof(frmMainControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void SetField(string name, object value)
        {
            typeof(frmMainControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        /// <summary>
        /// An exception thrown inside the private method reaches the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        void Call(string name, params object[] args)
        {
            typeof(frmMainControl).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        string WriteMbox(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// CreateDirectory returns the existing folder if it is already there; the output names are
        /// sorted so tests can index them.
        /// </summary>
        string[] Convert(params string[] mboxFiles)
        {
            string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            Call("AddItemToArrMboxCollection", "Browse", mboxFiles);
            ((TextBox)Field("txtadd2")).Text = output;
            Call("OnConvert");
            return Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        /// <summary>
        /// Save writes "\nDocument &lt;id&gt;" before each note; Skip(1) drops the database,
        /// template and ACL lines that come first. A Folder line written after a note falls into
        /// that note's piece, so an inbox with two memos gives two strings.
        /// </summary>
        static string[] Documents(string nsf)
        {
            return File.ReadAllText(nsf).Split(new[] { "\nDocument " }, StringSplitOptions.None).Skip(1).ToArray();
        }

        [Fact]
        public void StartShowsTheDemoTitleAndSeedsTheGrid()
        {
            // The form starts in demo mode, which the title shows.
            Assert.Equal("MBOX to NSF Converter - Demo Version", form.Text);
            Assert.Single(((DataGridView)Field("dataGridView1")).Rows);
        }

        [Fact]
        public void PickingFilesReplacesTheSelectionAndListsEachPathOnce()
        {
            // The second pick replaces the selection to convert, while the grid keeps a.mbox and
            // adds only c.mbox, because b.mbox is already listed.
            Call("AddItemToArrMboxCollection", "Browse", new[] { "/m/a.mbox", "/m/b.mbox" });
            Call("AddItemToArrMboxCollection", "Browse", new[] { "/m/b.mbox", "/m/c.mbox" });

            Assert.Equal(new[] { "/m/b.mbox", "/m/c.mbox" }, ((ArrayList)Field("arrMboxCollection")).ToArray());
            Assert.Equal(new[] { "/m/a.mbox", "/m/b.mbox", "/m/c.mbox" },
                ((DataGridView)Field("dataGridView1")).Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
            // The progress bar's maximum follows the current selection: two files, not the three
            // listed rows.
            Assert.Equal(2, ((ProgressBar)Field("progressBar1")).Maximum);
        }

        [Fact]
        public void ConvertingMakesOneNsfAFileWithOneMemoAMessage()
        {
            string inbox = WriteMbox("inbox.mbox", PlainMessage + HtmlMessage);
            string sent = WriteMbox("sent.mbox", PlainMessage.Replace("Plain hello", "Sent copy"));

            string[] output = Convert(inbox, sent);

            // Each mbox gives an NSF named after the mbox file without its extension, plus
            // "-Mbox2NSF-output.nsf".
            Assert.Equal(new[] { "inbox-Mbox2NSF-output.nsf", "sent-Mbox2NSF-output.nsf" }, output);
            string inboxNsf = File.ReadAllText(Path.Combine(folder, "out", output[0]));
            // The stub's GetDatabase resolves the relative template path against the program
            // folder, and CreateFromTemplate records that full path.
            Assert.Contains("Template " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RALRETRO_PowerBrowser/90.nsf"), inboxNsf);
            Assert.Contains("ACL -Default-: ACLLEVEL_READER", inboxNsf);
            string[] documents = Documents(Path.Combine(folder, "out", output[0]));
            Assert.Equal(2, documents.Length);
            // Two-space lines are items of the note, while four-space lines are headers inside its
            // MIME entity.
            Assert.Contains("  Form: Memo\n", documents[0]);
            Assert.Contains("    Subject: Plain hello\n", documents[0]);
            Assert.Contains("    SendTo: \"Bob\" <bob@example.com>\n", documents[0]);
            Assert.Contains("    From: \"Alice\" <alice@example.com>\n", documents[0]);
            // The Date header is 10:00 UTC; the memo stores local time, written with the invariant
            // culture as the stub's Save writes it.
            Assert.Contains("  PostedDate: " + new DateTime(2026, 1, 5, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString(System.Globalization.CultureInfo.InvariantCulture), documents[0]);
            Assert.Contains("    Content-Type: text/html\n", documents[0]);
            // The plain text body is turned into HTML, with its line break becoming <br/>.
            Assert.Contains("Hi Bob,<br/>From the start it worked.", documents[0]);
            // The folder takes the mbox file's name without its extension.
            Assert.Contains("Folder inbox: document 1\n", documents[0]);
            Assert.Contains("    Subject: Html with file\n", documents[1]);
            Assert.Contains("<p>See <b>attached</b></p>", documents[1]);
            // The rich text item lists each embedded file with its size, here the 10 bytes of
            // notes.txt.
            Assert.Contains("  Attachments: notes.txt (10 bytes)\n", documents[1]);
            Assert.Contains("Folder inbox: document 2\n", documents[1]);
            string[] sentDocuments = Documents(Path.Combine(folder, "out", output[1]));
            Assert.Contains("    Subject: Sent copy\n", Assert.Single(sentDocuments));
            Assert.Contains("Folder sent: document 1\n", sentDocuments[0]);
            // The status label shows the last file processed, with its own message count.
            Assert.Equal("sent.mbox : 1 message converted", ((Label)Field("labelStatusMessage")).Text);
        }

        [Fact]
        public void ConvertingKeepsAMessageWithoutSenderAndReportsAFileThatFails()
        {
            // The From header line is removed, so the message has no sender.
            string inbox = WriteMbox("inbox.mbox", PlainMessage.Replace("From: \"Alice\" <alice@example.com>\n", ""));

            // removed.mbox is never written, so the first file fails while inbox.mbox is still
            // converted, and it is the only output.
            string[] output = Convert(Path.Combine(folder, "removed.mbox"), inbox);

            // The memo is kept, with an empty From header.
            Assert.Contains("    From: \n", Assert.Single(Documents(Path.Combine(folder, "out", output[0]))));
            // The dialog text is read from a private field; for a dialog without that field, ?.
            // gives null, so it cannot match.
            Assert.Contains(closedDialogs, dialog => "Some MBOX files or messages could not be converted.\nOutput Location: " + Path.Combine(folder, "out") ==
                (string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog));
        }

        [Fact]
        public void DemoModeConvertsOnly25MessagesAFile()
        {
            // 26 copies of one message; demo mode stops after 25 in each file.
            string mbox = WriteMbox("big.mbox", string.Concat(Enumerable.Repeat(PlainMessage, 26)));

            Assert.Equal(25, Documents(Path.Combine(folder, "out", Convert(mbox).Single())).Length);
        }

        [Fact]
        public void StopEndsTheConversionBeforeTheFirstFile()
        {
            string mbox = WriteMbox("inbox.mbox", PlainMessage);
            // With the stop flag already set, no NSF is created at all, so the flag is checked
            // before the first file's database is made.
            SetField("bCancelFlg", true);

            Assert.Empty(Convert(mbox));
        }

        [Fact]
        public void ConvertStartsNothingWithoutFilesOrOutputLocation()
        {
            Button convert = (Button)Field("bttnstart");
            // The output type is set directly on the private field, as the form's own value.
            SetField("CfName", "NSF Only - MIME");
            ((TextBox)Field("txtadd2")).Text = folder;
            // No file is chosen yet, so the click shows a dialog and the button keeps its caption.
            Call("bttnstart_Click", convert, EventArgs.Empty);
            Assert.Equal("Convert", convert.Text);

            Call("AddItemToArrMboxCollection", "Browse", new[] { WriteMbox("inbox.mbox", PlainMessage) });
            ((TextBox)Field("txtadd2")).Text = string.Empty;
            // Now a file is chosen but the output location is empty, which gives the second
            // dialog.
            Call("bttnstart_Click", convert, EventArgs.Empty);
            Assert.Equal("Convert", convert.Text);
            Assert.Equal(2, closedDialogs.Count);
        }

        [Fact]
        public void AboutOpensTheAboutBox()
        {
            // The timer closes the About box, which must be the only dialog opened.
            Call("picboxabout_Click", form, EventArgs.Empty);

            Assert.IsType<About>(Assert.Single(closedDialogs));
        }

        [Fact]
        public void ExitIsCancelledByAnyAnswerButYes()
        {
            // Cancel starts out false, so only the handler can set it to true.
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);

            // The timer closes the confirmation without an answer, which counts as any answer
            // other than Yes.
            Call("frmMainControl_FormClosing", form, closing);

            Assert.True(closing.Cancel);
        }
    }
}
