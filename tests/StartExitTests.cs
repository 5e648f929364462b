/*
 * Checks that MainForm reads the six Settings.ini lines into its fields and writes them back at
 * exit. It also checks that a Run key value makes the form start hidden, and that closing hides it
 * to the tray unless Windows is ending the session.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ProjectNameSpace;
using Xunit;

namespace SntpClient.Tests
{
    public class StartExitTests
    {
        [Fact]
        public void Start_ReadsSettingsIni_AndStartsMinimizedWhenInRunKey()
        {
            // Trimmed of its trailing '/', the folder is expected back in logDir exactly as
            // written.
            string dir = Path.GetTempPath().TrimEnd('/');
            string settings = "5\nFalse\nsntp.example\nTrue\nFalse\n" + dir + "\n";
            Ui.Run(() =>
            {
                // Without a Run value the form starts in a normal, visible window.
                Ui.Put(Ui.RunKey, "SNTP Client", null);
                MainForm form = Ui.Start(settings);
                Assert.Equal(5, form.sinhrPer);
                Assert.False(form.synhronizeOnStart);
                Assert.Equal("sntp.example", form.remoteServer);
                Assert.True(form.logToFile);
                Assert.False(form.logToPrgDir);
                Assert.Equal(dir, form.logDir);
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.True(form.Visible);

                Ui.Put(Ui.RunKey, "SNTP Client", "SntpClient.exe");
                form = Ui.Start(settings);
                // Any Run value makes the new form hide; WaitFor pumps messages until it has.
                Assert.True(Ui.WaitFor(() => !form.Visible));
            });
        }

        [Fact]
        public void Close_HidesToTray_AndTrayCloseExitsAndWritesSettingsIni()
        {
            string dir = Path.GetTempPath().TrimEnd('/');
            Ui.Run(() =>
            {
                MainForm form = Ui.Start("");
                // Windows ending the session must not be cancelled.
                FormClosingEventArgs shutdown = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
                // OnFormClosing is protected, so reflection raises it directly with the shutdown
                // reason.
                typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { shutdown });
                Assert.False(shutdown.Cancel);

                form.Close();
                Assert.True(Ui.WaitFor(() => !form.Visible));
                // An ordinary close only hides the form.
                Assert.False(form.IsDisposed);

                form.sinhrPer = 4;
                form.remoteServer = "time.test";
                form.logToFile = true;
                form.logToPrgDir = false;
                form.logDir = dir;
                // Emptied, so the lines read below can only come from the write at exit.
                File.WriteAllText(Ui.SettingsFile, "");
                NotifyIcon tray = Ui.Field<NotifyIcon>(form, "notifyIcon_TrayIcon");
                // The third tray menu item closes the form for good.
                tray.ContextMenuStrip.Items[2].PerformClick();

                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { "4", "False", "time.test", "True", "False", dir },
                    File.ReadAllLines(Ui.SettingsFile).Take(6));
            });
        }
    }
}
