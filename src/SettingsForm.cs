/*
 * A settings window that copies options from the main form into its controls, lets the user edit
 * them, and writes them back to the main form and the Windows Run key when applied. The password
 * property and the autostart entry are kept in the HKEY_LOCAL_MACHINE registry hive under keys
 * built from the main form's caption, so the main form must be passed in before either is used.
 * When a non-empty password is stored, the constructor shows a modal password prompt before
 * filling the controls. The prompt's close handler then either lets the form continue or closes
 * it. The two log-directory radio buttons keep each other opposite and decide whether the path box
 * can be edited.
 */
using System;
using System.Windows.Forms;

namespace ProjectNameSpace
{
    /// <summary>
    /// Форма настроек
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Главная форма
        /// </summary>
        private MainForm mainform = null;

        /// <summary>
        /// Пароль
        /// </summary>
        private string _Password = null;
        /// <summary>
        /// Пароль
        /// </summary>
        public string password
        {
            // Reads the value named password from SOFTWARE\ plus the main form's caption on every
            // access, creating that key first if it does not exist yet.
            get
            {
                string path = "SOFTWARE\\" + this.mainform.Text + "\\";
                Microsoft.Win32.RegistryKey sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
                if (sk == null)
                {
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path).Close();
                    sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
                }
                try
                {
                    // A stored value that is not a string makes the cast throw; the empty catch
                    // then leaves _Password with whatever it held before.
                    this._Password = (string)sk.GetValue("password");
                }
                catch { }
                finally
                {
                    // When nothing usable was read and nothing was cached, a built-in default is
                    // written back and returned, so the getter returns a non-null string whenever
                    // it completes.
                    if (this._Password == null)
                    {
                        this._Password = "12345";
                        sk.SetValue("password", this._Password);
                    } 
                }
                sk.Close();
                return this._Password;
            }
            set
            {
                // Caches the value and writes it to the same key, creating the key if needed; an
                // empty string is stored as is, and the constructor treats it as no password.
                this._Password = value;
                string path = "SOFTWARE\\" + this.mainform.Text + "\\";
                Microsoft.Win32.RegistryKey sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
                if (sk == null)
                {
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path).Close();
                    sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
                }
                sk.SetValue("password", this._Password);
                sk.Close();
            }
        }

        /// <summary>
        /// Форма ограничения доступа
        /// </summary>
        private PasswordForm passwordForm = null;
        /// <summary>
        /// Форма изменения пароля
        /// </summary>
        private ChangePassword changePasswordForm = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="mainform">Главная форма</param>
        public SettingsForm(MainForm mainform)
        {
            // The main form is stored first because the password property, the positioning and the
            // option copying below all read it.
            this.mainform = mainform;
            InitializeComponent();
            this.Icon = mainform.Icon;

            //устанавливаем пароль
            if (this.password != "")
            {
                // The main form's position is copied only when it is not minimized.
                // ShowPasswordForm then blocks the constructor until the prompt closes, so the
                // option controls below are filled only afterwards.
                if (this.mainform.WindowState != FormWindowState.Minimized) this.Location = this.mainform.Location;
                this.ShowPasswordForm();
            }

            //устанавливаем опции
            this.comboBox_SinhrPer.Text = this.mainform.sinhrPer.ToString();
            this.checkBox_SynhronizeOnStart.Checked = this.mainform.synhronizeOnStart;
            this.checkBox_LogToFile.Checked = this.mainform.logToFile;
            // The two radio buttons get opposite values from logToPrgDir; each assignment fires
            // the CheckedChanged handlers, and SetLogDirControlsState is still called once more
            // below.
            this.radioButton_LogToAnotherDir.Checked = !this.mainform.logToPrgDir;
            this.radioButton_LogToPrgDir.Checked = this.mainform.logToPrgDir;
            this.textBox_LogDir.Text = this.mainform.logDir;
            this.SetLogDirControlsState();
            this.textBox_RemoteServer.Text = this.mainform.remoteServer;

            //устанавливаем автозагрузку
            string path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
            Microsoft.Win32.RegistryKey sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
            if (sk == null)
            {
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path).Close();
                sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
            }
            try
            {
                // The autostart box is ticked only when the Run key already holds a value named
                // after the main form's caption; the key is created if missing, and a read error
                // leaves the box unticked.
                if (sk.GetValue(this.mainform.Text) != null) this.checkBox_AutoStart.Checked = true;
            }
            catch { }
            sk.Close();
        }

        /// <summary>
        /// Событие - загрузка формы
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            //устанавливаем расположение
            if (this.mainform.WindowState != FormWindowState.Minimized)
            {
                // Uses the same 30-pixel offset as the change-password dialog: a main form at (50,
                // 60) places settings at (80, 90).
                System.Drawing.Point pt = this.mainform.Location;
                pt.X = this.mainform.Location.X + 30;
                pt.Y = this.mainform.Location.Y + 30;
                this.Location = pt;
            }
        }

        /// <summary>
        /// Показать форму ввода пароля
        /// </summary>
        private void ShowPasswordForm()
        {
            // The null check stops a second prompt from opening while one exists; the close
            // handler resets the field after the modal prompt returns.
            if (this.passwordForm == null)
            {
                this.passwordForm = new PasswordForm(this);
                this.passwordForm.FormClosed +=new FormClosedEventHandler(passwordForm_FormClosed);
                this.passwordForm.ShowDialog();
            }
        }

        /// <summary>
        /// Событие - закрытие формы ввода пароля
        /// </summary>
        /// <param name="sender">Инициатор события</param> 
        /// <param name="e">Аргумент события</param>
        private void passwordForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Access is granted only when the text entered in the prompt equals the stored
            // password. Otherwise the error box appears only if the prompt reports
            // acceptedPassword, so dismissing the prompt without accepting closes settings without
            // a message.
            if (this.password == this.passwordForm.password) this.passwordForm = null;
            else
            {
                if(this.passwordForm.acceptedPassword) MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.passwordForm = null;
                this.Close();
            }
        }

        /// <summary>
        /// Показать форму изменения пароля
        /// </summary>
        private void ShowChangePasswordForm()
        {
            if (this.changePasswordForm == null)
            {
                // Same pattern as the password prompt: one dialog at a time, owned by this form,
                // with the field cleared by the close handler.
                this.changePasswordForm = new ChangePassword(this);
                this.changePasswordForm.FormClosed += new FormClosedEventHandler(changePasswordForm_FormClosed);
                this.changePasswordForm.ShowDialog();
            }
        }

        /// <summary>
        /// Событие - закрытие формы изменения пароля
        /// </summary>
        /// <param name="sender">Инициатор события</param> 
        /// <param name="e">Аргумент события</param>
        private void changePasswordForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.changePasswordForm = null; 
        }

        /// <summary>
        /// Событие - нажатие кнопки применить и сохранить
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void button_ApplyAndSave_Click(object sender, EventArgs e)
        {
            //устанавливаем новые опция
            try
            {
                // Convert.ToDecimal followed by the int cast turns the combo text "12" into 12; if
                // the text cannot be parsed, for example when it is empty, the exception is
                // swallowed and the main form keeps its previous period.
                this.mainform.sinhrPer = (int)Convert.ToDecimal(this.comboBox_SinhrPer.Text);
            }
            catch { }
            this.mainform.remoteServer = this.textBox_RemoteServer.Text;
            this.mainform.logToFile = this.checkBox_LogToFile.Checked;
            this.mainform.logToPrgDir = this.radioButton_LogToPrgDir.Checked;
            this.mainform.synhronizeOnStart = this.checkBox_SynhronizeOnStart.Checked;
            this.mainform.logDir = this.textBox_LogDir.Text;
            this.mainform.synhronizeOnStart = this.checkBox_SynhronizeOnStart.Checked;
            //устанавливаем автозагрузку
            string path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run\\";
            Microsoft.Win32.RegistryKey sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
            if (sk == null)
            {
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path).Close();
                sk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
            }
            // When ticked, the Run value named after the caption is set to this executable's full
            // path. Otherwise the value is deleted, and the empty catch covers the case where it
            // never existed.
            if (this.checkBox_AutoStart.Checked) sk.SetValue(this.mainform.Text, System.Windows.Forms.Application.ExecutablePath);
            else
            {
                try
                {
                    sk.DeleteValue(this.mainform.Text);
                }
                catch { }
            }
            sk.Close();
            this.Close();
        }

        /// <summary>
        /// Событие - нажатие на кнопку "Отмена"
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void button_Cansel_Click(object sender, EventArgs e)
        {
            // Cancel only closes, so no edited option reaches the main form; a password changed
            // through the change-password dialog is already in the registry by then.
            this.Close();
        }

        /// <summary>
        /// Событие - нажатие на кнопку "Сменить пароль"
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void button_ChangePassword_Click(object sender, EventArgs e)
        {
            this.ShowChangePasswordForm();
        }

        /// <summary>
        /// Событие - нажатие на кнопку "Обзор"
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void button_Browse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // The folder dialog opens in the typed directory when it exists, and otherwise in the
            // application startup folder; cancelling leaves the text box unchanged.
            if (System.IO.Directory.Exists(this.textBox_LogDir.Text)) fbd.SelectedPath = this.textBox_LogDir.Text;
            else fbd.SelectedPath = Application.StartupPath;
            DialogResult dr = fbd.ShowDialog();
            if (dr != DialogResult.OK) return;
            this.textBox_LogDir.Text = fbd.SelectedPath;
        }

        /// <summary>
        /// Событие - изменилось состояние выбора не каталога программы
        /// </summary>
        /// <param name="sender">Иницитор события</param>
        /// <param name="e">Аргумент события</param>
        private void radioButton_LogToPrgDir_CheckedChanged(object sender, EventArgs e)
        {
            // Setting the other button to the opposite state fires its handler, which sets this
            // one to a value it already has, so no further event fires and the exchange stops
            // after one round.
            this.radioButton_LogToAnotherDir.Checked = !((RadioButton)sender).Checked;
            this.SetLogDirControlsState();
        }
        
        /// <summary>
        /// Событие - изменилось состояние выбора не какого-либо каталога
        /// </summary>
        /// <param name="sender">Иницитор события</param>
        /// <param name="e">Аргумент события</param>
        private void radioButton_LogToAnotherDir_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButton_LogToPrgDir.Checked = !((RadioButton)sender).Checked;
            this.SetLogDirControlsState();
        }

        /// <summary>
        /// Установить состояние компонент
        /// путь до каталога журналирования
        /// </summary>
        private void SetLogDirControlsState()
        {
            // The path text is reloaded from the main form each time, so a path typed or browsed
            // but not yet applied is replaced whenever the radio selection changes. Choosing the
            // program directory makes the box read-only and hides Browse.
            this.textBox_LogDir.Text = this.mainform.logDir;
            if (this.radioButton_LogToPrgDir.Checked)
            {
                this.textBox_LogDir.ReadOnly = true;
                this.button_Browse.Visible = false;
            }
            else
            {
                this.textBox_LogDir.ReadOnly = false;
                this.button_Browse.Visible = true;
            }
        }
    }
}
