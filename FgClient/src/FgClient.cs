/*
 * Windows Forms window that shows the static AppSettings in its controls, saves them back to
 * config.xml, and starts, stops or runs once the message processing in MessageProcess. The
 * constructor loads the settings, picks a resource file, relabels the form, copies the settings
 * into the controls, subscribes WriteLog to MessageProcess.ProcessingInfoReceived and may start
 * automatic processing. StartOperation rebuilds the wrappers before ManageButtons locks the
 * settings controls, and stopping unlocks them. Several checkbox and spinner handlers write into
 * AppSettings as soon as they change, while the text fields reach it only when the save button
 * runs. Every log line passes through WriteLog to the on-screen box and to a file log.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELRALIX.Client.Helpers;
using VELRALIX.Client.Processes;
using VELRALIX.Client.Settings;
using VELRALIX.Client.Wrappers;
using System.IO;
using VELRALIX.Client.Resources;
using System.Reflection;
using System.Text;

namespace VELRALIX.Client
{
    /// <summary>
    /// Main window: edits and saves config.xml, starts and stops processing and shows the log.
    /// </summary>
    public class FgClient : Form
    {
        /// <summary>
        /// Created once in the constructor and kept for the form's lifetime; each start releases
        /// and rebuilds its wrappers, and FgClient_FormClosing calls Finish on it.
        /// </summary>
        private readonly MessageProcess _messageProcess;
        private LogWrapper _logWrapper;

        /// <summary>
        /// The order matters: AppSettings must be loaded before the resource file is chosen, and
        /// _messageProcess must exist before StartOperation, because InitWrappers calls into it.
        /// </summary>
        public FgClient()
        {
            // Must run first because every later step touches controls. Handlers are attached
            // here, so the control values LoadCfg sets below already raise them and write the same
            // values back into AppSettings.
            InitializeComponent();

            // Fills the static AppSettings, which LoadCfg, the window caption and StartOperation
            // read later.
            AppSettings.LoadSettings("config.xml");
            _logWrapper = new LogWrapper();

            // Any value other than "ENG", including a missing one, gives the Russian interface.
            if (AppSettings.Language == "ENG")
                ResourceProvider.Init("Resources\\res_eng.resx");
            else
                ResourceProvider.Init("Resources\\res_rus.resx");

            // Applied before LoadCfg so the load result is logged after the resources are set;
            // LoadCfg may apply them again through the language box.
            SetLanguage();

            // This is normally the first log line, so it also opens the file log under the LogDir
            // that was just loaded.
            if (LoadCfg())
                WriteLog(ResourceProvider.GetString("CONFIGLOADSUCCESS"));
            else
                WriteLog(ResourceProvider.GetString("CONFIGLOADFAIL"));

            _messageProcess = new MessageProcess();
            // The event is static, so WriteLog is attached to the class rather than to
            // _messageProcess. Messages raised during StartOperation below already reach the log
            // box.
            MessageProcess.ProcessingInfoReceived += WriteLog;

            // With no certificate store chosen by the config, the user store is the default.
            rbUserCert.Checked = rbUserCert.Checked || rbMachineCert.Checked ? rbUserCert.Checked : true;
            // Also enables controls the designer created disabled and sets the proxy fields by the
            // system-proxy box.
            ManageButtons(false);

            // An encoding from the config that is not in the list leaves no selection; the first
            // item is then chosen.
            cbEncodingIn.SelectedIndex = cbEncodingIn.SelectedItem == null ? 0 : cbEncodingIn.SelectedIndex;
            cbEncodingOut.SelectedIndex = cbEncodingOut.SelectedItem == null ? 0 : cbEncodingOut.SelectedIndex;

            // Runs last so automatic processing starts with every control already filled from the
            // config.
            if (AppSettings.IsAutoProcessingOn)
                StartOperation();
        }

        /// <inheritdoc />
        protected override void OnLoad(EventArgs e)
        {
            // Adds nothing to the base behaviour. All startup work is done in the constructor,
            // before the window is shown.
            base.OnLoad(e);
        }

        /// <summary>
        /// The four folder buttons share fbDialogMain, so its SelectedPath carries over and each
        /// one opens at the folder any of them picked last. Cancel leaves the text box unchanged.
        /// </summary>
        private void btnSetInput_Click(object sender, EventArgs e)
        {
            if (fbDialogMain.ShowDialog() == DialogResult.OK)
            tbInput.Text = fbDialogMain.SelectedPath;
        }

        private void btnSetOutput_Click(object sender, EventArgs e)
        {
            if (fbDialogMain.ShowDialog() == DialogResult.OK)
                tbOutput.Text = fbDialogMain.SelectedPath;
        }

        private void btnSetSent_Click(object sender, EventArgs e)
        {
            if (fbDialogMain.ShowDialog() == DialogResult.OK)
                tbSent.Text = fbDialogMain.SelectedPath;
        }

        /// <summary>
        /// A new log folder takes effect for the file log only after btnWriteCfg_Click saves it and
        /// closes the current log.
        /// </summary>
        private void btnSetLogDir_Click(object sender, EventArgs e)
        {
            if (fbDialogMain.ShowDialog() == DialogResult.OK)
                tbLogDir.Text = fbDialogMain.SelectedPath;
        }

        private void btnLoadCert_Click(object sender, EventArgs e)
        {
            // The radio buttons choose which certificate store SignatureHelper searches.
            // tbUserCertNum is never enabled in this class, so its text comes only from here and
            // from LoadCfg.
            tbUserCertNum.Text = SignatureHelper.ChooseCertificateSerialNumber(rbUserCert.Checked);
        }

        private void btnStartOperation_Click(object sender, EventArgs e)
        {
            StartOperation();
        }
        
        /// <summary>
        /// Shared by the start button and the constructor's auto-start. Processing parameters are
        /// initialised after the controls are locked and before automatic processing begins.
        /// </summary>
        private void StartOperation()
        {
            // Wrappers are set up before the buttons are locked, so a failed setup leaves every
            // setting editable.
            if (!InitWrappers())
                return;
                
            // Locks the settings controls so the values the wrappers were just built from cannot
            // be edited while processing runs.
            ManageButtons(true);
            _messageProcess.InitProcessingWithParameters();
            // The interval is kept in seconds and passed in milliseconds: 60 gives 60000. The
            // spinner allows 1 to 600, so at most 600000.
            _messageProcess.StartAutomaticProcessing(AppSettings.TimerInterval * 1000);
        }

        /// <summary>
        /// true means running: Start, Manual and every listed settings control are disabled and
        /// Stop is enabled; false reverses this. Controls not listed, such as cbLanguage, tbLogDir
        /// and btnSetLogDir, keep their state in both modes.
        /// </summary>
        private void ManageButtons(bool isStart)
        {
            btnStartOperation.Enabled = !isStart;
            btnStopOperation.Enabled = isStart;
            btnManualProcessing.Enabled = !isStart;

            tbClientName.Enabled = !isStart;
            tbInput.Enabled = !isStart;
            tbOutput.Enabled = !isStart;
            tbSent.Enabled = !isStart;
            cbDateChanger.Enabled = !isStart;
            nudTimerInterval.Enabled = !isStart;
            cbEncodingIn.Enabled = !isStart;
            cbEncodingOut.Enabled = !isStart;
            btnLoadCert.Enabled = !isStart;
            btnSetInput.Enabled = !isStart;
            btnSetOutput.Enabled = !isStart;
            btnSetSent.Enabled = !isStart;
            rbMachineCert.Enabled = !isStart;
            rbUserCert.Enabled = !isStart;

            btnLoadCfg.Enabled = !isStart;
            btnWriteCfg.Enabled = !isStart;

            tbServiceEndPoint.Enabled = !isStart;
            tbServerCertPath.Enabled = !isStart;
            btnSetServerCert.Enabled = !isStart;

            cbUseDefaultProxySettings.Enabled = !isStart;
            cb417Fix.Enabled = !isStart;
            // While running, the proxy fields stay locked; when stopped they follow the
            // system-proxy box.
            ManageProxyControls(isStart || cbUseDefaultProxySettings.Checked);

            cbMoveRejectedToSent.Enabled = !isStart;
            cbSaveSignedMessages.Enabled = !isStart;
        }

        /// <summary>
        /// true disables the manual proxy fields, including the proxy-access box itself; false
        /// enables them.
        /// </summary>
        private void ManageProxyControls(bool isSysChecked)
        {
            cbProxyAccess.Enabled = !isSysChecked;
            tbProxyAddress.Enabled = !isSysChecked;
            tbProxyDomain.Enabled = !isSysChecked;
            tbProxyLogin.Enabled = !isSysChecked;
            mtbProxyPassword.Enabled = !isSysChecked;
            nudProxyPort.Enabled = !isSysChecked;
            cbProxyPreAuth.Enabled = !isSysChecked;
        }

        private void btnStopOperation_Click(object sender, EventArgs e)
        {
            // The controls reopen only after StopAutomaticProcessing has returned.
            _messageProcess.StopAutomaticProcessing();
            ManageButtons(false);
        }

        /// <summary>
        /// Copies the in-memory AppSettings into the controls. It does not read config.xml again.
        /// </summary>
        private bool LoadCfg()
        {
            // TimerInterval above zero is the only sign that config.xml was read; at zero or below
            // nothing is copied into the controls and the caller logs a load failure.
            if (AppSettings.TimerInterval > 0)
            {
                tbLogDir.Text = AppSettings.LogDir;
                tbClientName.Text = AppSettings.ClientName;
                tbInput.Text = AppSettings.InputDir;
                tbOutput.Text = AppSettings.OutputDir;
                tbSent.Text = AppSettings.SentDir;
                tbUserCertNum.Text = AppSettings.UserCertNum;
                tbServiceEndPoint.Text = AppSettings.ServiceEndPoint;
                // The spinner's ValueChanged handler writes the clamped value back. For example,
                // 900 in the config shows as 600 and AppSettings.TimerInterval becomes 600. A
                // value of 60, equal to the designer default, raises no event.
                nudTimerInterval.Value = Math.Min(AppSettings.TimerInterval, nudTimerInterval.Maximum);

                // Both radio buttons sit in panel1, so checking one unchecks the other.
                if (AppSettings.IsUserCert)
                    rbUserCert.Checked = true;
                else
                    rbMachineCert.Checked = true;

                // Matched by exact string against Unicode, UTF-8 and windows-1251. A different
                // spelling such as utf-8 matches nothing and leaves the previous selection.
                cbEncodingOut.SelectedItem = AppSettings.OutputFilesEncoding;
                cbEncodingIn.SelectedItem = AppSettings.InputFilesEncoding;
                cbDateChanger.Checked = AppSettings.IsRollDate;
                tbServerCertPath.Text = AppSettings.ServerCertFile;
                cbProxyAccess.Checked = AppSettings.IsProxyAccess;
                tbProxyLogin.Text = AppSettings.ProxyLogin;
                tbProxyDomain.Text = AppSettings.ProxyDomain;
                cbProxyPreAuth.Checked = AppSettings.IsProxyPreAuth;
                // Set after the two proxy boxes above. Its handler fires only when the value
                // changes, and turning it on overwrites those boxes with on and off. On a fresh
                // form it starts checked, so a saved true raises no event.
                cbUseDefaultProxySettings.Checked = AppSettings.IsUseDefaultProxySettings;
                tbProxyAddress.Text = AppSettings.ProxyAddress;
                cb417Fix.Checked = AppSettings.IsFix417Error;
                cbSaveSignedMessages.Checked = AppSettings.IsSaveSignedMessage;

                try
                {
                    // A port outside the control's 1 to 65535 range throws and is ignored, leaving
                    // the previous value (3128 on a fresh form).
                    nudProxyPort.Value = AppSettings.ProxyPort;
                }
                catch (Exception) { }

                // The proxy password is passed through SecureString with false here and with true
                // when saving, so the two calls must stay paired for a saved password to load
                // back.
                mtbProxyPassword.Text = SignatureHelper.SecureString(AppSettings.ProxyPassword, false, out string _);
                cbMoveRejectedToSent.Checked = AppSettings.IsMoveRejected;
                
                // Changing the index raises cbLanguage_SelectedIndexChanged, which reloads the
                // resource file and relabels the form.
                if (AppSettings.Language == "ENG")
                    cbLanguage.SelectedIndex = 1;
                else
                    cbLanguage.SelectedIndex = 0;
                    
                return true;
            }
            return false;
        }

        /// <summary>
        /// Because LoadCfg only redisplays AppSettings, this shows the current in-memory values,
        /// including ones the checkbox handlers changed since startup. It does not show what
        /// config.xml holds on disk.
        /// </summary>
        private void btnLoadCfg_Click(object sender, EventArgs e)
        {
            if (LoadCfg())
                WriteLog(ResourceProvider.GetString("CONFIGLOADSUCCESS"));
            else
                WriteLog(ResourceProvider.GetString("CONFIGLOADFAIL"));
        }

        /// <summary>
        /// Returns the result of InitWrappersWithParameters. On false, both callers return before
        /// any processing starts.
        /// </summary>
        private bool InitWrappers()
        {
            // Both wrappers are released and rebuilt from new settings objects on every start, so
            // edits made since the last run are used.
            _messageProcess.DeInitWrapper(WrapperType.Signature);
            _messageProcess.DeInitWrapper(WrapperType.WebService);

            var webServiceSettings = new WebServiceSettings();
            var signatureSettings = new SignatureSettings();

            return _messageProcess.InitWrappersWithParameters(webServiceSettings, signatureSettings);
        }

        /// <summary>
        /// Runs one processing pass without calling ManageButtons or starting automatic processing,
        /// so the settings stay editable and Start stays available.
        /// </summary>
        private void btnManualProcessing_Click(object sender, EventArgs e)
        {
            _messageProcess.InitProcessingWithParameters();

            if (!InitWrappers())
                return;

            _messageProcess.StartManualProcessing();
        }

        /// <summary>
        /// The reverse of LoadCfg: every setting shown in the controls is copied into AppSettings
        /// before saving. A new setting needs a line here and a line in LoadCfg.
        /// </summary>
        private void btnWriteCfg_Click(object sender, EventArgs e)
        {
            AppSettings.LogDir = tbLogDir.Text;
            AppSettings.ClientName = tbClientName.Text;
            AppSettings.InputDir = tbInput.Text;
            AppSettings.OutputDir = tbOutput.Text;
            AppSettings.SentDir = tbSent.Text;
            AppSettings.UserCertNum = tbUserCertNum.Text;
            AppSettings.ServiceEndPoint = tbServiceEndPoint.Text;
            // The spinner holds whole numbers, so the conversion does not round.
            AppSettings.TimerInterval = Convert.ToInt32(nudTimerInterval.Value);
            AppSettings.IsUserCert = rbUserCert.Checked;

            // An empty string is saved when no encoding is selected.
            AppSettings.OutputFilesEncoding = cbEncodingOut.SelectedItem != null ? cbEncodingOut.SelectedItem.ToString() : "";
            AppSettings.InputFilesEncoding = cbEncodingIn.SelectedItem != null ? cbEncodingIn.SelectedItem.ToString() : "";
            AppSettings.ServerCertFile = tbServerCertPath.Text;

            AppSettings.IsRollDate = cbDateChanger.Checked;
            AppSettings.IsMoveRejected = cbMoveRejectedToSent.Checked;

            AppSettings.ProxyLogin = tbProxyLogin.Text;
            AppSettings.ProxyPassword = SignatureHelper.SecureString(mtbProxyPassword.Text, true, out _);
            AppSettings.ProxyDomain = tbProxyDomain.Text;
            AppSettings.IsProxyAccess = cbProxyAccess.Checked;
            AppSettings.IsProxyPreAuth = cbProxyPreAuth.Checked;
            AppSettings.IsUseDefaultProxySettings = cbUseDefaultProxySettings.Checked;
            AppSettings.ProxyAddress = tbProxyAddress.Text;
            // The spinner is limited to 1 to 65535, so the conversion always fits an int.
            AppSettings.ProxyPort = Convert.ToInt32(nudProxyPort.Value);
            AppSettings.IsFix417Error = cb417Fix.Checked;
            AppSettings.IsSaveSignedMessage = cbSaveSignedMessages.Checked;

            // With nothing selected the saved language is left as it was; an unknown label saves
            // as "RUS".
            if (cbLanguage.SelectedItem != null)
            {
                switch (cbLanguage.SelectedItem.ToString())
                {
                    case "English":
                        AppSettings.Language = "ENG";
                        break;
                    case "Русский":
                        AppSettings.Language = "RUS";
                        break;
                    default:
                        AppSettings.Language = "RUS";
                        break;
                }
            }

            // Uses the same file name the constructor loads from.
            if (AppSettings.SaveSettings("config.xml"))
                WriteLog(ResourceProvider.GetString("CONFIGSAVESUCCESS"));
            else
                WriteLog(ResourceProvider.GetString("CONFIGSAVEFAIL"));

            // Closing the file log here makes the next WriteLog open it again under the log
            // directory that was just saved.
            LogWrapper.DeInit();
        }

        /// <summary>
        /// Touches tbLog directly, so it must run on the UI thread. WriteLog calls it directly or
        /// through Invoke.
        /// </summary>
        private void WriteLogInternal(string sLogData)
        {
            // Messages arriving after the form is disposed are dropped.
            if (tbLog == null || tbLog.IsDisposed)
                return;
            
            // The on-screen log holds about 500 lines; past that it is wiped with a notice. The
            // file log is not trimmed.
            if (tbLog.Lines.Length > 500)
            {
                tbLog.Clear();
                tbLog.AppendText(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + "GUI log cleared due to 500 messages limit." + Environment.NewLine);
            }

            // Only the on-screen line gets this millisecond timestamp here; LogWrapper.WriteLog
            // receives the bare text.
            tbLog.AppendText(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + sLogData + Environment.NewLine);

            // The file log opens on first use; if that fails the message appears on screen only,
            // and the next message tries again.
            if (!LogWrapper.IsInited)
            {
                // LogDir is read at each attempt, so a folder saved since the last failure is used
                // on the next message.
                if (LogWrapper.Init(AppSettings.LogDir))
                    LogWrapper.WriteLog(sLogData);
            }
            else
            {
                LogWrapper.WriteLog(sLogData);
            }
        }

        /// <summary>
        /// Entry point for every log line. It also serves as the ProcessingInfoReceived handler, so
        /// it takes a single string.
        /// </summary>
        private void WriteLog(string sLogData)
        {
            try
            {
                // Messages can come from other threads; Invoke waits until the UI thread has
                // written the line.
                if (tbLog.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        WriteLogInternal(sLogData);
                    }));
                }
                else
                {
                    WriteLogInternal(sLogData);
                }
            }
            catch
            {
                // Если это не получилось, пытаемся хотя бы записать на диск и, из потока окна, в GUI-лог
                if (!tbLog.IsDisposed && !tbLog.InvokeRequired)
                    tbLog.AppendText(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + sLogData + Environment.NewLine);

                // Repeats the file-log steps of WriteLogInternal. An exception thrown inside this
                // catch block is not caught and leaves WriteLog.
                if (!LogWrapper.IsInited)
                {
                    if (LogWrapper.Init(AppSettings.LogDir))
                        LogWrapper.WriteLog(sLogData);
                }
                else
                {
                    LogWrapper.WriteLog(sLogData);
                }
            }
        }

        // Кнопка выбора сертификата
        private void btnSetServerCert_Click(object sender, EventArgs e)
        {
            // The path is taken only if the chosen file exists.
            if (ofdCert.ShowDialog() == DialogResult.OK && File.Exists(ofdCert.FileName))
            {
                // ofdCert sets no filter, so any existing file can be chosen. The path is not
                // checked further here.
                tbServerCertPath.Text = ofdCert.FileName;
            }
        }

        // Выключение и включение управляющих компонентов
        private void cbUseDefaultProxySettings_CheckedChanged(object sender, EventArgs e)
        {
            // System proxy settings lock the manual fields and force proxy access on and
            // pre-authentication off.
            ManageProxyControls(((CheckBox)sender).Checked);

            if (((CheckBox)sender).Checked)
            {
                // These assignments raise the two boxes' own handlers, which store IsProxyAccess
                // true and IsProxyPreAuth false in AppSettings straight away.
                cbProxyAccess.Checked = true;
                cbProxyPreAuth.Checked = false;
            }
        }

        private void FgClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Processing is finished before the form closes.
            _messageProcess.Finish();
        }

        /// <summary>
        /// Reads the resource file loaded last. Only tcMain's pages are walked, so tbLog in the
        /// lower split panel is never relabelled.
        /// </summary>
        private void SetLanguage()
        {
            if (!string.IsNullOrEmpty(ResourceProvider.GetString("MainFormCaption")))
            {
                // The caption reads "client name - caption (assembly version)" and is left alone
                // when the resource has no caption.
                Text = AppSettings.ClientName + " - " + ResourceProvider.GetString("MainFormCaption") + " (" + Assembly.GetExecutingAssembly().GetName().Version + ")";
            }
            foreach (TabPage tabPage in tcMain.TabPages)
            {
                // Resource keys are control names; a control whose name has no entry keeps its
                // designer text.
                if (!string.IsNullOrEmpty(ResourceProvider.GetString(tabPage.Name)))
                {
                    tabPage.Text = ResourceProvider.GetString(tabPage.Name);
                }
                var controls = tabPage.Controls;

                for (var i = 0; i < controls.Count; i++)
                {
                    SetControlText(controls[i]);
                }
            }
        }

        /// <summary>
        /// Every control is looked up by its Name, so renaming a control in the designer needs the
        /// same key renamed in both resource files.
        /// </summary>
        private void SetControlText(Control control)
        {
            if (!string.IsNullOrEmpty(ResourceProvider.GetString(control.Name)))
            {
                control.Text = ResourceProvider.GetString(control.Name);
            }
            // Recurses so controls inside containers such as panel1 are translated too.
            if (control.HasChildren)
            {
                for (int i = 0; i < control.Controls.Count; i++)
                {
                    SetControlText(control.Controls[i]);
                }
            }
        }

        // Выбор языка
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Goes by the visible label, unlike the constructor, which reads AppSettings.Language;
            // only "English" gives the English file. AppSettings.Language changes only when the
            // configuration is saved.
            if (cbLanguage.SelectedItem.ToString() == "English")
                ResourceProvider.Init("Resources\\res_eng.resx");
            else
                ResourceProvider.Init("Resources\\res_rus.resx");

            SetLanguage();
        }

        // Выключатели
        #region check boxes
        private void cbSaveSignedMessages_CheckedChanged(object sender, EventArgs e)
        {
            // The handlers in this region store each change in AppSettings at once but do not save
            // config.xml. While processing runs these boxes are disabled, so they cannot change
            // during a run.
            AppSettings.IsSaveSignedMessage = cbSaveSignedMessages.Checked;
        }

        private void cbDateChanger_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.IsRollDate = cbDateChanger.Checked;
        }

        private void cbMoveRejectedToSent_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.IsMoveRejected = cbMoveRejectedToSent.Checked;
        }

        private void cb417Fix_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.IsFix417Error = cb417Fix.Checked;
        }

        private void cbProxyPreAuth_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.IsProxyPreAuth = cbProxyPreAuth.Checked;
        }

        private void cbProxyAccess_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.IsProxyAccess = cbProxyAccess.Checked;
        }
        #endregion

        // NumericUpDown для периода опроса директорий
        private void nudTimerInterval_ValueChanged(object sender, EventArgs e)
        {
            // Stored at once in the settings; StartOperation reads it only when processing starts.
            AppSettings.TimerInterval = (int)nudTimerInterval.Value;
        }

        private void rbtCheckSeconds_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rbtCheckMilliseconds_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Standard designer pattern: the components container is disposed only on an explicit
        /// dispose, then the base form releases its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region GUI

        /// <summary>
        /// Designer fields. SetLanguage uses each control's Name, which matches the field name, as
        /// its resource key.
        /// </summary>
        private SplitContainer scMain;
        private TabControl tcMain;
        private TabPage tpMain;
        private Label label17;
        private ComboBox cbLanguage;
        private CheckBox cbMoveRejectedToSent;
        private Button btnLoadCfg;
        private Button btnStopOperation;
        private Button btnManualProcessing;
        private Button btnStartOperation;
        private CheckBox cbDateChanger;
        private Button btnLoadCert;
        private Button btnWriteCfg;
        private TabPage tpConnection;
        private CheckBox cb417Fix;
        private NumericUpDown nudProxyPort;
        private Label label16;
        private Label label15;
        private TextBox tbProxyAddress;
        private TextBox tbServiceEndPoint;
        private TextBox tbProxyLogin;
        private TextBox tbProxyDomain;
        private CheckBox cbUseDefaultProxySettings;
        private CheckBox cbProxyPreAuth;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label6;
        private CheckBox cbProxyAccess;
        private MaskedTextBox mtbProxyPassword;
        private TabPage tpDir;
        private TextBox tbOutput;
        private TextBox tbInput;
        private TextBox tbSent;
        private TextBox tbServerCertPath;
        private Button btnSetInput;
        private Button btnSetOutput;
        private Label label1;
        private Label label2;
        private Label label5;
        private Button btnSetSent;
        private Label label9;
        private Button btnSetServerCert;
        private TextBox tbClientName;
        private Label label13;
        private OpenFileDialog ofdCert;
        private NumericUpDown nudTimerInterval;
        private TextBox tbLogDir;
        private Label label14;
        private Button btnSetLogDir;
        private TabPage tpEncoding;
        private Label label8;
        private ComboBox cbEncodingIn;
        private Label label7;
        private ComboBox cbEncodingOut;
        /// <summary>
        /// Read-only multiline box in the lower split panel; WriteLogInternal clears it once it
        /// holds more than 500 lines.
        /// </summary>
        private TextBox tbLog;
        private FolderBrowserDialog fbDialogMain;
        private CheckBox cbSaveSignedMessages;
        private Panel panel1;
        private RadioButton rbMachineCert;
        private RadioButton rbUserCert;
        private TextBox tbUserCertNum;
        private Label lblCertificateSN;
        private Label label3;

        /// <summary>
        /// The defaults set here are what the controls keep when LoadCfg finds no settings: a
        /// 60-second interval stepping by 10 within 1 to 600, proxy port 3128, system proxy
        /// checked, and Russian labels. Each handler is attached after its control's initial value
        /// is set, so no value-change handler fires while this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbUserCertNum = new System.Windows.Forms.TextBox();
            this.lblCertificateSN = new System.Windows.Forms.Label();
            this.rbMachineCert = new System.Windows.Forms.RadioButton();
            this.rbUserCert = new System.Windows.Forms.RadioButton();
            this.cbSaveSignedMessages = new System.Windows.Forms.CheckBox();
            this.nudTimerInterval = new System.Windows.Forms.NumericUpDown();
            this.tbClientName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.cbMoveRejectedToSent = new System.Windows.Forms.CheckBox();
            this.btnLoadCfg = new System.Windows.Forms.Button();
            this.btnStopOperation = new System.Windows.Forms.Button();
            this.btnManualProcessing = new System.Windows.Forms.Button();
            this.btnStartOperation = new System.Windows.Forms.Button();
            this.cbDateChanger = new System.Windows.Forms.CheckBox();
            this.btnLoadCert = new System.Windows.Forms.Button();
            this.btnWriteCfg = new System.Windows.Forms.Button();
            this.tpConnection = new System.Windows.Forms.TabPage();
            this.cb417Fix = new System.Windows.Forms.CheckBox();
            this.nudProxyPort = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tbProxyAddress = new System.Windows.Forms.TextBox();
            this.tbServiceEndPoint = new System.Windows.Forms.TextBox();
            this.tbProxyLogin = new System.Windows.Forms.TextBox();
            this.tbProxyDomain = new System.Windows.Forms.TextBox();
            this.cbUseDefaultProxySettings = new System.Windows.Forms.CheckBox();
            this.cbProxyPreAuth = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbProxyAccess = new System.Windows.Forms.CheckBox();
            this.mtbProxyPassword = new System.Windows.Forms.MaskedTextBox();
            this.tpDir = new System.Windows.Forms.TabPage();
            this.tbLogDir = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSetLogDir = new System.Windows.Forms.Button();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.tbInput = new System.Windows.Forms.TextBox();
            this.tbSent = new System.Windows.Forms.TextBox();
            this.tbServerCertPath = new System.Windows.Forms.TextBox();
            this.btnSetInput = new System.Windows.Forms.Button();
            this.btnSetOutput = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSetSent = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSetServerCert = new System.Windows.Forms.Button();
            this.tpEncoding = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.cbEncodingIn = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbEncodingOut = new System.Windows.Forms.ComboBox();
            this.tbLog = new System.Windows.Forms.TextBox();
            this.fbDialogMain = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdCert = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimerInterval)).BeginInit();
            this.tpConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).BeginInit();
            this.tpDir.SuspendLayout();
            this.tpEncoding.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            this.scMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.tcMain);
            this.scMain.Panel1MinSize = 232;
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.tbLog);
            this.scMain.Size = new System.Drawing.Size(612, 365);
            this.scMain.SplitterDistance = 251;
            this.scMain.TabIndex = 23;
            this.scMain.TabStop = false;
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpMain);
            this.tcMain.Controls.Add(this.tpConnection);
            this.tcMain.Controls.Add(this.tpDir);
            this.tcMain.Controls.Add(this.tpEncoding);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(612, 251);
            this.tcMain.TabIndex = 0;
            // 
            // tpMain
            // 
            this.tpMain.Controls.Add(this.label3);
            this.tpMain.Controls.Add(this.panel1);
            this.tpMain.Controls.Add(this.cbSaveSignedMessages);
            this.tpMain.Controls.Add(this.nudTimerInterval);
            this.tpMain.Controls.Add(this.tbClientName);
            this.tpMain.Controls.Add(this.label13);
            this.tpMain.Controls.Add(this.label17);
            this.tpMain.Controls.Add(this.cbLanguage);
            this.tpMain.Controls.Add(this.cbMoveRejectedToSent);
            this.tpMain.Controls.Add(this.btnLoadCfg);
            this.tpMain.Controls.Add(this.btnStopOperation);
            this.tpMain.Controls.Add(this.btnManualProcessing);
            this.tpMain.Controls.Add(this.btnStartOperation);
            this.tpMain.Controls.Add(this.cbDateChanger);
            this.tpMain.Controls.Add(this.btnLoadCert);
            this.tpMain.Controls.Add(this.btnWriteCfg);
            this.tpMain.Location = new System.Drawing.Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tpMain.Size = new System.Drawing.Size(604, 225);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Главная";
            this.tpMain.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(418, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Период опроса директорий (с)";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbUserCertNum);
            this.panel1.Controls.Add(this.lblCertificateSN);
            this.panel1.Controls.Add(this.rbMachineCert);
            this.panel1.Controls.Add(this.rbUserCert);
            this.panel1.Location = new System.Drawing.Point(6, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(184, 77);
            this.panel1.TabIndex = 47;
            // 
            // tbUserCertNum
            // 
            this.tbUserCertNum.Enabled = false;
            this.tbUserCertNum.Location = new System.Drawing.Point(3, 17);
            this.tbUserCertNum.Name = "tbUserCertNum";
            this.tbUserCertNum.Size = new System.Drawing.Size(174, 20);
            this.tbUserCertNum.TabIndex = 36;
            this.tbUserCertNum.Tag = "crypto";
            // 
            // lblCertificateSN
            // 
            this.lblCertificateSN.AutoSize = true;
            this.lblCertificateSN.Location = new System.Drawing.Point(0, 2);
            this.lblCertificateSN.Name = "lblCertificateSN";
            this.lblCertificateSN.Size = new System.Drawing.Size(165, 13);
            this.lblCertificateSN.TabIndex = 37;
            this.lblCertificateSN.Text = "Серийный номер сертификата:";
            // 
            // rbMachineCert
            // 
            this.rbMachineCert.AutoSize = true;
            this.rbMachineCert.Location = new System.Drawing.Point(4, 56);
            this.rbMachineCert.Name = "rbMachineCert";
            this.rbMachineCert.Size = new System.Drawing.Size(152, 17);
            this.rbMachineCert.TabIndex = 7;
            this.rbMachineCert.Tag = "crypto";
            this.rbMachineCert.Text = "Сертификат компьютера";
            this.rbMachineCert.UseVisualStyleBackColor = true;
            // 
            // rbUserCert
            // 
            this.rbUserCert.AutoSize = true;
            this.rbUserCert.Location = new System.Drawing.Point(4, 39);
            this.rbUserCert.Name = "rbUserCert";
            this.rbUserCert.Size = new System.Drawing.Size(160, 17);
            this.rbUserCert.TabIndex = 6;
            this.rbUserCert.Tag = "crypto";
            this.rbUserCert.Text = "Сертификат пользователя";
            this.rbUserCert.UseVisualStyleBackColor = true;
            // 
            // cbSaveSignedMessages
            // 
            this.cbSaveSignedMessages.AutoSize = true;
            this.cbSaveSignedMessages.Location = new System.Drawing.Point(196, 110);
            this.cbSaveSignedMessages.Name = "cbSaveSignedMessages";
            this.cbSaveSignedMessages.Size = new System.Drawing.Size(141, 17);
            this.cbSaveSignedMessages.TabIndex = 42;
            this.cbSaveSignedMessages.Text = "Сохранять с подписью";
            this.cbSaveSignedMessages.UseVisualStyleBackColor = true;
            this.cbSaveSignedMessages.CheckedChanged += new System.EventHandler(this.cbSaveSignedMessages_CheckedChanged);
            // 
            // nudTimerInterval
            // 
            this.nudTimerInterval.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTimerInterval.Location = new System.Drawing.Point(421, 77);
            this.nudTimerInterval.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.nudTimerInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTimerInterval.Name = "nudTimerInterval";
            this.nudTimerInterval.Size = new System.Drawing.Size(180, 20);
            this.nudTimerInterval.TabIndex = 12;
            this.nudTimerInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudTimerInterval.ValueChanged += new System.EventHandler(this.nudTimerInterval_ValueChanged);
            // 
            // tbClientName
            // 
            this.tbClientName.Enabled = false;
            this.tbClientName.Location = new System.Drawing.Point(197, 23);
            this.tbClientName.Name = "tbClientName";
            this.tbClientName.Size = new System.Drawing.Size(174, 20);
            this.tbClientName.TabIndex = 6;
            this.tbClientName.Tag = "";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(194, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(195, 13);
            this.label13.TabIndex = 39;
            this.label13.Text = "Наименование сервиса отправителя";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(7, 86);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(91, 13);
            this.label17.TabIndex = 37;
            this.label17.Text = "Язык (language):";
            // 
            // cbLanguage
            // 
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            "Русский",
            "English"});
            this.cbLanguage.Location = new System.Drawing.Point(7, 104);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(170, 21);
            this.cbLanguage.TabIndex = 4;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // cbMoveRejectedToSent
            // 
            this.cbMoveRejectedToSent.Location = new System.Drawing.Point(196, 69);
            this.cbMoveRejectedToSent.Name = "cbMoveRejectedToSent";
            this.cbMoveRejectedToSent.Size = new System.Drawing.Size(240, 34);
            this.cbMoveRejectedToSent.TabIndex = 8;
            this.cbMoveRejectedToSent.Text = "Перемещать неуспешные в каталог отправленных";
            this.cbMoveRejectedToSent.UseVisualStyleBackColor = true;
            this.cbMoveRejectedToSent.CheckedChanged += new System.EventHandler(this.cbMoveRejectedToSent_CheckedChanged);
            // 
            // btnLoadCfg
            // 
            this.btnLoadCfg.Location = new System.Drawing.Point(197, 181);
            this.btnLoadCfg.Name = "btnLoadCfg";
            this.btnLoadCfg.Size = new System.Drawing.Size(207, 37);
            this.btnLoadCfg.TabIndex = 10;
            this.btnLoadCfg.Text = "Загрузить конфигурацию";
            this.btnLoadCfg.UseVisualStyleBackColor = true;
            this.btnLoadCfg.Click += new System.EventHandler(this.btnLoadCfg_Click);
            // 
            // btnStopOperation
            // 
            this.btnStopOperation.Location = new System.Drawing.Point(421, 181);
            this.btnStopOperation.Name = "btnStopOperation";
            this.btnStopOperation.Size = new System.Drawing.Size(180, 37);
            this.btnStopOperation.TabIndex = 14;
            this.btnStopOperation.Text = "Остановка автоматической обработки";
            this.btnStopOperation.UseVisualStyleBackColor = true;
            this.btnStopOperation.Click += new System.EventHandler(this.btnStopOperation_Click);
            // 
            // btnManualProcessing
            // 
            this.btnManualProcessing.Location = new System.Drawing.Point(421, 7);
            this.btnManualProcessing.Name = "btnManualProcessing";
            this.btnManualProcessing.Size = new System.Drawing.Size(180, 36);
            this.btnManualProcessing.TabIndex = 11;
            this.btnManualProcessing.Text = "Ручная обработка";
            this.btnManualProcessing.UseVisualStyleBackColor = true;
            this.btnManualProcessing.Click += new System.EventHandler(this.btnManualProcessing_Click);
            // 
            // btnStartOperation
            // 
            this.btnStartOperation.Location = new System.Drawing.Point(421, 133);
            this.btnStartOperation.Name = "btnStartOperation";
            this.btnStartOperation.Size = new System.Drawing.Size(180, 37);
            this.btnStartOperation.TabIndex = 13;
            this.btnStartOperation.Text = "Запуск автоматической обработки";
            this.btnStartOperation.UseVisualStyleBackColor = true;
            this.btnStartOperation.Click += new System.EventHandler(this.btnStartOperation_Click);
            // 
            // cbDateChanger
            // 
            this.cbDateChanger.AutoSize = true;
            this.cbDateChanger.Location = new System.Drawing.Point(196, 46);
            this.cbDateChanger.Name = "cbDateChanger";
            this.cbDateChanger.Size = new System.Drawing.Size(153, 17);
            this.cbDateChanger.TabIndex = 7;
            this.cbDateChanger.Text = "Использовать смену дат";
            this.cbDateChanger.UseVisualStyleBackColor = true;
            this.cbDateChanger.CheckedChanged += new System.EventHandler(this.cbDateChanger_CheckedChanged);
            // 
            // btnLoadCert
            // 
            this.btnLoadCert.Location = new System.Drawing.Point(3, 133);
            this.btnLoadCert.Name = "btnLoadCert";
            this.btnLoadCert.Size = new System.Drawing.Size(177, 83);
            this.btnLoadCert.TabIndex = 5;
            this.btnLoadCert.Text = "Найти сертификат";
            this.btnLoadCert.UseVisualStyleBackColor = true;
            this.btnLoadCert.Click += new System.EventHandler(this.btnLoadCert_Click);
            // 
            // btnWriteCfg
            // 
            this.btnWriteCfg.Location = new System.Drawing.Point(197, 133);
            this.btnWriteCfg.Name = "btnWriteCfg";
            this.btnWriteCfg.Size = new System.Drawing.Size(207, 37);
            this.btnWriteCfg.TabIndex = 9;
            this.btnWriteCfg.Text = "Сохранить конфигурацию";
            this.btnWriteCfg.UseVisualStyleBackColor = true;
            this.btnWriteCfg.Click += new System.EventHandler(this.btnWriteCfg_Click);
            // 
            // tpConnection
            // 
            this.tpConnection.Controls.Add(this.cb417Fix);
            this.tpConnection.Controls.Add(this.nudProxyPort);
            this.tpConnection.Controls.Add(this.label16);
            this.tpConnection.Controls.Add(this.label15);
            this.tpConnection.Controls.Add(this.tbProxyAddress);
            this.tpConnection.Controls.Add(this.tbServiceEndPoint);
            this.tpConnection.Controls.Add(this.tbProxyLogin);
            this.tpConnection.Controls.Add(this.tbProxyDomain);
            this.tpConnection.Controls.Add(this.cbUseDefaultProxySettings);
            this.tpConnection.Controls.Add(this.cbProxyPreAuth);
            this.tpConnection.Controls.Add(this.label12);
            this.tpConnection.Controls.Add(this.label11);
            this.tpConnection.Controls.Add(this.label10);
            this.tpConnection.Controls.Add(this.label6);
            this.tpConnection.Controls.Add(this.cbProxyAccess);
            this.tpConnection.Controls.Add(this.mtbProxyPassword);
            this.tpConnection.Location = new System.Drawing.Point(4, 22);
            this.tpConnection.Name = "tpConnection";
            this.tpConnection.Padding = new System.Windows.Forms.Padding(3);
            this.tpConnection.Size = new System.Drawing.Size(604, 225);
            this.tpConnection.TabIndex = 1;
            this.tpConnection.Text = "Настройки соединения";
            this.tpConnection.UseVisualStyleBackColor = true;
            // 
            // cb417Fix
            // 
            this.cb417Fix.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cb417Fix.Location = new System.Drawing.Point(216, 186);
            this.cb417Fix.Name = "cb417Fix";
            this.cb417Fix.Size = new System.Drawing.Size(119, 17);
            this.cb417Fix.TabIndex = 10;
            this.cb417Fix.Text = "Обход ошибки 417";
            this.cb417Fix.UseVisualStyleBackColor = true;
            this.cb417Fix.CheckedChanged += new System.EventHandler(this.cb417Fix_CheckedChanged);
            // 
            // nudProxyPort
            // 
            this.nudProxyPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nudProxyPort.Location = new System.Drawing.Point(9, 179);
            this.nudProxyPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudProxyPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudProxyPort.Name = "nudProxyPort";
            this.nudProxyPort.Size = new System.Drawing.Size(194, 20);
            this.nudProxyPort.TabIndex = 5;
            this.nudProxyPort.Tag = "webservice";
            this.nudProxyPort.Value = new decimal(new int[] {
            3128,
            0,
            0,
            0});
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(9, 162);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(119, 13);
            this.label16.TabIndex = 71;
            this.label16.Text = "Порт прокси-сервера:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(9, 125);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(125, 13);
            this.label15.TabIndex = 70;
            this.label15.Text = "Адрес прокси-сервера:";
            // 
            // tbProxyAddress
            // 
            this.tbProxyAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProxyAddress.Location = new System.Drawing.Point(9, 141);
            this.tbProxyAddress.Name = "tbProxyAddress";
            this.tbProxyAddress.Size = new System.Drawing.Size(194, 20);
            this.tbProxyAddress.TabIndex = 4;
            this.tbProxyAddress.Tag = "webservice";
            // 
            // tbServiceEndPoint
            // 
            this.tbServiceEndPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServiceEndPoint.Location = new System.Drawing.Point(9, 27);
            this.tbServiceEndPoint.Name = "tbServiceEndPoint";
            this.tbServiceEndPoint.Size = new System.Drawing.Size(565, 20);
            this.tbServiceEndPoint.TabIndex = 1;
            this.tbServiceEndPoint.Tag = "webservice";
            // 
            // tbProxyLogin
            // 
            this.tbProxyLogin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProxyLogin.Location = new System.Drawing.Point(9, 65);
            this.tbProxyLogin.Name = "tbProxyLogin";
            this.tbProxyLogin.Size = new System.Drawing.Size(194, 20);
            this.tbProxyLogin.TabIndex = 2;
            this.tbProxyLogin.Tag = "webservice";
            // 
            // tbProxyDomain
            // 
            this.tbProxyDomain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbProxyDomain.Location = new System.Drawing.Point(215, 65);
            this.tbProxyDomain.Name = "tbProxyDomain";
            this.tbProxyDomain.Size = new System.Drawing.Size(180, 20);
            this.tbProxyDomain.TabIndex = 6;
            this.tbProxyDomain.Tag = "webservice";
            // 
            // cbUseDefaultProxySettings
            // 
            this.cbUseDefaultProxySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbUseDefaultProxySettings.Checked = true;
            this.cbUseDefaultProxySettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUseDefaultProxySettings.Location = new System.Drawing.Point(216, 144);
            this.cbUseDefaultProxySettings.Name = "cbUseDefaultProxySettings";
            this.cbUseDefaultProxySettings.Size = new System.Drawing.Size(186, 36);
            this.cbUseDefaultProxySettings.TabIndex = 9;
            this.cbUseDefaultProxySettings.Tag = "webservice";
            this.cbUseDefaultProxySettings.Text = "Использовать системные  настройки прокси-сервера";
            this.cbUseDefaultProxySettings.UseVisualStyleBackColor = true;
            this.cbUseDefaultProxySettings.CheckedChanged += new System.EventHandler(this.cbUseDefaultProxySettings_CheckedChanged);
            // 
            // cbProxyPreAuth
            // 
            this.cbProxyPreAuth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProxyPreAuth.Location = new System.Drawing.Point(216, 121);
            this.cbProxyPreAuth.Name = "cbProxyPreAuth";
            this.cbProxyPreAuth.Size = new System.Drawing.Size(185, 17);
            this.cbProxyPreAuth.TabIndex = 8;
            this.cbProxyPreAuth.Tag = "webservice";
            this.cbProxyPreAuth.Text = "Предварительная авторизация";
            this.cbProxyPreAuth.UseVisualStyleBackColor = true;
            this.cbProxyPreAuth.CheckedChanged += new System.EventHandler(this.cbProxyPreAuth_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(153, 13);
            this.label12.TabIndex = 61;
            this.label12.Text = "Пароль для прокси-сервера:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 51);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(190, 13);
            this.label11.TabIndex = 60;
            this.label11.Text = "Имя пользователя прокси-сервера:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(215, 51);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(120, 13);
            this.label10.TabIndex = 59;
            this.label10.Text = "Домен (опционально):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(114, 13);
            this.label6.TabIndex = 40;
            this.label6.Text = "Адрес WEB-сервиса:";
            // 
            // cbProxyAccess
            // 
            this.cbProxyAccess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbProxyAccess.Location = new System.Drawing.Point(216, 98);
            this.cbProxyAccess.Name = "cbProxyAccess";
            this.cbProxyAccess.Size = new System.Drawing.Size(177, 17);
            this.cbProxyAccess.TabIndex = 7;
            this.cbProxyAccess.Tag = "webservice";
            this.cbProxyAccess.Text = "Использовать прокси-сервер";
            this.cbProxyAccess.UseVisualStyleBackColor = true;
            this.cbProxyAccess.CheckedChanged += new System.EventHandler(this.cbProxyAccess_CheckedChanged);
            // 
            // mtbProxyPassword
            // 
            this.mtbProxyPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mtbProxyPassword.Location = new System.Drawing.Point(9, 103);
            this.mtbProxyPassword.Name = "mtbProxyPassword";
            this.mtbProxyPassword.PasswordChar = '*';
            this.mtbProxyPassword.Size = new System.Drawing.Size(194, 20);
            this.mtbProxyPassword.TabIndex = 3;
            this.mtbProxyPassword.Tag = "webservice";
            // 
            // tpDir
            // 
            this.tpDir.Controls.Add(this.tbLogDir);
            this.tpDir.Controls.Add(this.label14);
            this.tpDir.Controls.Add(this.btnSetLogDir);
            this.tpDir.Controls.Add(this.tbOutput);
            this.tpDir.Controls.Add(this.tbInput);
            this.tpDir.Controls.Add(this.tbSent);
            this.tpDir.Controls.Add(this.tbServerCertPath);
            this.tpDir.Controls.Add(this.btnSetInput);
            this.tpDir.Controls.Add(this.btnSetOutput);
            this.tpDir.Controls.Add(this.label1);
            this.tpDir.Controls.Add(this.label2);
            this.tpDir.Controls.Add(this.label5);
            this.tpDir.Controls.Add(this.btnSetSent);
            this.tpDir.Controls.Add(this.label9);
            this.tpDir.Controls.Add(this.btnSetServerCert);
            this.tpDir.Location = new System.Drawing.Point(4, 22);
            this.tpDir.Name = "tpDir";
            this.tpDir.Size = new System.Drawing.Size(604, 225);
            this.tpDir.TabIndex = 2;
            this.tpDir.Text = "Настройки каталогов";
            this.tpDir.UseVisualStyleBackColor = true;
            // 
            // tbLogDir
            // 
            this.tbLogDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLogDir.Location = new System.Drawing.Point(3, 145);
            this.tbLogDir.Name = "tbLogDir";
            this.tbLogDir.Size = new System.Drawing.Size(482, 20);
            this.tbLogDir.TabIndex = 7;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(3, 129);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(133, 13);
            this.label14.TabIndex = 56;
            this.label14.Text = "Директория лог-файлов:";
            // 
            // btnSetLogDir
            // 
            this.btnSetLogDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetLogDir.Location = new System.Drawing.Point(491, 142);
            this.btnSetLogDir.Name = "btnSetLogDir";
            this.btnSetLogDir.Size = new System.Drawing.Size(105, 23);
            this.btnSetLogDir.TabIndex = 8;
            this.btnSetLogDir.Text = "<--Задать";
            this.btnSetLogDir.UseVisualStyleBackColor = true;
            this.btnSetLogDir.Click += new System.EventHandler(this.btnSetLogDir_Click);
            // 
            // tbOutput
            // 
            this.tbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOutput.Location = new System.Drawing.Point(3, 28);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new System.Drawing.Size(482, 20);
            this.tbOutput.TabIndex = 1;
            // 
            // tbInput
            // 
            this.tbInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInput.Location = new System.Drawing.Point(3, 65);
            this.tbInput.Name = "tbInput";
            this.tbInput.Size = new System.Drawing.Size(482, 20);
            this.tbInput.TabIndex = 3;
            // 
            // tbSent
            // 
            this.tbSent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSent.Location = new System.Drawing.Point(3, 103);
            this.tbSent.Name = "tbSent";
            this.tbSent.Size = new System.Drawing.Size(482, 20);
            this.tbSent.TabIndex = 5;
            // 
            // tbServerCertPath
            // 
            this.tbServerCertPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerCertPath.Location = new System.Drawing.Point(3, 183);
            this.tbServerCertPath.Name = "tbServerCertPath";
            this.tbServerCertPath.Size = new System.Drawing.Size(482, 20);
            this.tbServerCertPath.TabIndex = 9;
            // 
            // btnSetInput
            // 
            this.btnSetInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetInput.Location = new System.Drawing.Point(491, 62);
            this.btnSetInput.Name = "btnSetInput";
            this.btnSetInput.Size = new System.Drawing.Size(105, 23);
            this.btnSetInput.TabIndex = 4;
            this.btnSetInput.Text = "<--Задать";
            this.btnSetInput.UseVisualStyleBackColor = true;
            this.btnSetInput.Click += new System.EventHandler(this.btnSetInput_Click);
            // 
            // btnSetOutput
            // 
            this.btnSetOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetOutput.Location = new System.Drawing.Point(491, 25);
            this.btnSetOutput.Name = "btnSetOutput";
            this.btnSetOutput.Size = new System.Drawing.Size(105, 23);
            this.btnSetOutput.TabIndex = 2;
            this.btnSetOutput.Text = "<--Задать";
            this.btnSetOutput.UseVisualStyleBackColor = true;
            this.btnSetOutput.Click += new System.EventHandler(this.btnSetOutput_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Директория исходящих сообщений:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(184, 13);
            this.label2.TabIndex = 30;
            this.label2.Text = "Директория входящих сообщений:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(207, 13);
            this.label5.TabIndex = 38;
            this.label5.Text = "Директория отправленных сообщений:";
            // 
            // btnSetSent
            // 
            this.btnSetSent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetSent.Location = new System.Drawing.Point(491, 100);
            this.btnSetSent.Name = "btnSetSent";
            this.btnSetSent.Size = new System.Drawing.Size(105, 23);
            this.btnSetSent.TabIndex = 6;
            this.btnSetSent.Text = "<--Задать";
            this.btnSetSent.UseVisualStyleBackColor = true;
            this.btnSetSent.Click += new System.EventHandler(this.btnSetSent_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 168);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 13);
            this.label9.TabIndex = 53;
            this.label9.Text = "Сертификат сервера:";
            // 
            // btnSetServerCert
            // 
            this.btnSetServerCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetServerCert.Location = new System.Drawing.Point(491, 180);
            this.btnSetServerCert.Name = "btnSetServerCert";
            this.btnSetServerCert.Size = new System.Drawing.Size(105, 23);
            this.btnSetServerCert.TabIndex = 10;
            this.btnSetServerCert.Text = "<--Выбрать";
            this.btnSetServerCert.UseVisualStyleBackColor = true;
            this.btnSetServerCert.Click += new System.EventHandler(this.btnSetServerCert_Click);
            // 
            // tpEncoding
            // 
            this.tpEncoding.Controls.Add(this.label8);
            this.tpEncoding.Controls.Add(this.cbEncodingIn);
            this.tpEncoding.Controls.Add(this.label7);
            this.tpEncoding.Controls.Add(this.cbEncodingOut);
            this.tpEncoding.Location = new System.Drawing.Point(4, 22);
            this.tpEncoding.Name = "tpEncoding";
            this.tpEncoding.Padding = new System.Windows.Forms.Padding(3);
            this.tpEncoding.Size = new System.Drawing.Size(604, 225);
            this.tpEncoding.TabIndex = 3;
            this.tpEncoding.Text = "Настройка кодировок";
            this.tpEncoding.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(186, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(143, 13);
            this.label8.TabIndex = 54;
            this.label8.Text = "Кодировка файлов ответа:";
            // 
            // cbEncodingIn
            // 
            this.cbEncodingIn.Enabled = false;
            this.cbEncodingIn.FormattingEnabled = true;
            this.cbEncodingIn.Items.AddRange(new object[] {
            "Unicode",
            "UTF-8",
            "windows-1251"});
            this.cbEncodingIn.Location = new System.Drawing.Point(189, 28);
            this.cbEncodingIn.Name = "cbEncodingIn";
            this.cbEncodingIn.Size = new System.Drawing.Size(135, 21);
            this.cbEncodingIn.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(177, 13);
            this.label7.TabIndex = 53;
            this.label7.Text = "Кодировка файлов для отправки:";
            // 
            // cbEncodingOut
            // 
            this.cbEncodingOut.Enabled = false;
            this.cbEncodingOut.FormattingEnabled = true;
            this.cbEncodingOut.Items.AddRange(new object[] {
            "Unicode",
            "UTF-8",
            "windows-1251"});
            this.cbEncodingOut.Location = new System.Drawing.Point(8, 28);
            this.cbEncodingOut.Name = "cbEncodingOut";
            this.cbEncodingOut.Size = new System.Drawing.Size(175, 21);
            this.cbEncodingOut.TabIndex = 1;
            // 
            // tbLog
            // 
            this.tbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLog.Location = new System.Drawing.Point(0, 0);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new System.Drawing.Size(612, 110);
            this.tbLog.TabIndex = 0;
            this.tbLog.TabStop = false;
            // 
            // ofdCert
            // 
            this.ofdCert.DefaultExt = "*.cer";
            // 
            // FgClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 365);
            this.Controls.Add(this.scMain);
            this.MinimumSize = new System.Drawing.Size(620, 300);
            this.Name = "FgClient";
            this.Text = "Файловый шлюз";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FgClient_FormClosing);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimerInterval)).EndInit();
            this.tpConnection.ResumeLayout(false);
            this.tpConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).EndInit();
            this.tpDir.ResumeLayout(false);
            this.tpDir.PerformLayout();
            this.tpEncoding.ResumeLayout(false);
            this.tpEncoding.PerformLayout();
            this.ResumeLayout(false);

        }

        private IContainer components;

        #endregion
    }
}
