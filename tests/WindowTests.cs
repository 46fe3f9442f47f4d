/*
 * Drives the FgClient window the way a user would, one xUnit fact per behaviour. Each test first
 * calls TestEnv.NewWorkDir to get a fresh working folder with its own config.xml and client name,
 * then opens the form through WithWindow. Private controls are read and set by field name through
 * reflection with Get. Log checks poll tbLog while pumping window messages, and modal dialogs are
 * answered by a UI-thread timer set up in OnDialog. Tests in the "static settings" collection run
 * one after another, which the shared AppSettings and current directory require.
 */
namespace VELRALIX.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using VELRALIX.Client;
    using VELRALIX.Client.Helpers;
    using VELRALIX.Client.Processes;
    using Xunit;

    /// <summary>
    /// The FgClient window as a user drives it; needs a display (xvfb-run).
    /// </summary>
    [Collection("static settings")]
    public class WindowTests
    {
        /// <summary>
        /// Looks up a non-public instance field of FgClient by name. A misspelt name yields a null
        /// FieldInfo and a NullReferenceException, and a wrong T yields an InvalidCastException.
        /// </summary>
        private static T Get<T>(Form form, string name) =>
            (T)typeof(FgClient).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>
        /// Keeps the form's whole lifetime inside the test: the finally block closes and disposes
        /// it even when an assertion inside use throws.
        /// </summary>
        private static void WithWindow(Action<FgClient> use)
        {
            var form = new FgClient();
            try
            {
                form.Show();
                // Show raises Load on first display; pumping once lets the queued messages run
                // before any assertion reads the controls.
                Application.DoEvents();
                use(form);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }

        /// <summary>
        /// Returns false after TestEnv.WaitFor's 20 s limit. Pumping is needed because the test
        /// blocks the UI thread that updates tbLog.
        /// </summary>
        private static bool LogShows(FgClient form, string text) =>
            TestEnv.WaitFor(() => Get<TextBox>(form, "tbLog").Text.Contains(text), true);

        [Fact]
        public void StartsWithConfigInItsLanguage()
        {
            string name = TestEnv.NewName();
            TestEnv.NewWorkDir(name);
            WithWindow(form =>
            {
                Assert.Equal(name, Get<TextBox>(form, "tbClientName").Text);
                Assert.StartsWith(name + " - File gateway", form.Text);
                Assert.Equal("Load configuration", Get<Button>(form, "btnLoadCfg").Text);
                Assert.True(LogShows(form, "Configuration loaded."));
            });
        }

        [Fact]
        public void StartsWithIntervalAboveTheSpinnersRange()
        {
            TestEnv.NewWorkDir(TestEnv.NewName(), ("TimerInterval", "1200"));
            // A TimerInterval of 1200 in config.xml shows as 600, so loading clamps the value to
            // the spinner's range instead of failing.
            WithWindow(form => Assert.Equal(600, Get<NumericUpDown>(form, "nudTimerInterval").Value));
        }

        [Fact]
        public void StartsWithoutConfigAndSaysSo()
        {
            // NewWorkDir always writes config.xml, so deleting it afterwards leaves the working
            // folder without one before the form starts.
            File.Delete(Path.Combine(TestEnv.NewWorkDir(TestEnv.NewName()), "config.xml"));
            WithWindow(form => Assert.True(LogShows(form, "Не удалось загрузить конфигурацию.")));
        }

        [Fact]
        public void SavesEveryFieldAndLoadsThemBack()
        {
            string dir = TestEnv.NewWorkDir(TestEnv.NewName());
            WithWindow(form =>
            {
                Get<TextBox>(form, "tbClientName").Text = "saved@node";
                Get<MaskedTextBox>(form, "mtbProxyPassword").Text = "secret";
                Get<CheckBox>(form, "cbDateChanger").Checked = true;
                // The save goes to config.xml in the current directory, which NewWorkDir set to
                // dir.
                Get<Button>(form, "btnWriteCfg").PerformClick();
                Assert.True(LogShows(form, "Configuration saved."));

                var config = XDocument.Load(Path.Combine(dir, "config.xml")).Root;
                Assert.Equal("saved@node", config.Element("ClientName").Value);
                Assert.Equal("True", config.Element("IsRollDate").Value);
                // The proxy password is stored as SignatureHelper.SecureString's output rather
                // than as plain text, and the reload below must turn it back into "secret".
                Assert.Equal(SignatureHelper.SecureString("secret", true, out _), config.Element("ProxyPassword").Value);
                Assert.NotEqual("secret", config.Element("ProxyPassword").Value);

                // Both fields are changed before loading, so the assertions after the load prove
                // the values came from the file.
                Get<TextBox>(form, "tbClientName").Text = "changed@node";
                Get<MaskedTextBox>(form, "mtbProxyPassword").Text = "";
                Get<Button>(form, "btnLoadCfg").PerformClick();
                Assert.Equal("saved@node", Get<TextBox>(form, "tbClientName").Text);
                Assert.Equal("secret", Get<MaskedTextBox>(form, "mtbProxyPassword").Text);
            });
        }

        [Fact]
        public void LanguageBoxRelabelsTheForm()
        {
            TestEnv.NewWorkDir(TestEnv.NewName());
            WithWindow(form =>
            {
                // Index 0 gives the Russian labels and index 1 the English ones, as the asserted
                // texts show.
                Get<ComboBox>(form, "cbLanguage").SelectedIndex = 0;
                Assert.Equal("Главная", Get<TabPage>(form, "tpMain").Text);
                Assert.Equal("Серийный номер сертификата:", Get<Label>(form, "lblCertificateSN").Text);
                Get<ComboBox>(form, "cbLanguage").SelectedIndex = 1;
                Assert.Equal("Main", Get<TabPage>(form, "tpMain").Text);
                Assert.Equal("Find certificate", Get<Button>(form, "btnLoadCert").Text);
            });
        }

        [Fact]
        public void ManualProcessingSendsAndReceivesWithLog()
        {
            string name = TestEnv.NewName();
            string dir = TestEnv.NewWorkDir(name);
            // A file put under out/<client name>/ is expected under in/<client name>/ after one
            // pass. The unique name keeps other tests' messages out of these folders.
            TestEnv.WriteFile(dir, "out/" + name + "/m.txt", "manual");
            WithWindow(form =>
            {
                Get<Button>(form, "btnManualProcessing").PerformClick();
                Assert.True(LogShows(form, "Server signature checked."));
                // Waiting until isProcessing is false, with pumping, makes sure the pass has
                // written the received file before it is read.
                TestEnv.WaitIdle(Get<MessageProcess>(form, "_messageProcess"), true);
                Assert.Equal("manual", File.ReadAllText(Path.Combine(dir, "in", name, "m.txt")));
            });
            // The log file is read after the window is gone; its name carries the current date as
            // yyyy-MM-dd.
            string log = File.ReadAllText(Path.Combine(dir, "log", "Fg_Client." + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"));
            Assert.Contains("Server signature checked.", log);
        }

        [Fact]
        public void StartsAndStopsAutomaticProcessing()
        {
            TestEnv.NewWorkDir(TestEnv.NewName());
            MessageProcess process = null;
            WithWindow(form =>
            {
                // The process is captured inside the callback so its worker thread can still be
                // checked after the form is disposed.
                process = Get<MessageProcess>(form, "_messageProcess");
                Get<Button>(form, "btnStartOperation").PerformClick();
                Assert.True(LogShows(form, "Automatic processing started."));
                Assert.True(LogShows(form, "Messages to receive: 0"));
                Assert.False(Get<Button>(form, "btnStartOperation").Enabled);
                Assert.False(Get<TextBox>(form, "tbOutput").Enabled);
                Get<Button>(form, "btnStopOperation").PerformClick();
                Assert.True(Get<Button>(form, "btnStartOperation").Enabled);
                Assert.False(Get<Button>(form, "btnStopOperation").Enabled);
            });
            var worker = (Thread)typeof(MessageProcess).GetField("workerThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(process);
            // The worker thread must end within 5 s of the stop click and the window closing.
            Assert.True(worker.Join(5000));
        }

        [Fact]
        public void SystemProxyBoxLocksManualProxyFields()
        {
            TestEnv.NewWorkDir(TestEnv.NewName());
            WithWindow(form =>
            {
                var system = Get<CheckBox>(form, "cbUseDefaultProxySettings");
                system.Checked = false;
                Assert.True(Get<TextBox>(form, "tbProxyAddress").Enabled);
                system.Checked = true;
                Assert.False(Get<TextBox>(form, "tbProxyAddress").Enabled);
                Assert.False(Get<NumericUpDown>(form, "nudProxyPort").Enabled);
                // Checking the system-proxy box also checks cbProxyAccess while locking the
                // address and port fields.
                Assert.True(Get<CheckBox>(form, "cbProxyAccess").Checked);
            });
        }

        /// <summary>
        /// Answers the next dialog that opens over the window: <paramref name="answer"/> gets its form.
        /// </summary>
        private static void OnDialog(FgClient owner, Action<Form> answer)
        {
            // A WinForms timer ticks on the UI thread, so it still fires while a modal dialog runs
            // its own message loop. Every 200 ms it looks for a visible open form other than the
            // owner.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Visible);
                if (dialog != null)
                {
                    // The timer is stopped before answering, so only the first dialog found is
                    // answered.
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Depth-first search that tests each control before its children and returns null when
        /// nothing matches. Select is lazy, so FirstOrDefault stops at the first hit.
        /// </summary>
        private static Control Find(Control parent, Func<Control, bool> match) =>
            parent.Controls.Cast<Control>().Select(c => match(c) ? c : Find(c, match)).FirstOrDefault(c => c != null);

        [Fact]
        public void FindCertificatePutsTheChosenSerialIntoTheForm()
        {
            TestEnv.NewWorkDir(TestEnv.NewName());
            WithWindow(form =>
            {
                // The box is emptied first, so the assertion shows that the serial came from the
                // dialog choice.
                Get<TextBox>(form, "tbUserCertNum").Text = "";
                OnDialog(form, dialog =>
                {
                    var list = (ListBox)Find(dialog, c => c is ListBox);
                    // FindIndex gives -1 when no item ends with the serial, and a SelectedIndex of
                    // -1 leaves nothing selected.
                    list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(i => i.EndsWith("0A1B2C3D4E5F6071"));
                    // Setting DialogResult on a form shown modally closes it and returns OK to the
                    // caller.
                    dialog.DialogResult = DialogResult.OK;
                });
                Get<Button>(form, "btnLoadCert").PerformClick();
                Assert.Equal("0A1B2C3D4E5F6071", Get<TextBox>(form, "tbUserCertNum").Text);
            });
        }

        [Fact]
        public void FolderAndServerCertificateButtonsTakeTheChoice()
        {
            string dir = TestEnv.NewWorkDir(TestEnv.NewName());
            string cert = Path.Combine(TestEnv.CertDir, "server.cer");
            WithWindow(form =>
            {
                Get<TabControl>(form, "tcMain").SelectedTab = Get<TabPage>(form, "tpDir");
                // Presetting SelectedPath means pressing OK in the folder dialog returns dir
                // unchanged.
                Get<FolderBrowserDialog>(form, "fbDialogMain").SelectedPath = dir;
                OnDialog(form, dialog => ((Button)Find(dialog, c => c is Button && c.Text == "OK")).PerformClick());
                Get<Button>(form, "btnSetInput").PerformClick();
                // TrimEnd drops a trailing slash the form may append, so the comparison with dir
                // does not depend on it.
                Assert.Equal(dir, Get<TextBox>(form, "tbInput").Text.TrimEnd('/'));

                Get<OpenFileDialog>(form, "ofdCert").FileName = cert;
                OnDialog(form, dialog => ((Button)Find(dialog, c => c is Button && c.Text == "Open")).PerformClick());
                Get<Button>(form, "btnSetServerCert").PerformClick();
                Assert.Equal(cert, Get<TextBox>(form, "tbServerCertPath").Text);

                // The chosen absolute path serves the signature check.
                Get<TabControl>(form, "tcMain").SelectedTab = Get<TabPage>(form, "tpMain");
                // Saving first puts the chosen certificate path into config.xml before the manual
                // pass.
                Get<Button>(form, "btnWriteCfg").PerformClick();
                Get<Button>(form, "btnManualProcessing").PerformClick();
                // The log line appears only once the pass has set up signing with the chosen
                // certificate.
                Assert.True(LogShows(form, "Signature initialized."));
                TestEnv.WaitIdle(Get<MessageProcess>(form, "_messageProcess"), true);
            });
        }
    }
}
