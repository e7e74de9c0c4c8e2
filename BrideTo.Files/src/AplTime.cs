/*
 * Converts between a whole-second count whose zero is the start of 1980, the Tm fields derived
 * from it, a microsecond count from the start of 1900, and seven-element timestamp vectors.
 * GetAplTime makes the second count from the clock, and GetAplLocalTime splits a count into
 * fields. FillTs, EpochToTs and StoreTimeStamp then lay those fields out as year, month, day,
 * hour, minute, second and a trailing value. QTS_to_Time and Timestamp_to_DateTime validate
 * vectors into DateTime values, and QTS_to_Big_Time turns a DateTime into microseconds through
 * YDiff and the month tables.
 */
using BrideTo.Data;

namespace BrideTo.Files;

public class AplTime {
    /// <summary>
    /// Days before each month in a common year. MsLeap adds February's extra day from March on.
    /// </summary>
    private static int[] Ms { get; } = new[]
        { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

    private static int[] MsLeap { get; } = new[]
        { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335 };

    private static double EpochDiff { get; } = 2524521600; // Distance from 1 Jan 1900 to 1 Jan 1980 in seconds.
    private static double Microsecs { get; } = 1000000;

    /// <summary>
    /// Counts whole seconds from the 1980 base to the current UTC time. Days are year*365, plus the
    /// month entry and day index, plus (year + 3) / 4 leap days for earlier years, plus extraDay
    /// after February in a year divisible by four. Example: year offset 5, month index 2 and day
    /// index 0 give 5*365 + 59 + 0 + 0 + 2 = 1886 days.
    /// </summary>
    internal static int GetAplTime() {
        var local = DateTime.UtcNow;
        var year = local.Year - 1980; // 1980 is Epoch year
        var month = local.Month - 1;
        var day = local.Day - 1;
        var hours = local.Hour;
        var minutes = local.Minute;
        var sec = local.Second;


        int extraDay;
        if ((year % 4) != 0 || local.Month <= 2) extraDay = 0;
        else extraDay = 1;

        var extraYear = (year + 3) / 4;

        return ((((year * 365 + Ms[month] + day + extraDay + extraYear) * 24 + hours) *
                 60 + minutes) * 60 + sec);
    }

    /// <summary>
    /// Peels off seconds, minutes and hours by 60, 60 and 24, then splits the days into whole
    /// 365.25-day years and a day-of-year remainder. Example: t 1000000 gives Second 40, Minute 46,
    /// Hour 13 and 11 days, hence Year 80, Month 0, Day 12.
    /// </summary>
    internal static Tm GetAplLocalTime(uint t) {
        Tm atm;
        atm.Millisecond = 0;
        atm.Second = (int)(t % 60);
        t /= 60;
        atm.Minute = (int)(t % 60);
        t /= 60;

        atm.Hour = (int)(t % 24);
        t /= 24;

        var dday = (int)(((t * 100) % 36525) / 100);
        var year = (int)((t * 100) / 36525);
        atm.Year = year + 80;

        short ms;
        // Year counts from 1900, so divisibility by four selects the leap table. The loop stops at
        // the first month starting after dday, so ms - 1 is the month containing it. A December
        // day runs the loop to 12.
        if ((atm.Year % 4) == 0) {
            for (ms = 0; ms < 12; ms++)
                if (dday < MsLeap[ms])
                    break;
            dday -= MsLeap[ms - 1];
        }
        else {
            for (ms = 0; ms < 12; ms++)
                if (dday < Ms[ms])
                    break;
            dday -= Ms[ms - 1];
        }

        atm.Month = ms - 1;
        atm.Day = 1 + dday;
        return atm;
    }

    /// <summary>
    /// Year is years since 1900 and Month counts from 0, so users add 1900 and 1.
    /// </summary>
    internal struct Tm {
        public int Year; // 130 is 2030
        public int Month; // January is 0
        public int Day; // 1-31
        public int Hour; // 0-23
        public int Minute; // 0-59
        public int Second; // 0-59
        public int Millisecond; // placeholdar
    }

    /// <summary>
    /// Writes eight doubles and leaves idx past them: the Epoch microseconds, then year, month,
    /// day, hour, minute, second and 0. r needs eight free slots from idx.
    /// </summary>
    internal static void FillTs(int t, double[] r, ref int idx) {
        ///Store the sysem time ts in 'r'
        ///idx is updated with the next vacant slot to store the doubles

        r[idx++] = Epoch(t);
        var tm = GetAplLocalTime((uint)t);
        r[idx++] = tm.Year + 1900;
        r[idx++] = tm.Month + 1;
        r[idx++] = tm.Day;
        r[idx++] = tm.Hour;
        r[idx++] = tm.Minute;
        r[idx++] = tm.Second;
        r[idx++] = 0;
    }

    /// <summary>
    /// Example: 0 seconds from the 1980 base gives 2524521600 * 1000000 microseconds from 1900.
    /// </summary>
    public static double Epoch(double dtime) {
        dtime += EpochDiff;
        dtime *= Microsecs;
        return dtime;
    }

    /// <summary>
    /// Undoes Epoch, truncates to uint seconds since 1980, and splits the result with
    /// GetAplLocalTime.
    /// </summary>
    public static int[] EpochToTs(double epoch) {
        var tm = GetAplLocalTime((uint)(epoch / Microsecs - EpochDiff));
        return new[] { tm.Year + 1900, tm.Month + 1, tm.Day, tm.Hour, tm.Minute, tm.Second, 0 };
    }

    /// <summary>
    /// Environment.TickCount is milliseconds since system start, so this gives hundredths of a
    /// second.
    /// </summary>
    internal static int DosClock() {
        return Environment.TickCount / 10;
    }

    /// <summary>
    /// Millisecond always comes out 0 here, because GetAplLocalTime sets it so.
    /// </summary>
    public static void StoreTimeStamp(uint time, int[] output, int startIdx) {
        var localTime = GetAplLocalTime(time);
        output[startIdx] = 1900 + localTime.Year;
        output[startIdx + 1] = 1 + localTime.Month;
        output[startIdx + 2] = localTime.Day;
        output[startIdx + 3] = localTime.Hour;
        output[startIdx + 4] = localTime.Minute;
        output[startIdx + 5] = localTime.Second;
        output[startIdx + 6] = localTime.Millisecond;
    }
    
    public static void StoreTimeStamp(DateTime tm, int[] output, int startIdx) {
        output[startIdx] = tm.Year;
        output[startIdx + 1] = tm.Month;
        output[startIdx + 2] = tm.Day;
        output[startIdx + 3] = tm.Hour;
        output[startIdx + 4] = tm.Minute;
        output[startIdx + 5] = tm.Second;
        output[startIdx + 6] = tm.Millisecond;
    }

    ///<summary>
    ///Convert QTS to quad-time using the System.Date struct.
    ///</summary>
    public static DateTime QTS_to_Time(Aval ts) {
        // Accepts a vector of 6 or 7 integers or floats, with floats going through AsInt; the
        // seventh element is ignored. The checks run in order: lower bounds with year at least
        // 1980, then a fixed upper bound compared field by field, then clock ranges, then the day
        // against the month's length. A month outside 1 to 12 is DomainError.
        if (ts.Rank != 1)
            throw new RankError();

        int[] tinfo = null;
        if (ts.Type == DT.Double) tinfo = ts.AsInt();
        else if (ts.Type == DT.Int) tinfo = ts.IntValues;
        else throw new DomainError();

        var z = tinfo.Length;
        if (z < 6 || z > 7) throw new LengthError();

        var year = tinfo[0];
        var month = tinfo[1];
        var day = tinfo[2];
        var hr = tinfo[3];
        var min = tinfo[4];
        var sec = tinfo[5];

        // Check range
        if (year < 1980 || month < 1 || day < 1 || hr < 0 || min < 0 || sec < 0)
            throw new DomainError();

        if (year > 2048 || (year == 2048 && (month > 1 ||
                                             (month == 1 && (day > 19 ||
                                                             (day == 19 && (hr > 3 ||
                                                                            (hr == 3 && (min > 14 ||
                                                                                         (min == 14 &&
                                                                                          sec > 7))))))))))
            throw new DomainError();

        if (hr > 23 || min > 59 || sec > 59)
            throw new DomainError();


        // Gregorian rule; only February uses it, to allow day 29.
        var leapYear = ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0);
        switch (month) {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                if (day > 31)
                    throw new DomainError();
                break;
            case 4:
            case 6:
            case 9:
            case 11: {
                if (day > 30)
                    throw new DomainError();
                break;
            }
            case 2: {
                if (day > 29 || (day > 28 && !leapYear))
                    throw new DomainError();
                break;
            }
            default: {
                throw new DomainError();
            }
        }

        return new DateTime(tinfo[0], tinfo[1], tinfo[2], tinfo[3], tinfo[4], tinfo[5]);
    }

    ///<summary>
    ///Convert QTS to quad-time using the System.Date struct.
    ///</summary>
    public static DateTime Timestamp_to_DateTime(Aval ts) {
        // Unlike QTS_to_Time, it allows years 1 to 9999 and uses a seventh element as milliseconds
        // from 0 to 999, defaulting to 0.
        if (ts.Rank != 1)
            throw new RankError();

        int[] tinfo;
        if (ts.Type == DT.Double) tinfo = ts.AsInt();
        else if (ts.Type == DT.Int) tinfo = ts.IntValues;
        else throw new DomainError();

        var z = tinfo.Length;
        if (z < 6 || z > 7) throw new LengthError();

        var year = tinfo[0];
        var month = tinfo[1];
        var day = tinfo[2];
        var hr = tinfo[3];
        var min = tinfo[4];
        var sec = tinfo[5];
        var ms = z > 6 ? tinfo[6] : 0;

        // Check range
        if (year < 1 || month < 1 || day < 1 || hr < 0 || min < 0 || sec < 0 || ms < 0)
            throw new DomainError();
        if (year > 9999 || hr > 23 || min > 59 || sec > 59 || ms > 999)
            throw new DomainError();

        var leapYear = ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0);
        switch (month) {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                if (day > 31)
                    throw new DomainError();
                break;
            case 4:
            case 6:
            case 9:
            case 11: {
                if (day > 30)
                    throw new DomainError();
                break;
            }
            case 2: {
                if (day > 29 || (day > 28 && !leapYear))
                    throw new DomainError();
                break;
            }
            default: {
                throw new DomainError();
            }
        }

        return new DateTime(tinfo[0], tinfo[1], tinfo[2], tinfo[3], tinfo[4], tinfo[5], ms);
    }

    ///<summary>
    ///Convert QTS to big_time using the System.Date struct.
    ///</summary>
    public static long QTS_to_Big_Time(DateTime systime) {
        // Produces microseconds since the start of 1900, checking years 1900 to 30000. Example:
        // midnight one day into 1900 gives ndays 1, 86400 seconds and 86400000000 microseconds.
        var year = systime.Year;
        var month = systime.Month;
        var day = systime.Day;
        var hr = systime.Hour;
        var min = systime.Minute;
        var sec = systime.Second;
        var ms = systime.Millisecond;

        if (year < 1900 || month < 1 || day < 1 || hr < 0 || min < 0 || sec < 0)
            throw new DomainError();

        if (year > 30000)
            throw new DomainError();

        if (hr > 23 || min > 59 || sec > 59)
            throw new DomainError();

        var leapYear = ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0);
        switch (month) {
            case 1:
            case 3:
            case 5:
            case 7:
            case 8:
            case 10:
            case 12:
                if (day > 31)
                    throw new DomainError();
                break;
            case 4:
            case 6:
            case 9:
            case 11: {
                if (day > 30)
                    throw new DomainError();
                break;
            }
            case 2: {
                if (day > 29 || (day > 28 && !leapYear))
                    throw new DomainError();
                break;
            }
            default: {
                throw new DomainError();
            }
        }

        long ndays = YDiff(year, 1900);
        if (leapYear) ndays += dpmly[month - 1] + day - 1; // days since January 1
        else ndays += dpmnly[month - 1] + day - 1;
        // ndays is long, so this arithmetic runs in 64 bits.
        var tot_sec = sec + 60 * (min + 60 * (hr + 24 * ndays));
        var tot_msec = ms + 1000 * tot_sec;

        // convert milliseconds to microseconds
        return 1000 * tot_msec;
    }

    private static int[] dpmly { get; } = { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335 };
    private static int[] dpmnly { get; } = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

    /// <summary>
    /// Days from the start of year y to the start of year x: 365 per year plus the difference in
    /// Gregorian leap years counted through the year before each. Example: YDiff(1904, 1900) = 1460
    /// + (475 - 474) - (19 - 18) + (4 - 4) = 1460.
    /// </summary>
    private static int YDiff(int x, int y) {
        x--;
        y--;
        return (365 * (x - y)
                + ((x / 4) - (y / 4))
                - ((x / 100) - (y / 100))
                + ((x / 400) - (y / 400)));
    }
}
