using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace ProjectNameSpace
{
    /// <summary>
    /// Форма настроек
    /// </summary>
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Компоненты формы
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Группа опций автозагрузки
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_AutoStartSettings;
        /// <summary>
        /// Выбор автозагрузки
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_AutoStart;
        /// <summary>
        /// Выбор синхронизации при старте
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_SynhronizeOnStart;
        /// <summary>
        /// Группа опций синхронизации
        /// </summary>
        private System.Windows.Forms.GroupBox group_SinhroSettings;
        /// <summary>
        /// Надпись периода синхронизации
        /// </summary>
        private System.Windows.Forms.Label label_SinhrOpt;
        /// <summary>
        /// Комбинированное поле периода синхронизации
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_SinhrPer;
        /// <summary>
        /// Надпись единиц измерения периода синхронизации
        /// </summary>
        private System.Windows.Forms.Label label_SinhrOpt_1;
        /// <summary>
        /// Кнопка применить и сохранить
        /// </summary>
        private System.Windows.Forms.Button button_ApplyAndSave;
        /// <summary>
        /// Кнопка отмены
        /// </summary>
        private System.Windows.Forms.Button button_Cansel;
        /// <summary>
        /// Надпись удаленного сервера
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Текстовое поле удаленного сервера
        /// </summary>
        private System.Windows.Forms.TextBox textBox_RemoteServer;
        /// <summary>
        /// Кнопка смены пароля
        /// </summary>
        private System.Windows.Forms.Button button_ChangePassword;
        /// <summary>
        /// Группа настроек журналирования
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox_LogSettings;
        /// <summary>
        /// Кнопка обзора пути
        /// </summary>
        private System.Windows.Forms.Button button_Browse;
        /// <summary>
        /// Текстовое поле описания пути
        /// </summary>
        private System.Windows.Forms.TextBox textBox_LogDir;
        /// <summary>
        /// Кнопка выбора другого пути
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_LogToAnotherDir;
        /// <summary>
        /// Кнопка выбора пути программы
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_LogToPrgDir;
        /// <summary>
        /// Метка описания пути
        /// </summary>
        private System.Windows.Forms.Label label_LogDir;
        /// <summary>
        /// Кнопка выбора ведения журнала
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_LogToFile;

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
            this.groupBox_AutoStartSettings = new System.Windows.Forms.GroupBox();
            this.checkBox_AutoStart = new System.Windows.Forms.CheckBox();
            this.checkBox_SynhronizeOnStart = new System.Windows.Forms.CheckBox();
            this.group_SinhroSettings = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_RemoteServer = new System.Windows.Forms.TextBox();
            this.label_SinhrOpt = new System.Windows.Forms.Label();
            this.comboBox_SinhrPer = new System.Windows.Forms.ComboBox();
            this.label_SinhrOpt_1 = new System.Windows.Forms.Label();
            this.button_ApplyAndSave = new System.Windows.Forms.Button();
            this.button_Cansel = new System.Windows.Forms.Button();
            this.button_ChangePassword = new System.Windows.Forms.Button();
            this.groupBox_LogSettings = new System.Windows.Forms.GroupBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_LogDir = new System.Windows.Forms.TextBox();
            this.radioButton_LogToAnotherDir = new System.Windows.Forms.RadioButton();
            this.radioButton_LogToPrgDir = new System.Windows.Forms.RadioButton();
            this.label_LogDir = new System.Windows.Forms.Label();
            this.checkBox_LogToFile = new System.Windows.Forms.CheckBox();
            this.groupBox_AutoStartSettings.SuspendLayout();
            this.group_SinhroSettings.SuspendLayout();
            this.groupBox_LogSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_AutoStartSettings
            // 
            this.groupBox_AutoStartSettings.Controls.Add(this.checkBox_AutoStart);
            this.groupBox_AutoStartSettings.Controls.Add(this.checkBox_SynhronizeOnStart);
            this.groupBox_AutoStartSettings.Location = new System.Drawing.Point(12, 96);
            this.groupBox_AutoStartSettings.Name = "groupBox_AutoStartSettings";
            this.groupBox_AutoStartSettings.Size = new System.Drawing.Size(272, 66);
            this.groupBox_AutoStartSettings.TabIndex = 31;
            this.groupBox_AutoStartSettings.TabStop = false;
            this.groupBox_AutoStartSettings.Text = "Настройки автозапуска";
            // 
            // checkBox_AutoStart
            // 
            this.checkBox_AutoStart.AutoSize = true;
            this.checkBox_AutoStart.Location = new System.Drawing.Point(6, 19);
            this.checkBox_AutoStart.Name = "checkBox_AutoStart";
            this.checkBox_AutoStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox_AutoStart.Size = new System.Drawing.Size(249, 17);
            this.checkBox_AutoStart.TabIndex = 21;
            this.checkBox_AutoStart.Text = "Запускать при старте Windows (свернутым)";
            this.checkBox_AutoStart.UseVisualStyleBackColor = true;
            // 
            // checkBox_SynhronizeOnStart
            // 
            this.checkBox_SynhronizeOnStart.AutoSize = true;
            this.checkBox_SynhronizeOnStart.Location = new System.Drawing.Point(6, 42);
            this.checkBox_SynhronizeOnStart.Name = "checkBox_SynhronizeOnStart";
            this.checkBox_SynhronizeOnStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox_SynhronizeOnStart.Size = new System.Drawing.Size(241, 17);
            this.checkBox_SynhronizeOnStart.TabIndex = 24;
            this.checkBox_SynhronizeOnStart.Text = "Синхронизировать при старте программы";
            this.checkBox_SynhronizeOnStart.UseVisualStyleBackColor = true;
            // 
            // group_SinhroSettings
            // 
            this.group_SinhroSettings.Controls.Add(this.label1);
            this.group_SinhroSettings.Controls.Add(this.textBox_RemoteServer);
            this.group_SinhroSettings.Controls.Add(this.label_SinhrOpt);
            this.group_SinhroSettings.Controls.Add(this.comboBox_SinhrPer);
            this.group_SinhroSettings.Controls.Add(this.label_SinhrOpt_1);
            this.group_SinhroSettings.Location = new System.Drawing.Point(12, 12);
            this.group_SinhroSettings.Name = "group_SinhroSettings";
            this.group_SinhroSettings.Size = new System.Drawing.Size(272, 78);
            this.group_SinhroSettings.TabIndex = 30;
            this.group_SinhroSettings.TabStop = false;
            this.group_SinhroSettings.Text = "Настройки синхронизации";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 26;
            this.label1.Text = "Удаленный сервер";
            // 
            // textBox_RemoteServer
            // 
            this.textBox_RemoteServer.Location = new System.Drawing.Point(116, 48);
            this.textBox_RemoteServer.Name = "textBox_RemoteServer";
            this.textBox_RemoteServer.Size = new System.Drawing.Size(97, 20);
            this.textBox_RemoteServer.TabIndex = 25;
            // 
            // label_SinhrOpt
            // 
            this.label_SinhrOpt.AutoSize = true;
            this.label_SinhrOpt.Location = new System.Drawing.Point(6, 22);
            this.label_SinhrOpt.Name = "label_SinhrOpt";
            this.label_SinhrOpt.Size = new System.Drawing.Size(145, 13);
            this.label_SinhrOpt.TabIndex = 14;
            this.label_SinhrOpt.Text = "Синхронизировать каждые";
            // 
            // comboBox_SinhrPer
            // 
            this.comboBox_SinhrPer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SinhrPer.FormattingEnabled = true;
            this.comboBox_SinhrPer.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "6",
            "8",
            "12",
            "24"});
            this.comboBox_SinhrPer.Location = new System.Drawing.Point(157, 19);
            this.comboBox_SinhrPer.Name = "comboBox_SinhrPer";
            this.comboBox_SinhrPer.Size = new System.Drawing.Size(65, 21);
            this.comboBox_SinhrPer.TabIndex = 15;
            // 
            // label_SinhrOpt_1
            // 
            this.label_SinhrOpt_1.AutoSize = true;
            this.label_SinhrOpt_1.Location = new System.Drawing.Point(228, 22);
            this.label_SinhrOpt_1.Name = "label_SinhrOpt_1";
            this.label_SinhrOpt_1.Size = new System.Drawing.Size(36, 13);
            this.label_SinhrOpt_1.TabIndex = 22;
            this.label_SinhrOpt_1.Text = "часов";
            // 
            // button_ApplyAndSave
            // 
            this.button_ApplyAndSave.Location = new System.Drawing.Point(12, 327);
            this.button_ApplyAndSave.Name = "button_ApplyAndSave";
            this.button_ApplyAndSave.Size = new System.Drawing.Size(151, 23);
            this.button_ApplyAndSave.TabIndex = 33;
            this.button_ApplyAndSave.Text = "Применить и сохранить";
            this.button_ApplyAndSave.UseVisualStyleBackColor = true;
            this.button_ApplyAndSave.Click += new System.EventHandler(this.button_ApplyAndSave_Click);
            // 
            // button_Cansel
            // 
            this.button_Cansel.Location = new System.Drawing.Point(169, 327);
            this.button_Cansel.Name = "button_Cansel";
            this.button_Cansel.Size = new System.Drawing.Size(115, 23);
            this.button_Cansel.TabIndex = 34;
            this.button_Cansel.Text = "Отмена";
            this.button_Cansel.UseVisualStyleBackColor = true;
            this.button_Cansel.Click += new System.EventHandler(this.button_Cansel_Click);
            // 
            // button_ChangePassword
            // 
            this.button_ChangePassword.Location = new System.Drawing.Point(12, 291);
            this.button_ChangePassword.Name = "button_ChangePassword";
            this.button_ChangePassword.Size = new System.Drawing.Size(151, 23);
            this.button_ChangePassword.TabIndex = 35;
            this.button_ChangePassword.Text = "Сменить пароль";
            this.button_ChangePassword.UseVisualStyleBackColor = true;
            this.button_ChangePassword.Click += new System.EventHandler(this.button_ChangePassword_Click);
            // 
            // groupBox_LogSettings
            // 
            this.groupBox_LogSettings.Controls.Add(this.button_Browse);
            this.groupBox_LogSettings.Controls.Add(this.textBox_LogDir);
            this.groupBox_LogSettings.Controls.Add(this.radioButton_LogToAnotherDir);
            this.groupBox_LogSettings.Controls.Add(this.radioButton_LogToPrgDir);
            this.groupBox_LogSettings.Controls.Add(this.label_LogDir);
            this.groupBox_LogSettings.Controls.Add(this.checkBox_LogToFile);
            this.groupBox_LogSettings.Location = new System.Drawing.Point(12, 168);
            this.groupBox_LogSettings.Name = "groupBox_LogSettings";
            this.groupBox_LogSettings.Size = new System.Drawing.Size(272, 113);
            this.groupBox_LogSettings.TabIndex = 38;
            this.groupBox_LogSettings.TabStop = false;
            this.groupBox_LogSettings.Text = "Настройки журналирования";
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(191, 78);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(75, 23);
            this.button_Browse.TabIndex = 37;
            this.button_Browse.Text = "Обзор...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // textBox_LogDir
            // 
            this.textBox_LogDir.Location = new System.Drawing.Point(7, 80);
            this.textBox_LogDir.Name = "textBox_LogDir";
            this.textBox_LogDir.Size = new System.Drawing.Size(178, 20);
            this.textBox_LogDir.TabIndex = 36;
            // 
            // radioButton_LogToAnotherDir
            // 
            this.radioButton_LogToAnotherDir.AutoSize = true;
            this.radioButton_LogToAnotherDir.Location = new System.Drawing.Point(150, 56);
            this.radioButton_LogToAnotherDir.Name = "radioButton_LogToAnotherDir";
            this.radioButton_LogToAnotherDir.Size = new System.Drawing.Size(105, 17);
            this.radioButton_LogToAnotherDir.TabIndex = 35;
            this.radioButton_LogToAnotherDir.Text = "Другой каталог";
            this.radioButton_LogToAnotherDir.UseVisualStyleBackColor = true;
            this.radioButton_LogToAnotherDir.CheckedChanged += new System.EventHandler(this.radioButton_LogToAnotherDir_CheckedChanged);
            // 
            // radioButton_LogToPrgDir
            // 
            this.radioButton_LogToPrgDir.AutoSize = true;
            this.radioButton_LogToPrgDir.Location = new System.Drawing.Point(7, 56);
            this.radioButton_LogToPrgDir.Name = "radioButton_LogToPrgDir";
            this.radioButton_LogToPrgDir.Size = new System.Drawing.Size(128, 17);
            this.radioButton_LogToPrgDir.TabIndex = 34;
            this.radioButton_LogToPrgDir.Text = "Каталог программы";
            this.radioButton_LogToPrgDir.UseVisualStyleBackColor = true;
            this.radioButton_LogToPrgDir.CheckedChanged += new System.EventHandler(this.radioButton_LogToPrgDir_CheckedChanged);
            // 
            // label_LogDir
            // 
            this.label_LogDir.AutoSize = true;
            this.label_LogDir.Location = new System.Drawing.Point(6, 39);
            this.label_LogDir.Name = "label_LogDir";
            this.label_LogDir.Size = new System.Drawing.Size(139, 13);
            this.label_LogDir.TabIndex = 33;
            this.label_LogDir.Text = "Каталог журналирования:";
            // 
            // checkBox_LogToFile
            // 
            this.checkBox_LogToFile.AutoSize = true;
            this.checkBox_LogToFile.Location = new System.Drawing.Point(6, 19);
            this.checkBox_LogToFile.Name = "checkBox_LogToFile";
            this.checkBox_LogToFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox_LogToFile.Size = new System.Drawing.Size(144, 17);
            this.checkBox_LogToFile.TabIndex = 32;
            this.checkBox_LogToFile.Text = "Вести журналирование";
            this.checkBox_LogToFile.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.button_ApplyAndSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 362);
            this.Controls.Add(this.groupBox_LogSettings);
            this.Controls.Add(this.button_ChangePassword);
            this.Controls.Add(this.button_Cansel);
            this.Controls.Add(this.button_ApplyAndSave);
            this.Controls.Add(this.groupBox_AutoStartSettings);
            this.Controls.Add(this.group_SinhroSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.groupBox_AutoStartSettings.ResumeLayout(false);
            this.groupBox_AutoStartSettings.PerformLayout();
            this.group_SinhroSettings.ResumeLayout(false);
            this.group_SinhroSettings.PerformLayout();
            this.groupBox_LogSettings.ResumeLayout(false);
            this.groupBox_LogSettings.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
