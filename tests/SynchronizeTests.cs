/*
 * Tests synchronization against a local SNTP server whose clock is two hours ahead. A good reply
 * must move the clock and set the synchronized tray icon. An unknown host, a client-mode reply or
 * no reply must each log its own error text. Other tests cover the cases with no server or a busy
 * client, and the syncs at start and on the timer.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ProjectNameSpace;
using Xunit;

namespace SntpClient.Tests
{
    /// <summary>
    /// An SNTP server on 127.0.0.2 whose clock runs two hours ahead of the machine's. Its replies
    /// start with the given byte (mode 4, server, by default); with 0 it does not answer.
    /// </summary>
    sealed class AheadServer : IDisposable
    {
        public const string Host = "127.0.0.2";
        /// <summary>
        /// Bound in the field initializer, before the thread starts; each test disposes its server
        /// so that port 123 is free for the next.
        /// </summary>
        private UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(Host), 123));

        public AheadServer(byte first = 0x1C)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint client = null;
                        udp.Receive(ref client);
                        byte[] reply = new byte[48];
                        reply[0] = first;
                        // Ticks since the NTP epoch, 1900, read from a clock two hours ahead.
                        long ticks = (DateTime.UtcNow.AddHours(2) - new DateTime(1900, 1, 1)).Ticks;
                        // Whole seconds go to the high 32 bits and the fraction, scaled to 2^32,
                        // to the low ones. For example, half a second is 5,000,000 ticks, and
                        // (5,000,000 << 32) / 10,000,000 = 0x80000000.
                        ulong stamp = ((ulong)(ticks / TimeSpan.TicksPerSecond) << 32) | (ulong)((ticks % TimeSpan.TicksPerSecond << 32) / TimeSpan.TicksPerSecond);
                        for (int i = 0; i < 8; i++)
                        {
                            // The same stamp, high byte first, fills both the receive time (offset
                            // 32) and the transmit time (offset 40) that the client reads, so its
                            // computed offset comes out at about two hours.
                            reply[32 + i] = reply[40 + i] = (byte)(stamp >> (56 - 8 * i));
                        }
                        // With 0 the request is read but never answered, so the client times out.
                        if (first != 0) udp.Send(reply, reply.Length, client);
                    }
                }
                catch (ObjectDisposedException) { }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing the socket makes the blocked Receive throw, and the catches turn that into
            // the end of the thread.
            udp.Close();
        }
    }

    public class SynchronizeTests
    {
        private const string Success = "Синхронизация с SNTP сервером " + AheadServer.Host + " прошла успешно";

        private static Icon TrayIcon(MainForm form)
        {
            return Ui.Field<NotifyIcon>(form, "notifyIcon_TrayIcon").Icon;
        }

        [Fact]
        public void SynchronizeNow_SetsTheClockFromTheServer_OrLogsTheError()
        {
            using (new AheadServer())
            {
                Ui.Run(() =>
                {
                    // Settings are period 1, no sync at start, the local server and no file log,
                    // so only the button starts a query.
                    MainForm form = Ui.Start("1\nFalse\n" + AheadServer.Host + "\nFalse\nTrue\n\n");
                    Ui.Click(form, "button_SynhronizeNow");
                    Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains(Success)));
                    Interop.SystemTime now = new Interop.SystemTime();
                    Interop.Functions.GetLocalTime(ref now);
                    DateTime read = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                    // The clock read back must be within 5 seconds of two hours ahead, which
                    // covers the round trip and the dropped milliseconds.
                    Assert.InRange((read - DateTime.Now.AddHours(2)).TotalSeconds, -5, 5);
                    Assert.Same(Ui.Field<Icon>(form, "iconSinhr"), TrayIcon(form));

                    form.remoteServer = "no.such.host.invalid";
                    Ui.Click(form, "button_SynhronizeNow");
                    // The log line names the host followed by a colon, then gives the error on the
                    // next line.
                    Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains("no.such.host.invalid:\n")));
                    Assert.Contains("Не удалось найти SNTP сервер", Ui.Log(form));
                    Assert.Same(Ui.Field<Icon>(form, "iconNoComm"), TrayIcon(form));
                });
            }
        }

        [Fact]
        public void SynchronizeNow_LogsAnError_ForABadOrMissingReply()
        {
            // A reply in client mode (3), then no reply at all.
            foreach (Tuple<byte, string> server in new[] { Tuple.Create((byte)0x1B, "Неверный ответ SNTP сервера"), Tuple.Create((byte)0, "SNTP сервер не ответил за 3000 мс") })
            {
                // A new server for each case; disposing it frees the port for the next one.
                using (new AheadServer(server.Item1))
                {
                    Ui.Run(() =>
                    {
                        MainForm form = Ui.Start("1\nFalse\n" + AheadServer.Host + "\nFalse\nTrue\n\n");
                        Ui.Click(form, "button_SynhronizeNow");
                        Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains(AheadServer.Host + ":\n" + server.Item2)));
                        Assert.DoesNotContain("прошла успешно", Ui.Log(form));
                    });
                }
            }
        }

        [Fact]
        public void SynchronizeNow_SendsNoQuery_WithoutServerOrWhileBusy()
        {
            using (new AheadServer())
            {
                Ui.Run(() =>
                {
                    MainForm form = Ui.Start("");
                    // With no server set, the button only opens an error box, and nothing reaches
                    // the log.
                    Assert.Equal(new[] { "Ошибка" }, Ui.Answer(() => Ui.Click(form, "button_SynhronizeNow"), box => box.Close()));
                    Assert.Equal("", Ui.Log(form));

                    form.remoteServer = AheadServer.Host;
                    Ui.Click(form, "button_SynhronizeNow");
                    // No messages are pumped between the two clicks. The completion that ends the
                    // first query runs on this UI thread, so it cannot have run yet, and the
                    // second click finds the client busy.
                    Ui.Click(form, "button_SynhronizeNow");
                    Assert.Contains("SNTP клиент занят, ожидайте", Ui.Log(form));
                    Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains(Success)));
                });
            }
        }

        [Fact]
        public void SynchronizesAtStart_AndOnTheTimer()
        {
            using (new AheadServer())
            {
                Ui.Run(() =>
                {
                    MainForm form = Ui.Start("2\nTrue\n" + AheadServer.Host + "\nFalse\nTrue\n\n");
                    // The second settings line, True, makes the form sync as it starts; the log
                    // text serves as the failure message.
                    Assert.True(Ui.WaitFor(() => Ui.Log(form).Contains(Success)), Ui.Log(form));

                    System.Windows.Forms.Timer timer = Ui.Field<System.Windows.Forms.Timer>(form, "sinhrTimer");
                    // Period 2 gives a two-hour interval: 2 × 3,600,000 ms.
                    Assert.Equal(2 * 3600000, timer.Interval);
                    // OnTick is protected; invoking it fires the timer without waiting two hours.
                    typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
                    // Two success messages split the log into three parts: one message from the
                    // start and one from the tick.
                    Assert.True(Ui.WaitFor(() => Ui.Log(form).Split(new[] { Success }, StringSplitOptions.None).Length == 3));
                });
            }
        }
    }
}
