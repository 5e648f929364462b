using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ProjectNameSpace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SntpClient.Tests
{
    /// <summary>
    /// Runs the forms as the program does: on an STA thread with a Windows Forms context.
    /// </summary>
    static class Ui
    {
        public static readonly string SettingsFile = Path.Combine(Application.StartupPath, "Settings.ini");
        // As the forms name them: Mono's registry caches a key under the path it was opened with.
        public const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run\";
        public const string PasswordKey = @"SOFTWARE\SNTP Client\";

        private static List<MainForm> started = new List<MainForm>();

        // One UI thread for all tests: Mono's WindowsFormsSynchronizationContext posts to the
        // thread that made the first one.
        private static BlockingCollection<Action> bodies = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action body in bodies.GetConsumingEnumerable()) body();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs the body on the UI thread; afterwards exits the started forms and puts back the
        /// password and the Run key value.
        /// </summary>
        public static void Run(Action body)
        {
            object password = Registered(PasswordKey, "password");
            object run = Registered(RunKey, "SNTP Client");
            Exception error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                bodies.Add(() =>
                {
                    try { body(); }
                    catch (Exception ex) { error = ex; }
                    foreach (MainForm form in started)
                    {
                        if (!form.IsDisposed) form.closeMainForm = true;
                        form.Dispose();
                    }
                    started.Clear();
                    done.Set();
                });
                done.WaitOne();
            }
            Put(PasswordKey, "password", password);
            Put(RunKey, "SNTP Client", run);
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static object Registered(string key, string name)
        {
            return Registry.LocalMachine.CreateSubKey(key).GetValue(name);
        }

        public static void Put(string key, string name, object value)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                if (value == null) k.DeleteValue(name, false);
                else k.SetValue(name, value);
            }
        }

        /// <summary>
        /// Writes Settings.ini and starts MainForm as Program.Main does.
        /// </summary>
        public static MainForm Start(string settings)
        {
            File.WriteAllText(SettingsFile, settings);
            MainForm form = new MainForm();
            started.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Pumps messages until the condition holds, for at most 10 s.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Runs the action; each window that it opens besides MainForm is handed to answer once.
        /// Returns the titles of those windows in order.
        /// </summary>
        public static List<string> Answer(Action action, Action<Form> answer)
        {
            List<Form> seen = new List<Form>();
            List<string> titles = new List<string>();
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is MainForm || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    titles.Add(f.Text);
                    // Posted, so that the dialogs the answer opens find the timer free.
                    f.BeginInvoke(new MethodInvoker(() =>
                    {
                        try { answer(f); }
                        catch (Exception ex) { error = error ?? ex; f.Close(); }
                    }));
                    return;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return titles;
        }

        public static Control Find(Control form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        public static void Click(Control form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        public static string Log(MainForm form)
        {
            return Field<RichTextBox>(form, "richTextBox_Log").Text;
        }
    }
}
