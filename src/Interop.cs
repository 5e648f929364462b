using System.Runtime.InteropServices;

namespace Interop
{
    /// <summary>
    /// Дата и время в разметке SYSTEMTIME из kernel32
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        public ushort Year;
        public ushort Month;
        public ushort DayOfWeek;
        public ushort Day;
        public ushort Hour;
        public ushort Minute;
        public ushort Second;
        public ushort Milliseconds;
    }

    /// <summary>
    /// Функции kernel32 для чтения и установки локального времени
    /// </summary>
    public static class Functions
    {
        // "kernel32" without ".dll": Windows finds kernel32.dll, Mono finds the stand-in
        // libkernel32.so beside the exe.
        [DllImport("kernel32")]
        public static extern void GetLocalTime(ref SystemTime systemTime);

        [DllImport("kernel32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetLocalTime(ref SystemTime systemTime);
    }
}
