/*
 * A small dialog that replaces the password held by the settings form it is opened from. The
 * owning SettingsForm is passed to the constructor and kept, because the load handler places this
 * window relative to it and the accept handler reads and writes its password property, which goes
 * through the registry. The accept handler checks the old password first, then that both new
 * entries match, and only then stores the new value and closes. Each failed check shows an error
 * and leaves the dialog open for another try.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ProjectNameSpace
{
    /// <summary>
    /// Форма изменения пароля
    /// </summary>
    public partial class ChangePassword : Form
    {
        /// <summary>
        /// Компоненты формы
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Кнопка принять
        /// </summary>
        private System.Windows.Forms.Button button_Accept;
        /// <summary>
        /// Текстовое поле старого пароля
        /// </summary>
        private System.Windows.Forms.TextBox textBox_OldPassword;
        /// <summary>
        /// Текстовое поле нового пароля
        /// </summary>
        private System.Windows.Forms.TextBox textBox_NewPassword;
        /// <summary>
        /// Текстовое поле пароля для подтверждения
        /// </summary>
        private System.Windows.Forms.TextBox textBox_ControlPassword;
        /// <summary>
        /// Надпись старого пароля
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Надпись нового пароля
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Надпись подтвержденного пароля
        /// </summary>
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Форма настроек
        /// </summary>
        SettingsForm settingsForm;

        /// <summary>
        /// Освобождение памяти
        /// </summary>
        /// <param name="disposing">Признак освобождения памяти</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Инициализация формы
        private void InitializeComponent()
        {
            this.button_Accept = new System.Windows.Forms.Button();
            this.textBox_OldPassword = new System.Windows.Forms.TextBox();
            this.textBox_NewPassword = new System.Windows.Forms.TextBox();
            this.textBox_ControlPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_Accept
            // 
            this.button_Accept.Location = new System.Drawing.Point(198, 90);
            this.button_Accept.Name = "button_Accept";
            this.button_Accept.Size = new System.Drawing.Size(82, 23);
            this.button_Accept.TabIndex = 4;
            this.button_Accept.Text = "Принять";
            this.button_Accept.UseVisualStyleBackColor = true;
            this.button_Accept.Click += new System.EventHandler(this.button_Accept_Click);
            // 
            // textBox_OldPassword
            // 
            this.textBox_OldPassword.Location = new System.Drawing.Point(147, 12);
            this.textBox_OldPassword.MaxLength = 20;
            this.textBox_OldPassword.Name = "textBox_OldPassword";
            this.textBox_OldPassword.PasswordChar = '*';
            this.textBox_OldPassword.Size = new System.Drawing.Size(133, 20);
            this.textBox_OldPassword.TabIndex = 3;
            // 
            // textBox_NewPassword
            // 
            this.textBox_NewPassword.Location = new System.Drawing.Point(147, 38);
            this.textBox_NewPassword.MaxLength = 20;
            this.textBox_NewPassword.Name = "textBox_NewPassword";
            this.textBox_NewPassword.PasswordChar = '*';
            this.textBox_NewPassword.Size = new System.Drawing.Size(133, 20);
            this.textBox_NewPassword.TabIndex = 5;
            // 
            // textBox_ControlPassword
            // 
            this.textBox_ControlPassword.Location = new System.Drawing.Point(147, 64);
            this.textBox_ControlPassword.MaxLength = 20;
            this.textBox_ControlPassword.Name = "textBox_ControlPassword";
            this.textBox_ControlPassword.PasswordChar = '*';
            this.textBox_ControlPassword.Size = new System.Drawing.Size(133, 20);
            this.textBox_ControlPassword.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Старый пароль";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Новый пароль";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Подтвердить пароль";
            // 
            // ChangePassword
            // 
            this.AcceptButton = this.button_Accept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 123);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_ControlPassword);
            this.Controls.Add(this.textBox_NewPassword);
            this.Controls.Add(this.button_Accept);
            this.Controls.Add(this.textBox_OldPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePassword";
            this.Text = "Изменить пароль";
            this.Load += new System.EventHandler(this.ChangePassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public ChangePassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="settingsForm">Форма настроек</param>
        public ChangePassword(SettingsForm settingsForm)
        {
            // The owner is stored before the controls are built so the load handler can use it;
            // its icon is copied afterwards so both windows show the same icon.
            this.settingsForm = settingsForm;
            InitializeComponent();
            this.Icon = settingsForm.Icon;
        }

        /// <summary>
        /// Событие - загрузка формы
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void ChangePassword_Load(object sender, EventArgs e)
        {
            //устанавливаем расположение формы
            if (this.settingsForm.WindowState != FormWindowState.Minimized)
            {
                // Offsets the dialog 30 pixels right and down from the owner, so an owner at (100,
                // 200) puts this window at (130, 230); when the owner is minimized the default
                // position is kept.
                System.Drawing.Point pt = this.settingsForm.Location;
                pt.X = this.settingsForm.Location.X + 30;
                pt.Y = this.settingsForm.Location.Y + 30;
                this.Location = pt;
            }
        }

        /// <summary>
        /// Событие - нажатие кнопки принять
        /// </summary>
        /// <param name="sender">Инициатор события</param>
        /// <param name="e">Аргумент события</param>
        private void button_Accept_Click(object sender, EventArgs e)
        {
            //проверка введенного старого пароля
            if (this.textBox_OldPassword.Text == this.settingsForm.password)
            {
                // The old-password check above reads the owner's password property, which fetches
                // the stored value from the registry on every access.
                string newPassword = this.textBox_NewPassword.Text;
                if (this.textBox_ControlPassword.Text == newPassword)
                {
                    // Assigning through the property writes the new value to the registry at once;
                    // an empty new password is accepted when the confirmation is also empty.
                    this.settingsForm.password = newPassword;
                    MessageBox.Show("Пароль изменен успешно", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Closing raises FormClosed, which the settings form handles by clearing its
                    // reference to this dialog.
                    this.Close();
                }
                else MessageBox.Show("Введенный новый пароль не совпадает с подтвержденным", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else MessageBox.Show("Неверный старый пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
