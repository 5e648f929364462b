/*
 * Drives MainForm's settings path as a user would: the settings button, the password window, then
 * SettingsForm or ChangePassword, with any other window closed as it appears. The tests check the
 * window titles in order, that edited values return to MainForm fields, the Run key and the stored
 * password, and that the log file follows the chosen folder. Ui.Run restores the password and Run
 * values afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ProjectNameSpace;
using Xunit;

namespace SntpClient.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Clicks "Настройки" and enters the password; the settings and password change windows go
        /// to answer, message boxes are closed. Returns the titles of the windows in order.
        /// </summary>
        private static List<string> OpenSettings(MainForm form, string password, Action<Form> answer)
        {
            // Ui.Answer hands each new window to the lambda once, in order, so an error box opened
            // while answering is closed here but still appears in the returned titles.
            return Ui.Answer(() => Ui.Click(form, "button_Settings"), f =>
            {
                if (f is PasswordForm)
                {
                    Ui.Find(f, "textBox_Password").Text = password;
                    Ui.Click(f, "button_Accept");
                }
                else if (f is SettingsForm || f is ChangePassword) answer(f);
                else f.Close();
            });
        }

        [Fact]
        public void Settings_ShowMainFormValues_AndApplyPutsTheEditedOnesBack()
        {
            Ui.Run(() =>
            {
                // With the stored password value removed, the tests expect 12345 to open the
                // settings.
                Ui.Put(Ui.PasswordKey, "password", null);
                Ui.Put(Ui.RunKey, "SNTP Client", null);
                // The Settings.ini lines in order are: sync period 4, no sync at start, server
                // sntp.example, no file log, log to the program folder, and an empty log folder.
                MainForm form = Ui.Start("4\nFalse\nsntp.example\nFalse\nTrue\n\n");
                List<string> titles = OpenSettings(form, "12345", f =>
                {
                    Assert.Equal("4", Ui.Find(f, "comboBox_SinhrPer").Text);
                    Assert.Equal("sntp.example", Ui.Find(f, "textBox_RemoteServer").Text);
                    // Unchecked because the Run value was deleted above.
                    Assert.False(((CheckBox)Ui.Find(f, "checkBox_AutoStart")).Checked);
                    Ui.Find(f, "comboBox_SinhrPer").Text = "8";
                    Ui.Find(f, "textBox_RemoteServer").Text = "time.test";
                    ((CheckBox)Ui.Find(f, "checkBox_SynhronizeOnStart")).Checked = true;
                    ((CheckBox)Ui.Find(f, "checkBox_AutoStart")).Checked = true;
                    // Enter in a text field applies and saves.
                    Control server = Ui.Find(f, "textBox_RemoteServer");
                    server.Focus();
                    // 0x100 is the Windows key-down message; passing it through PreProcessMessage
                    // handles Enter as the message loop would, without a real keystroke.
                    Message enter = Message.Create(server.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    server.PreProcessMessage(ref enter);
                });
                // Only two titles appear, so applying with Enter opened no message box.
                Assert.Equal(new[] { "Окно пароля", "Настройки" }, titles);
                Assert.Equal(8, form.sinhrPer);
                Assert.Equal("time.test", form.remoteServer);
                Assert.True(form.synhronizeOnStart);
                // Autostart is kept as the program path under the SNTP Client value of the Run
                // key.
                Assert.Equal(Application.ExecutablePath, Ui.Registered(Ui.RunKey, "SNTP Client"));

                OpenSettings(form, "12345", f =>
                {
                    ((CheckBox)Ui.Find(f, "checkBox_AutoStart")).Checked = false;
                    Ui.Click(f, "button_ApplyAndSave");
                });
                Assert.Null(Ui.Registered(Ui.RunKey, "SNTP Client"));
            });
        }

        [Fact]
        public void WrongPassword_ShowsNoSettings_AndLeavesMainFormWorking()
        {
            Ui.Run(() =>
            {
                Ui.Put(Ui.PasswordKey, "password", null);
                MainForm form = Ui.Start("");
                // No settings window is expected, so the lambda does nothing; OpenSettings closes
                // the error box.
                Assert.Equal(new[] { "Окно пароля", "Ошибка" }, OpenSettings(form, "wrong", f => { }));
                // A rejected password must not leave the main window disabled.
                Assert.True(form.Enabled);
                Assert.Equal(new[] { "Окно пароля", "Настройки" }, OpenSettings(form, "12345", f => Ui.Click(f, "button_Cansel")));
            });
        }

        [Fact]
        public void ChangePassword_ChecksOldAndConfirmation_AndKeepsTheNewOne()
        {
            Ui.Run(() =>
            {
                Ui.Put(Ui.PasswordKey, "password", null);
                MainForm form = Ui.Start("");
                List<string> titles = OpenSettings(form, "12345", f =>
                {
                    if (f is SettingsForm)
                    {
                        // The ChangePassword window opened here is passed to this same lambda,
                        // which then takes the loop below.
                        Ui.Click(f, "button_ChangePassword");
                        Ui.Click(f, "button_Cansel");
                        return;
                    }
                    // Each entry is old, new and confirmation. A wrong old password and a
                    // mismatched confirmation each give an error box, and the third entry is
                    // accepted with a notice. Each modal box blocks its Accept until OpenSettings
                    // closes it, which keeps the attempts in order.
                    foreach (string[] entry in new[] { new[] { "bad", "a", "a" }, new[] { "12345", "a", "b" }, new[] { "12345", "new1", "new1" } })
                    {
                        Ui.Find(f, "textBox_OldPassword").Text = entry[0];
                        Ui.Find(f, "textBox_NewPassword").Text = entry[1];
                        Ui.Find(f, "textBox_ControlPassword").Text = entry[2];
                        Ui.Click(f, "button_Accept");
                    }
                });
                Assert.Equal(new[] { "Окно пароля", "Настройки", "Изменить пароль", "Ошибка", "Ошибка", "Внимание" }, titles);
                // The new password is stored as plain text under the password value.
                Assert.Equal("new1", Ui.Registered(Ui.PasswordKey, "password"));
                Assert.Equal(new[] { "Окно пароля", "Ошибка" }, OpenSettings(form, "12345", f => { }));
                Assert.Equal(new[] { "Окно пароля", "Настройки" }, OpenSettings(form, "new1", f => Ui.Click(f, "button_Cansel")));
            });
        }

        [Fact]
        public void LogFiles_GoToTheChosenFolder_ThenToTheProgramFolder()
        {
            // A fresh folder with a unique name, so any log file found there can only come from
            // this test.
            string other = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(other);
            // The relative log path is a folder per month (yyyy_MM) holding a file per day
            // (yyyy_MM_dd.log).
            string day = DateTime.Now.ToString("yyyy_MM") + "/" + DateTime.Now.ToString("yyyy_MM_dd") + ".log";
            string inProgramFolder = Path.Combine(Application.StartupPath, day);
            // An older file in the program folder is removed, so the wait below only succeeds on a
            // new write.
            File.Delete(inProgramFolder);
            Ui.Run(() =>
            {
                Ui.Put(Ui.PasswordKey, "password", null);
                // Logs to a file in the new folder rather than the program folder. The server name
                // cannot resolve, since .invalid is a reserved top-level domain, so each sync
                // fails and logs an error.
                MainForm form = Ui.Start("1\nFalse\nno.such.host.invalid\nTrue\nFalse\n" + other + "\n");
                Ui.Click(form, "button_SynhronizeNow");
                Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains("no.such.host.invalid:")));
                Assert.Contains("\tno.such.host.invalid:", File.ReadAllText(Path.Combine(other, day)));

                OpenSettings(form, "12345", f =>
                {
                    ((RadioButton)Ui.Find(f, "radioButton_LogToPrgDir")).Checked = true;
                    Ui.Click(f, "button_ApplyAndSave");
                });
                Ui.Click(form, "button_SynhronizeNow");
                Assert.True(Ui.WaitFor(() => File.Exists(inProgramFolder)));
                Assert.Contains("\tno.such.host.invalid:", File.ReadAllText(inProgramFolder));
            });
            Directory.Delete(other, true);
        }
    }
}
