using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;

namespace SNTP_ServerClient
{
    /// <summary>
    /// Удаленный SNTP сервер
    /// </summary>
    public class RemoteSNTPServer
    {
        /// <summary>
        /// IP или доменное имя сервера
        /// </summary>
        public string HostNameOrAddress { get; set; }
    }

    /// <summary>
    /// SNTP клиент: один запрос к серверу в фоне, смещение часов по четырем меткам времени и,
    /// при UpdateLocalDateTime, установка локального времени
    /// </summary>
    public class SNTPClient
    {
        #region Variables

        public delegate void QueryServerFunc(object sender, SNTP.QueryServerCompletedEventArgs e);
        public delegate void UpdateStatusWithMessage(string message);

        /// <summary>
        /// Запрос завершен; вызывается в потоке, который вызвал QueryServerAsync
        /// </summary>
        public event QueryServerFunc QueryServerCompleted;
        /// <summary>
        /// Сообщение о состоянии; может приходить из фонового потока
        /// </summary>
        public event UpdateStatusWithMessage UpdateServerStatus;

        public RemoteSNTPServer RemoteSNTPServer = new RemoteSNTPServer();
        public bool UpdateLocalDateTime;
        /// <summary>
        /// Время ожидания ответа, мс
        /// </summary>
        public int Timeout = 3000;

        private const int port = 123;
        private static readonly DateTime epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private BackgroundWorker worker = new BackgroundWorker();

        #endregion Variables

        #region Constructor - SNTPClient

        public SNTPClient()
        {
            this.worker.DoWork += (sender, e) => e.Result = this.QueryServer();
            // BackgroundWorker raises RunWorkerCompleted in the context of the RunWorkerAsync call.
            this.worker.RunWorkerCompleted += (sender, e) =>
            {
                if (this.QueryServerCompleted != null)
                {
                    this.QueryServerCompleted(this, (SNTP.QueryServerCompletedEventArgs)e.Result);
                }
            };
        }

        #endregion Constructor - SNTPClient

        #region QueryServerAsync

        /// <summary>
        /// Начинает запрос в фоне. Возвращает false, пока идет предыдущий запрос
        /// </summary>
        public bool QueryServerAsync()
        {
            if (this.worker.IsBusy)
            {
                return false;
            }
            this.worker.RunWorkerAsync();
            return true;
        }

        #endregion QueryServerAsync

        #region QueryServer

        private SNTP.QueryServerCompletedEventArgs QueryServer()
        {
            SNTP.QueryServerCompletedEventArgs result = new SNTP.QueryServerCompletedEventArgs();
            string host = this.RemoteSNTPServer.HostNameOrAddress;
            this.SetStatus("Запрос времени у SNTP сервера " + host);

            IPAddress address;
            try
            {
                address = Dns.GetHostAddresses(host)[0];
            }
            catch (Exception)
            {
                return Fail(result, "Не удалось найти SNTP сервер " + host);
            }

            byte[] reply;
            DateTime sent, received;
            try
            {
                using (UdpClient udp = new UdpClient(address.AddressFamily))
                {
                    udp.Client.ReceiveTimeout = this.Timeout;
                    udp.Connect(address, port);
                    // LI 0, version 3, mode 3 (client); the rest of the 48 bytes stays zero.
                    byte[] request = new byte[48];
                    request[0] = 0x1B;
                    sent = DateTime.UtcNow;
                    udp.Send(request, request.Length);
                    IPEndPoint remote = null;
                    reply = udp.Receive(ref remote);
                    received = DateTime.UtcNow;
                }
            }
            catch (SocketException ex)
            {
                if (ex.SocketErrorCode == SocketError.TimedOut)
                {
                    return Fail(result, "SNTP сервер не ответил за " + this.Timeout + " мс");
                }
                return Fail(result, "Нет связи с SNTP сервером: " + ex.Message);
            }

            // Mode 4 (server) and a transmit time are required.
            if ((reply.Length < 48) || ((reply[0] & 7) != 4) || (ReadTimestamp(reply, 40) == epoch))
            {
                return Fail(result, "Неверный ответ SNTP сервера");
            }
            result.Succeeded = true;

            // Offset = ((T2 - T1) + (T3 - T4)) / 2, from the server's receive (T2) and transmit
            // (T3) times and the local send (T1) and receive (T4) times.
            TimeSpan offset = TimeSpan.FromTicks(((ReadTimestamp(reply, 32) - sent) + (ReadTimestamp(reply, 40) - received)).Ticks / 2);
            this.SetStatus("Смещение часов: " + offset.TotalSeconds.ToString("0.000") + " с");

            if (this.UpdateLocalDateTime)
            {
                DateTime now = DateTime.Now + offset;
                Interop.SystemTime systemTime = new Interop.SystemTime();
                systemTime.Year = (ushort)now.Year;
                systemTime.Month = (ushort)now.Month;
                systemTime.DayOfWeek = (ushort)now.DayOfWeek;
                systemTime.Day = (ushort)now.Day;
                systemTime.Hour = (ushort)now.Hour;
                systemTime.Minute = (ushort)now.Minute;
                systemTime.Second = (ushort)now.Second;
                systemTime.Milliseconds = (ushort)now.Millisecond;
                result.LocalDateTimeUpdated = Interop.Functions.SetLocalTime(ref systemTime);
                if (!result.LocalDateTimeUpdated)
                {
                    return Fail(result, "Не удалось установить локальное время");
                }
            }
            return result;
        }

        private static SNTP.QueryServerCompletedEventArgs Fail(SNTP.QueryServerCompletedEventArgs result, string errorText)
        {
            result.ErrorData.Error = true;
            result.ErrorData.ErrorText = errorText;
            return result;
        }

        /// <summary>
        /// Метка времени NTP: секунды с 1900 года (UTC) и доля секунды, по 32 бита, старшим байтом вперед
        /// </summary>
        private static DateTime ReadTimestamp(byte[] data, int offset)
        {
            ulong value = 0;
            for (int i = 0; i < 8; i++)
            {
                value = (value << 8) | data[offset + i];
            }
            ulong ticks = (value >> 32) * TimeSpan.TicksPerSecond + (((value & 0xFFFFFFFF) * TimeSpan.TicksPerSecond) >> 32);
            return epoch.AddTicks((long)ticks);
        }

        private void SetStatus(string message)
        {
            if (this.UpdateServerStatus != null)
            {
                this.UpdateServerStatus(message);
            }
        }

        #endregion QueryServer
    }
}

namespace SNTP
{
    /// <summary>
    /// Ошибка запроса
    /// </summary>
    public class ErrorData
    {
        public bool Error;
        public string ErrorText = "";
    }

    /// <summary>
    /// Результат запроса к SNTP серверу
    /// </summary>
    public class QueryServerCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Сервер прислал верный ответ
        /// </summary>
        public bool Succeeded;
        /// <summary>
        /// Локальное время установлено
        /// </summary>
        public bool LocalDateTimeUpdated;
        public ErrorData ErrorData = new ErrorData();
    }
}
