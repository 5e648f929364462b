/*
 * Runs a tray-resident SNTP client window. It keeps settings in a six-line text file beside the
 * program and synchronizes the clock on a timer, on demand or at load. Results go to a log box, an
 * optional daily log file and the tray icon. The constructor wires the SNTP client's events and
 * starts the timer; Load then reads the settings, which re-arms the timer and may minimize the
 * window or synchronize at once. Every synchronization path ends in SinhronizeFromRemoteServer,
 * whose asynchronous result returns through sntpClient_QueryServerCompleted to AddToLog and the
 * tray icon. Closing normally just hides the window; only closeMainForm or a Windows shutdown ends
 * it, and FormClosed then saves the settings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Security;
using System.Runtime.Remoting;
using SNTP_ServerClient;
using Microsoft.Win32;

namespace ProjectNameSpace
{
    public class MainForm:Form
    {
        #region Variables

        private IContainer components;
        private Label label_SynhronizeLog;
        private RichTextBox richTextBox_Log;
        private NotifyIcon notifyIcon_TrayIcon;
        private Button button_SynhronizeNow;
        private Button button_Settings;

        /// <summary>
        /// The client raises QueryServerCompleted and UpdateServerStatus, which the constructor
        /// routes to this form; the remoteServer setter passes its host name on to it.
        /// </summary>
        private SNTPClient sntpClient = new SNTPClient();
        /// <summary>
        /// Static, so the class shares one timer; the constructor creates it before anything sets
        /// sinhrPer, whose setter stops and restarts it.
        /// </summary>
        private static System.Windows.Forms.Timer sinhrTimer;

        /// <summary>
        /// Tray icons for the three query outcomes, loaded by the constructor from .ico files in
        /// the program folder.
        /// </summary>
        private Icon iconNoComm, iconNoSinhr, iconSinhr;

        public delegate void UpdateStatusWithMessage(string message);

        public bool logToFile;
        public bool synhronizeOnStart;
        /// <summary>
        /// Starts as true, so log files go to the program folder until the loaded settings say
        /// otherwise.
        /// </summary>
        public bool logToPrgDir = true;

        private string _logDir = "";
        /// <summary>
        /// Resolved against Application.StartupPath in both SaveSettings and LoadSettings.
        /// </summary>
        private static string setFile = "Settings.ini";

        #endregion Variables

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
                // Mono's NotifyIcon does not join the container, and undisposed it fails at exit.
                this.notifyIcon_TrayIcon.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region InitializeComponent

        /// <summary>
        /// Builds the controls and hooks the form and tray events; it must run before anything
        /// reads this.Text or touches the controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.label_SynhronizeLog = new Label();
            this.richTextBox_Log = new RichTextBox();
            this.notifyIcon_TrayIcon = new NotifyIcon(this.components);
            this.button_SynhronizeNow = new Button();
            this.button_Settings = new Button();
            base.SuspendLayout();
            this.label_SynhronizeLog.AutoSize = true;
            this.label_SynhronizeLog.Location = new Point(9, 38);
            this.label_SynhronizeLog.Name = "label_SynhronizeLog";
            this.label_SynhronizeLog.Size = new Size(0x7f, 13);
            this.label_SynhronizeLog.TabIndex = 19;
            this.label_SynhronizeLog.Text = "Журнал синхронизации";
            this.richTextBox_Log.Location = new Point(12, 0x36);
            this.richTextBox_Log.Name = "richTextBox_Log";
            this.richTextBox_Log.ReadOnly = true;
            this.richTextBox_Log.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            this.richTextBox_Log.Size = new Size(0x183, 0xd9);
            this.richTextBox_Log.TabIndex = 20;
            this.richTextBox_Log.TabStop = false;
            this.richTextBox_Log.Text = "";
            this.notifyIcon_TrayIcon.BalloonTipIcon = ToolTipIcon.Info;
            this.notifyIcon_TrayIcon.Visible = true;
            this.notifyIcon_TrayIcon.DoubleClick += new EventHandler(this.notifyIcon_TrayIcon_DoubleClick);
            this.notifyIcon_TrayIcon.BalloonTipClicked += new EventHandler(this.notifyIcon_TrayIcon_BalloonTipClicked);
            this.button_SynhronizeNow.Location = new Point(12, 12);
            this.button_SynhronizeNow.Name = "button_SynhronizeNow";
            this.button_SynhronizeNow.Size = new Size(0xcb, 0x17);
            this.button_SynhronizeNow.TabIndex = 0x17;
            this.button_SynhronizeNow.Text = "Синхронизировать сейчас";
            this.button_SynhronizeNow.UseVisualStyleBackColor = true;
            this.button_SynhronizeNow.Click += new EventHandler(this.button_SynhronizeNow_Click);
            this.button_Settings.Location = new Point(0xee, 12);
            this.button_Settings.Name = "button_Settings";
            this.button_Settings.Size = new Size(0x9c, 0x17);
            this.button_Settings.TabIndex = 28;
            this.button_Settings.Text = "Настройки";
            this.button_Settings.UseVisualStyleBackColor = true;
            this.button_Settings.Click += new EventHandler(this.ShowSettingsForm);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x196, 280);
            base.Controls.Add(this.button_Settings);
            base.Controls.Add(this.button_SynhronizeNow);
            base.Controls.Add(this.richTextBox_Log);
            base.Controls.Add(this.label_SynhronizeLog);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MainForm";
            this.Text = "SNTP Client";
            base.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            base.ClientSizeChanged += new EventHandler(this.MainForm_ClientSizeChanged);
            base.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            base.Load += new EventHandler(this.MainForm_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        #endregion InitializeComponent

        //runtime

        #region Variable logDir

        /// <summary>
        /// Получает или задает директорию, где будут располагаться файлы логов
        /// </summary>
        public string logDir
        {
            get
            {
                if (_logDir == null)
                {
                    _logDir = "";
                }
                // With logToPrgDir, and for a missing, empty or unset directory, the program folder
                // is used; the latter also forces logToPrgDir on.
                if (logToPrgDir || !Directory.Exists(_logDir))
                {
                    logToPrgDir = true;
                    _logDir = Application.StartupPath;
                }
                return _logDir;
            }
            set
            {
                // A path that does not exist is ignored and the previous directory stays.
                // LoadSettings relies on this for an empty or missing line, since Directory.Exists
                // returns false for null.
                if (Directory.Exists(value))
                {
                    _logDir = value;
                }
            }
        }

        #endregion Variable logDir

        #region Variable sinhrPer - Период синхронизации (внутренний)

        /// <summary>
        /// Synchronization period in hours; the timer interval is this value times 3,600,000
        /// milliseconds.
        /// </summary>
        private int _sinhrPer;
        public int sinhrPer
        {
            get
            {
                // Zero, the value before anything is set, and negative values read as 1 hour.
                if (_sinhrPer < 1)
                {
                    return 1;
                }
                return _sinhrPer;
            }
            set
            {
                // Re-arms the timer only on a change, or on an invalid value, which is raised to
                // 1. For example, 24 gives an interval of 86,400,000 ms, and Stop then Start
                // restarts the countdown from the moment of setting.
                if ((_sinhrPer != value) || (value < 1))
                {
                    if (value < 1)
                    {
                        value = 1;
                    }
                    _sinhrPer = value;
                    sinhrTimer.Stop();
                    sinhrTimer.Interval = value * 3600000;
                    sinhrTimer.Start();
                }
            }
        }

        #endregion Variable sinhrPer

        #region Variable remoteServer - IP или доменное имя удаленного сервера (внутренний)

        private string _remoteServer;
        public string remoteServer
        {
            get
            {
                if (_remoteServer == null)
                {
                    return "";
                }
                return _remoteServer;
            }
            set
            {
                // Null or empty input is ignored, so a blank settings line keeps the earlier
                // server; only a real change is passed to the SNTP client.
                if ((value != null) && (value != ""))
                {
                    if (_remoteServer != value)
                    {
                        _remoteServer = value;
                        if (sntpClient != null)
                        {
                            sntpClient.RemoteSNTPServer.HostNameOrAddress = _remoteServer;
                        }
                    }
                }
            }
        }

        #endregion Variable remoteServer

        #region Variable closeMainForm - Sets value indicating whether main form should be closed (внутренний, если установить true - закрывается приложение)

        private bool _closeMainForm = false;
        public bool closeMainForm
        {
            get
            {
                return _closeMainForm;
            }
            set
            {
                // Setting true closes the form; MainForm_FormClosing sees the flag and lets the
                // close go through instead of minimizing.
                _closeMainForm = value;
                if (value)
                {
                    this.Close();
                }
            }
        }

        #endregion Variable closeMainForm

        #region Constructor - MainForm

        public MainForm()
        {
            // Created before InitializeComponent and before sinhrPer is read, because the sinhrPer
            // setter uses the timer.
            sinhrTimer = new System.Windows.Forms.Timer();
            InitializeComponent();

            // The icon files must be in the program folder; if one is absent, loading it throws
            // from the constructor.
            base.Icon = new Icon(Application.StartupPath + "\\App.ico");
            this.iconNoComm = new Icon(Application.StartupPath + "\\App_NoComm.ico");
            this.iconNoSinhr = new Icon(Application.StartupPath + "\\App_NoSinhr.ico");
            this.iconSinhr = new Icon(Application.StartupPath + "\\App_Sinhr.ico");
            // Until a query completes, the tray shows the no-communication icon.
            this.notifyIcon_TrayIcon.Icon = this.iconNoComm;

            this.notifyIcon_TrayIcon.ContextMenuStrip = new ContextMenuStrip();
            // InitializeComponent has already set this.Text to the window title, so the menu
            // entries and the tray texts use it.
            this.notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Развернуть " + this.Text, null, this.notifyIcon_TrayIcon_DoubleClick);
            this.notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Настройки " + this.Text, null, this.ShowSettingsForm);
            this.notifyIcon_TrayIcon.ContextMenuStrip.Items.Add("Закрыть " + this.Text, null, this.ContextMenuStrip_CloseItemClicked);
            this.notifyIcon_TrayIcon.Text = this.Text;
            this.notifyIcon_TrayIcon.BalloonTipTitle = this.Text;

            // Query results and status messages arrive through these two events; AddToLog moves to
            // the UI thread when needed.
            this.sntpClient.QueryServerCompleted += new SNTPClient.QueryServerFunc(this.sntpClient_QueryServerCompleted);
            this.sntpClient.UpdateServerStatus += new SNTPClient.UpdateStatusWithMessage(this.AddToLog);

            sinhrTimer.Tick += new EventHandler(this.SinhronizeByTimer);
            // _sinhrPer is still 0 here, so the getter yields 1 and the first interval is one
            // hour, until LoadSettings sets the saved period.
            sinhrTimer.Interval = this.sinhrPer * 3600000;
            sinhrTimer.Start();
        }

        #endregion Constructor - MainForm

        #region Запись, загрузка настроек

        /// <summary>
        /// Writes six lines in the order LoadSettings reads them: period, synchronize-on-start
        /// flag, server, log-to-file flag, log-to-program-folder flag and log directory.
        /// FileMode.Create replaces any earlier file.
        /// </summary>
        public void SaveSettings()
        {
            string path = Application.StartupPath + "\\" + setFile;
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                StreamWriter writer = new StreamWriter(stream);

                writer.WriteLine(sinhrPer.ToString());
                writer.WriteLine(this.synhronizeOnStart.ToString());
                writer.WriteLine(remoteServer.ToString());
                writer.WriteLine(this.logToFile.ToString());
                writer.WriteLine(this.logToPrgDir.ToString());
                // Reading logDir may substitute the program folder, so the saved directory is one
                // the getter accepted.
                writer.WriteLine(logDir);

                writer.Close();
            }
        }

        #region LoadSettings

        /// <summary>
        /// Reads the settings lines in save order, then checks autostart and may synchronize at
        /// once. On first run OpenOrCreate makes an empty file and every ReadLine returns null.
        /// That gives a period of 1 and false flags, and leaves the server and the log directory
        /// unchanged.
        /// </summary>
        public void LoadSettings()
        {
            string path = Application.StartupPath + "\\" + setFile;
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read))
            {
                StreamReader reader = new StreamReader(stream);

                // Decimal text such as "2.5" is accepted, and the int cast truncates it to 2.
                this.sinhrPer = (int)Convert.ToDecimal(reader.ReadLine());
                this.synhronizeOnStart = Convert.ToBoolean(reader.ReadLine());
                this.remoteServer = reader.ReadLine();
                this.logToFile = Convert.ToBoolean(reader.ReadLine());
                this.logToPrgDir = Convert.ToBoolean(reader.ReadLine());
                this.logDir = reader.ReadLine();

                reader.Close();
            }

            const string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\";

            // The local machine's autostart list; a value named like the window title marks this
            // program as started with Windows.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(runKey);
            if (rk == null)
            {
                // If the key is missing it is created and then reopened writable, so rk is not
                // null below.
                Registry.LocalMachine.CreateSubKey(runKey).Close();
                rk = Registry.LocalMachine.OpenSubKey(runKey, true);
            }
            try
            {
                // When started from the Run key, the program comes up minimized to the tray.
                // Registry errors are swallowed so they do not stop the loading.
                if (rk.GetValue(this.Text) != null)
                {
                    this.WindowState = FormWindowState.Minimized;
                    // Mono raises no ClientSizeChanged on minimizing and shows the window after
                    // Load, so it is also hidden once shown.
                    this.BeginInvoke(new MethodInvoker(this.Hide));
                }
            }
            catch
            {
            }
            rk.Close();

            // Runs after the settings are read, so the query uses the loaded server.
            if (this.synhronizeOnStart)
            {
                this.Sinhronize();
            }
        }

        #endregion LoadSettings

        #endregion Запись, загрузка настроек

        #region Form evenst - FormLoad, - FormClosing, - FormClosed, - ClientSizeChange

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The settings are applied at Load rather than in the constructor, so the window
            // handle needed by BeginInvoke already exists.
            this.LoadSettings();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unless an exit was requested or Windows is ending the session, closing a visible
            // window only minimizes it. A window that is already minimized closes normally.
            if (!this.closeMainForm && e.CloseReason != CloseReason.WindowsShutDown)
            {
                if (base.WindowState != FormWindowState.Minimized)
                {
                    e.Cancel = true;
                    base.WindowState = FormWindowState.Minimized;
                    // Mono raises no ClientSizeChanged on minimizing.
                    this.Hide();
                }
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every real close, including a Windows shutdown, so the current settings are
            // written back.
            this.SaveSettings();
        }

        private void MainForm_ClientSizeChanged(object sender, EventArgs e)
        {
            // When minimized, the window leaves the taskbar and is hidden, so only the tray icon
            // remains. showedMessage is reset so the next message can appear as a balloon.
            Form form = (Form)sender;
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.ShowInTaskbar = false;
                form.Hide();
                showedMessage = false;
            }
        }

        #endregion Form evenst - FormLoad, - FormClosing, - FormClosed, - ClientSizeChange

        #region Tray icon events - DoubleClick, - BalloonTipClicked

        private void notifyIcon_TrayIcon_DoubleClick(object sender, EventArgs e)
        {
            // Restores the window from the tray. Setting TopMost to true and then false brings the
            // window to the front without keeping it above other windows.
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
            this.TopMost = true;
            this.TopMost = false;
            showedMessage = false;
        }

        private void notifyIcon_TrayIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // Clicking the balloon lets the next message be shown.
            showedMessage = false;
        }
        #endregion Tray icon events - DoubleClick, - BalloonTipClicked

        #region Tray menu click - Close

        private void ContextMenuStrip_CloseItemClicked(object sender, EventArgs e)
        {
            // Goes through the closeMainForm setter, which closes the form.
            this.closeMainForm = true;
        }

        #endregion Tray menu click - Close

        #region Button click - SynhronizeNow

        private void button_SynhronizeNow_Click(object sender, EventArgs e)
        {
            Sinhronize();
        }

        #endregion Button click - SynhronizeNow

        #region SinhronizeByTimer

        private void SinhronizeByTimer(object sender, EventArgs e)
        {
            Sinhronize();
        }

        #endregion SinhronizeByTimer

        #region Сенхронизация
        /// <summary>
        /// Shared entry point for the button, the timer and the synchronize-on-start option.
        /// </summary>
        private void Sinhronize()
        {
            SinhronizeFromRemoteServer();
        }
        #endregion Сенхронизация

        #region Окно настроек

        private void ShowSettingsForm(object sender, EventArgs e)
        {
            // Only one settings window exists at a time: the field stays set while the modal
            // dialog is open, and is cleared by settingsForm_FormClosed or after an exception.
            if (settingsForm == null)
            {
                settingsForm = new SettingsForm(this);
                settingsForm.FormClosed += new FormClosedEventHandler(this.settingsForm_FormClosed);
                try
                {
                    // A wrong or cancelled password has already closed (disposed) the form.
                    if (settingsForm.IsDisposed) settingsForm = null;
                    else settingsForm.ShowDialog();
                }
                catch { settingsForm = null; }
            }
        }

        private void settingsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            settingsForm = null;
        }

        private SettingsForm settingsForm;

        #endregion Окно настроек

        #region Отображение сообщения

        private bool showedMessage = false;

        /// <summary>
        /// Shows a message once until the user reacts. When minimized, a balloon shows for 3000 ms,
        /// and later messages are suppressed until the balloon is clicked or the window is restored
        /// or minimized again. Otherwise a modal error box appears, and messages are allowed again
        /// after it closes. Empty text shows nothing.
        /// </summary>
        private void ShowMessage(string message)
        {
            if (message == "") return;

            if (!showedMessage)
            {
                if (WindowState == FormWindowState.Minimized)
                {
                    notifyIcon_TrayIcon.BalloonTipText = message;
                    notifyIcon_TrayIcon.BalloonTipIcon = ToolTipIcon.Info;
                    notifyIcon_TrayIcon.ShowBalloonTip(3000);
                    showedMessage = true;
                }
                else
                {
                    showedMessage = true;
                    DialogResult res = MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (res == DialogResult.Cancel) showedMessage = false;
                    showedMessage = false;
                }
            }
        }

        #endregion Отображение сообщения

        #region SNTP

        #region ShowSNTP_RemoteServer_StatusNotifyIcon

        /// <summary>
        /// Called from sntpClient_QueryServerCompleted once for each finished query.
        /// </summary>
        private void ShowSNTP_RemoteServer_StatusNotifyIcon(SNTP.QueryServerCompletedEventArgs e)
        {
            // Clock updated: App_Sinhr. The server answered but the clock was not updated:
            // App_NoSinhr. No answer or an error of the query: App_NoComm.
            if (!e.LocalDateTimeUpdated)
            {
                notifyIcon_TrayIcon.Icon = e.Succeeded ? this.iconNoSinhr : this.iconNoComm;
                return;
            }

            notifyIcon_TrayIcon.Icon = this.iconSinhr;
        }
        #endregion ShowSNTP_RemoteServer_StatusNotifyIcon

        #region Events - AddToLog

        private void AddToLog(string message)
        {
            // Status messages can arrive from the SNTP client's thread. Invoke runs this method on
            // the UI thread and waits for it to finish. The form is asked, as under Mono the log
            // box may have no handle yet while the form loads.
            if (this.InvokeRequired)
            {
                base.Invoke(new UpdateStatusWithMessage(this.AddToLog), message);
            }
            else
            {
                Interop.SystemTime systemTime = new Interop.SystemTime();
                Interop.Functions.GetLocalTime(ref systemTime);
                // Builds an H:MM:SS stamp in which only the minutes and seconds are padded; 9 h 5
                // min 7 s gives "9:05:07", followed by a tab.
                string messageTime = systemTime.Hour + ":";

                if (systemTime.Minute < 10)
                {
                    messageTime += "0";
                }
                messageTime += systemTime.Minute + ":";

                if (systemTime.Second < 10)
                {
                    messageTime += "0";
                }
                messageTime += systemTime.Second + "\t";

                // Once the box holds more than 100 lines it is emptied before the next entry,
                // which keeps its size bounded.
                if (this.richTextBox_Log.Lines.Length > 100)
                {
                    this.richTextBox_Log.Clear();
                }
                // Moving the caret to the end and replacing the empty selection appends the text
                // without rewriting the box.
                this.richTextBox_Log.SelectionStart = this.richTextBox_Log.Text.Length;
                this.richTextBox_Log.SelectedText = messageTime + message + Environment.NewLine;
                this.richTextBox_Log.ScrollToCaret();

                if (this.logToFile)
                {
                    // Log files go into a per-month folder under logDir named from the year, an
                    // underscore and the two-digit month, with one file per day inside. For month
                    // 3 and day 5, the folder ends in "_03" and the file in "_03_05.log".
                    string dirName = logDir + "\\" + DateTime.Now.Year + "_";
                    if (DateTime.Now.Month < 10)
                    {
                        dirName += "0";
                    }
                    dirName += DateTime.Now.Month;

                    if (!Directory.Exists(dirName))
                    {
                        Directory.CreateDirectory(dirName);
                    }

                    string fileName = dirName + "\\" + DateTime.Now.Year + "_";
                    if (DateTime.Now.Month < 10)
                    {
                        fileName += "0";
                    }
                    fileName += DateTime.Now.Month + "_";
                    if (DateTime.Now.Day < 10)
                    {
                        fileName += "0";
                    }
                    fileName += DateTime.Now.Day + ".log";

                    using (FileStream stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        // Seeking to the end appends to an existing daily file; OpenOrCreate makes
                        // the file on the first entry of the day.
                        stream.Position = stream.Length;
                        using (StreamWriter writer = new StreamWriter(stream, Encoding.Default))
                        {
                            writer.WriteLine(messageTime + message);
                            writer.Close();
                        }
                    }
                }
            }
        }

        #region SinhronizeFromRemoteServer

        private void SinhronizeFromRemoteServer()
        {
            // Without a server, the user is told through ShowMessage and no query is made.
            if ((this.remoteServer == "") || (this.remoteServer == null))
            {
                ShowMessage("Не указан адрес удаленного SNTP сервера");
                return;
            }
            // Each query asks the client to set the local clock; the result arrives later in
            // sntpClient_QueryServerCompleted.
            this.sntpClient.UpdateLocalDateTime = true;
            this.sntpClient.Timeout = 3000;
            // A false return means a query is still running, so this request is dropped and only
            // logged.
            if (!this.sntpClient.QueryServerAsync())
            {
                this.AddToLog("SNTP клиент занят, ожидайте");
            }
        }

        #endregion SinhronizeFromRemoteServer

        #region sntpClient_QueryServerCompleted

        /// <summary>
        /// One query can log both a success line and an error line; the tray icon is updated last
        /// in every case.
        /// </summary>
        private void sntpClient_QueryServerCompleted(object sender, SNTP.QueryServerCompletedEventArgs e)
        {
            SNTPClient client = (SNTPClient)sender;
            if (e.LocalDateTimeUpdated)
            {
                AddToLog("Синхронизация с SNTP сервером " + client.RemoteSNTPServer.HostNameOrAddress + " прошла успешно");
            }
            if (e.ErrorData.Error)
            {
                AddToLog(client.RemoteSNTPServer.HostNameOrAddress + ":" + Environment.NewLine + e.ErrorData.ErrorText);
            }

            ShowSNTP_RemoteServer_StatusNotifyIcon(e);
        }

        #endregion sntpClient_QueryServerCompleted

        #endregion Events - AddToLog

        #endregion SNTP
    }
}
