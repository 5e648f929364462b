/*
 * Shows a small prompt for the settings password. Pressing Accept, or Enter through AcceptButton,
 * marks the password as accepted and closes the form. After that the password property returns the
 * typed text; if the form was closed any other way, it returns null. When built with a settings
 * window that is not minimized, the prompt opens 30 pixels right of and below it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ProjectNameSpace
{
    public class PasswordForm : Form
    {
        #region Variables
        private IContainer components = null;
        private TextBox textBox_Password;
        private Label label1;
        private Button button_Accept;

        private SettingsForm settingsForm;
        /// <summary>
        /// Set only by the Accept button, and checked by the password getter.
        /// </summary>
        public bool acceptedPassword;

        private string _password;
        #endregion Variables  

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.textBox_Password = new TextBox();
            this.label1 = new Label();
            this.button_Accept = new Button();
            base.SuspendLayout();
            this.textBox_Password.Location = new Point(9, 0x1b);
            this.textBox_Password.MaxLength = 20;
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '*';
            this.textBox_Password.Size = new Size(0x85, 20);
            this.textBox_Password.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xe3, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Для доступа к настройкам введите пароль";
            this.button_Accept.Location = new Point(0x97, 0x19);
            this.button_Accept.Name = "button_Accept";
            this.button_Accept.Size = new Size(0x52, 0x17);
            this.button_Accept.TabIndex = 2;
            this.button_Accept.Text = "Принять";
            this.button_Accept.UseVisualStyleBackColor = true;
            this.button_Accept.Click += new EventHandler(this.button_Accept_Click);
            base.AcceptButton = this.button_Accept;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0xf1, 0x39);
            base.Controls.Add(this.button_Accept);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox_Password);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "PasswordForm";
            this.Text = "Окно пароля";
            base.Load += new EventHandler(this.PasswordForm_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion InitializeComponent

        //runtime
        #region Variable password - текст из формы
        public string password
        {
            // Null means the prompt was closed without Accept, so callers can tell a cancel from
            // an empty password.
            get
            {
                if (this.acceptedPassword)
                {
                    this._password = this.textBox_Password.Text;
                    return this._password;
                }
                return null;
            }
        }
        #endregion Variable password
        
        #region Constructor - PasswordForm
        public PasswordForm()
        {
            this.InitializeComponent();
        }
        public PasswordForm(SettingsForm settingsForm)
        {
            // The settings window supplies the icon and the position; the parameterless
            // constructor sets neither.
            this.settingsForm = settingsForm;
            this.InitializeComponent();
            this.Icon = settingsForm.Icon;
        }
        #endregion Constructor - PasswordForm

        #region Button event - AcceptClick
        private void button_Accept_Click(object sender, EventArgs e)
        {
            this.acceptedPassword = true;
            this.Close();
        }
        #endregion Button event - AcceptClick

        #region MyForm event - FormLoad
        private void PasswordForm_Load(object sender, EventArgs e)
        {
            if (settingsForm.WindowState!=FormWindowState.Minimized)
            {
                // Point is a value type, so the copy is shifted and then assigned back; a window
                // at (100, 200) puts the prompt at (130, 230).
                Point loc=this.settingsForm.Location;
                loc.X+=30;
                loc.Y+=30;
                this.Location=loc;
            }
        }
        #endregion MyForm event - FormLoad        

    }
}
