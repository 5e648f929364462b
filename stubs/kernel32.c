/*
 * Stand-in for Windows' kernel32 under Mono, loaded as libkernel32.so beside the exe.
 * GetLocalTime reads the machine's clock. SetLocalTime never changes the machine's clock (the
 * machines are shared): it keeps the difference, so later GetLocalTime calls in the same process
 * read the corrected time.
 */
#include <sys/time.h>
#include <time.h>

typedef struct
{
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static long long offsetMs;

static long long NowMs(void)
{
    struct timeval tv;
    gettimeofday(&tv, 0);
    return tv.tv_sec * 1000LL + tv.tv_usec / 1000;
}

void GetLocalTime(SYSTEMTIME *st)
{
    long long ms = NowMs() + offsetMs;
    time_t t = (time_t)(ms / 1000);
    struct tm tm;
    localtime_r(&t, &tm);
    st->wYear = tm.tm_year + 1900;
    st->wMonth = tm.tm_mon + 1;
    st->wDayOfWeek = tm.tm_wday;
    st->wDay = tm.tm_mday;
    st->wHour = tm.tm_hour;
    st->wMinute = tm.tm_min;
    st->wSecond = tm.tm_sec;
    st->wMilliseconds = ms % 1000;
}

int SetLocalTime(const SYSTEMTIME *st)
{
    struct tm tm = {0};
    tm.tm_year = st->wYear - 1900;
    tm.tm_mon = st->wMonth - 1;
    tm.tm_mday = st->wDay;
    tm.tm_hour = st->wHour;
    tm.tm_min = st->wMinute;
    tm.tm_sec = st->wSecond;
    tm.tm_isdst = -1;
    time_t t = mktime(&tm);
    if (t == (time_t)-1)
    {
        return 0;
    }
    offsetMs = t * 1000LL + st->wMilliseconds - NowMs();
    return 1;
}
