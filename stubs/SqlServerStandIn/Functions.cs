// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Functions.cs: conversions between SQLite's values and SQL Server's types, and the T-SQL functions registered in SQLite.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class SqlError : Exception
{
    public int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

static class Values
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static readonly DateTime Base = new(1900, 1, 1);

    public static bool IsNull(object v) => v == null || v is DBNull;

    // Dates are stored as 'yyyy-MM-dd HH:mm:ss', with the fraction of a second only when there is one.
    public static string StoreDate(DateTime d)
    {
        string s = d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
        long frac = d.Ticks % TimeSpan.TicksPerSecond;
        if (frac != 0) s += "." + frac.ToString("0000000").TrimEnd('0');
        return s;
    }

    static readonly string[] IsoFormats =
    { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-ddTHH:mm", "yyyy-MM-dd", "yyyyMMdd",
      "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyyMMdd HH:mm", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy.MM.dd", "HH:mm:ss.FFFFFFF", "HH:mm",
      "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-dd HH:mm:ss.FFFFFFF zzz", "MMM d yyyy h:mmtt", "MMM d yyyy  h:mmtt", "MMM dd yyyy h:mmtt", "MMM d yyyy", "dd MMM yyyy", "dd MMM yyyy HH:mm:ss:fff" };
    static readonly string[] DmyFormats =
    { "d/M/yyyy", "d/M/yyyy H:mm:ss.FFFFFFF", "d/M/yyyy H:mm", "d-M-yyyy", "d-M-yyyy H:mm:ss.FFFFFFF", "d-M-yyyy H:mm", "d.M.yyyy", "d.M.yyyy H:mm:ss.FFFFFFF", "d/M/yy", "d-M-yy", "d.M.yy" };
    static readonly string[] MdyFormats = { "M/d/yyyy", "M/d/yyyy H:mm:ss.FFFFFFF", "M/d/yyyy h:mm:ss tt", "M-d-yyyy", "M-d-yyyy H:mm:ss.FFFFFFF", "M-d-yyyy H:mm", "M/d/yy", "M-d-yy" };

    public static bool TryDate(object v, int style, out DateTime d)
    {
        d = default;
        switch (v)
        {
            case null or DBNull: return false;
            case DateTime dt: d = dt; return true;
            case long l: d = Base.AddDays(l); return true;
            case double x: d = Base.AddDays(x); return true;
        }
        string s = Convert.ToString(v, Inv).Trim();
        if (s.Length == 0) { d = Base; return true; }
        // SQL Server's default language (us_english) reads dates as month/day/year only; the styles 3, 4, 5, 103, 104, 105 as day/month/year
        bool dmy = style is 3 or 4 or 5 or 103 or 104 or 105 or 13 or 113 or 6 or 106;
        var st = DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault;
        if (DateTime.TryParseExact(s, IsoFormats, Inv, st, out d) || DateTime.TryParseExact(s, dmy ? DmyFormats : MdyFormats, Inv, st, out d))
        {
            if (d.Year == 1 && d.Month == 1 && d.Day == 1 && !s.Contains('-') && !s.Contains('/')) d = Base.Add(d.TimeOfDay);
            return true;
        }
        return false;
    }

    // A text in the form of a date whose day or month is out of range ('25/03/1990' read month first) into a datetime: error 242.
    public static DateTime ToDate(object v, int style = 0, TK kind = TK.Date)
    {
        if (TryDate(v, style, out var d)) return d;
        if (kind == TK.DateTime && v is string s && Regex.IsMatch(s.Trim(), @"^\d{1,4}[/.-]\d{1,2}[/.-]\d{1,4}(\s|$)"))
            throw new SqlError(242, "The conversion of a nvarchar data type to a datetime data type resulted in an out-of-range value.");
        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
    }

    public static string StoreDateChecked(object v, TK kind)
    {
        var d = ToDate(v, 0, kind);
        if (kind == TK.DateTime && d.Year < 1753)
            throw new SqlError(242, "The conversion of a nvarchar data type to a datetime data type resulted in an out-of-range value.");
        return kind == TK.Date ? d.ToString("yyyy-MM-dd", Inv) : StoreDate(d);
    }

    public static long ToBit(object v)
    {
        switch (v)
        {
            case long l: return l != 0 ? 1 : 0;
            case double x: return x != 0 ? 1 : 0;
            case bool b: return b ? 1 : 0;
        }
        string s = Convert.ToString(v, Inv).Trim();
        if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1;
        if (s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Length == 0) return 0;
        if (double.TryParse(s, NumberStyles.Float, Inv, out var n)) return n != 0 ? 1 : 0;
        throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type bit.");
    }

    public static long ToLong(object v, string typeName = "int")
    {
        switch (v)
        {
            case long l: return l;
            case double x: return (long)Math.Truncate(x);
            case bool b: return b ? 1 : 0;
            case decimal m: return (long)Math.Truncate(m);
            case DateTime dt: return (long)(dt - Base).TotalDays;
        }
        string s = Convert.ToString(v, Inv).Trim();
        if (s.Length == 0) return 0;
        if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out var r)) return r;
        throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s}' to data type {typeName}.");
    }

    public static double ToDouble(object v)
    {
        switch (v)
        {
            case long l: return l;
            case double x: return x;
            case bool b: return b ? 1 : 0;
            case decimal m: return (double)m;
        }
        string s = Convert.ToString(v, Inv).Trim();
        if (s.Length == 0) return 0;
        if (double.TryParse(s, NumberStyles.Float, Inv, out var r)) return r;
        throw new SqlError(8114, $"Error converting data type nvarchar to numeric.");
    }

    public static decimal ToDecimal(object v, int scale)
    {
        decimal m = v switch
        {
            long l => l,
            double x => (decimal)x,
            decimal d => d,
            bool b => b ? 1 : 0,
            _ => decimal.TryParse(Convert.ToString(v, Inv).Trim(), NumberStyles.Float, Inv, out var r) ? r
                 : throw new SqlError(8114, "Error converting data type nvarchar to numeric.")
        };
        return Math.Round(m, Math.Min(scale, 28), MidpointRounding.AwayFromZero);
    }

    public static string ToText(object v, string src = null, int style = -1)
    {
        var st = SqlType.Parse(src ?? "");
        switch (v)
        {
            case null or DBNull: return null;
            case string s when st.IsDate || (style >= 0 && !st.IsString):
                return TryDate(s, 0, out var d) && (st.IsDate || LooksLikeDate(s)) ? FormatDate(d, style < 0 ? (st.K == TK.Date ? 23 : 0) : style) : s;
            case string s: return s;
            case long l when st.K == TK.Decimal && st.S > 0: return ((decimal)l).ToString("F" + st.S, Inv);
            case long l: return l.ToString(Inv);
            case double x when st.K == TK.Decimal: return ((decimal)x).ToString("F" + st.S, Inv);
            // Here a double becomes plain decimal text with up to 15 decimals. SQL Server's CAST
            // of a float to varchar with style 0 gives at most 6 digits and switches to scientific
            // notation, as in 1.23457e+006.
            case double x: return x.ToString("0.###############", Inv);
            case decimal m: return m.ToString(Inv);
            case DateTime dt: return FormatDate(dt, style < 0 ? 0 : style);
            case bool b: return b ? "1" : "0";
            case byte[] bytes: return "0x" + Convert.ToHexString(bytes);
        }
        return Convert.ToString(v, Inv);
    }

    static bool LooksLikeDate(string s) => Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}");

    public static string FormatDate(DateTime d, int style)
    {
        string h12 = d.ToString("%h", Inv).PadLeft(2) + ":" + d.ToString("mm", Inv) + d.ToString("tt", Inv);
        string f(string fmt) => d.ToString(fmt, Inv);
        // Here an unknown style falls to yyyy-MM-dd HH:mm:ss.fff, while SQL Server rejects a style
        // it does not know with error 281.
        return style switch
        {
            0 or 100 => f("MMM") + " " + d.Day.ToString(Inv).PadLeft(2) + " " + f("yyyy") + " " + h12,
            1 => f("MM/dd/yy"), 101 => f("MM/dd/yyyy"), 2 => f("yy.MM.dd"), 102 => f("yyyy.MM.dd"),
            3 => f("dd/MM/yy"), 103 => f("dd/MM/yyyy"), 4 => f("dd.MM.yy"), 104 => f("dd.MM.yyyy"),
            5 => f("dd-MM-yy"), 105 => f("dd-MM-yyyy"), 6 => f("dd MMM yy"), 106 => f("dd MMM yyyy"),
            7 => f("MMM dd, yy"), 107 => f("MMM dd, yyyy"), 8 or 108 or 24 => f("HH:mm:ss"),
            9 or 109 => f("MMM") + " " + d.Day.ToString(Inv).PadLeft(2) + " " + f("yyyy h:mm:ss:ffftt"),
            10 => f("MM-dd-yy"), 110 => f("MM-dd-yyyy"), 11 => f("yy/MM/dd"), 111 => f("yyyy/MM/dd"),
            12 => f("yyMMdd"), 112 => f("yyyyMMdd"), 13 or 113 => f("dd MMM yyyy HH:mm:ss:fff"), 14 or 114 => f("HH:mm:ss:fff"),
            20 or 120 => f("yyyy-MM-dd HH:mm:ss"), 21 or 25 or 121 => f("yyyy-MM-dd HH:mm:ss.fff"), 23 => f("yyyy-MM-dd"),
            126 or 127 => d.Millisecond != 0 ? f("yyyy-MM-ddTHH:mm:ss.fff") : f("yyyy-MM-ddTHH:mm:ss"),
            22 => f("MM/dd/yy hh:mm:ss tt"),
            _ => f("yyyy-MM-dd HH:mm:ss.fff")
        };
    }

    // CAST / CONVERT: the value as SQLite stores the target type.
    public static object Convert2(string type, object v, string src, object style)
    {
        if (IsNull(v)) return null;
        var t = SqlType.Parse(type);
        int st = IsNull(style) ? -1 : (int)ToLong(style);
        if (t.IsNumeric && t.K != TK.Bit && SqlType.Parse(src ?? "").IsDate)   // a date as a number: days since 1900-01-01
        {
            double days = (ToDate(v) - Base).TotalDays;
            return t.K is TK.Float or TK.Real ? days : t.K == TK.Decimal ? Math.Round(days, t.S) : (object)(long)Math.Round(days, MidpointRounding.AwayFromZero);
        }
        switch (t.K)
        {
            case TK.TinyInt: case TK.SmallInt: case TK.Int: case TK.BigInt:
                if (v is string s0 && !long.TryParse(s0.Trim(), out _) && double.TryParse(s0.Trim(), NumberStyles.Float, Inv, out _))
                    throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{s0}' to data type {t.K.ToString().ToLowerInvariant()}.");
                return ToLong(v, t.K.ToString().ToLowerInvariant());
            case TK.Bit: return ToBit(v);
            // The decimal goes back to SQLite as a double, so digits beyond what a double holds
            // (about 15 to 17 significant) are lost, unlike SQL Server's exact decimal.
            case TK.Decimal: return (double)ToDecimal(v, t.S);
            case TK.Float: case TK.Real: return ToDouble(v);
            case TK.DateTime: case TK.DateTime2: return StoreDate(ToDate(v, st < 0 ? 0 : st, t.K));
            case TK.Date: return ToDate(v, st < 0 ? 0 : st).ToString("yyyy-MM-dd", Inv);
            case TK.String:
                {
                    string s = ToText(v, src, st);
                    int len = t.Max ? int.MaxValue : t.Len > 0 ? t.Len : 30;
                    return s.Length > len ? s.Substring(0, len) : t.Fixed ? s.PadRight(len) : s;
                }
            // Here a string always becomes UTF-16 bytes, two per character. SQL Server gives one
            // byte per character when the source is varchar and uses UTF-16 only for nvarchar.
            case TK.Binary: return v is string s2 ? Encoding.Unicode.GetBytes(s2) : v;
        }
        return v;
    }

    // A value from SQLite as the CLR value of the SQL Server type that the result column carries.
    public static object ToClr(object v, SqlType t)
    {
        if (IsNull(v)) return null;
        switch (t.K)
        {
            // The casts to byte and short wrap silently in C#, so 300 as tinyint comes out as 44,
            // where SQL Server raises an arithmetic overflow error. Only int is range-checked
            // here.
            case TK.TinyInt: return (byte)ToLong(v, "tinyint");
            case TK.SmallInt: return (short)ToLong(v, "smallint");
            case TK.Int:
                {
                    long l = ToLong(v);
                    if (l < int.MinValue || l > int.MaxValue) throw new SqlError(8115, "Arithmetic overflow error converting expression to data type int.");
                    return (int)l;
                }
            case TK.BigInt: return ToLong(v, "bigint");
            case TK.Bit: return ToBit(v) != 0;
            case TK.Decimal: return ToDecimal(v, t.S);
            case TK.Float: return ToDouble(v);
            case TK.Real: return (float)ToDouble(v);
            case TK.DateTime: case TK.Date: case TK.DateTime2: return ToDate(v);
            case TK.Binary: return v is byte[] b ? b : Encoding.Unicode.GetBytes(ToText(v));
            default:
                {
                    string s = ToText(v);
                    return t.Fixed && s.Length < t.Len ? s.PadRight(t.Len) : s;
                }
        }
    }

    // A parameter's or variable's CLR value as SQLite is given it.
    public static object ToStore(object v) => v switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        byte or short or int or long => Convert.ToInt64(v),
        decimal m => (double)m,
        float f => (double)f,
        DateTime d => StoreDate(d),
        Guid g => g.ToString().ToUpperInvariant(),
        _ => v
    };
}

static class Functions
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static bool N(object v) => Values.IsNull(v);
    static string S(object v) => Values.ToText(v);

    public static int CompareText(string a, string b) =>
        string.Compare(a?.TrimEnd(' '), b?.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);

    static readonly Dictionary<string, Regex> likeCache = new();

    static bool Like(string pattern, string value, string escape) => LikeRegex(pattern, escape, true).IsMatch(value);

    // PATINDEX('%pattern%', s): where the pattern between the % first matches, from 1; 0 if nowhere.
    static long PatIndex(string pattern, string value)
    {
        string inner = pattern;
        bool anyStart = inner.StartsWith('%'), anyEnd = inner.EndsWith('%') && inner.Length > 1;
        inner = inner.Substring(anyStart ? 1 : 0, inner.Length - (anyStart ? 1 : 0) - (anyEnd ? 1 : 0));
        var re = LikeRegex(inner, null, false);
        var m = re.Match(value);
        if (!m.Success || (!anyStart && m.Index != 0) || (!anyEnd && m.Index + m.Length != value.Length)) return 0;
        return m.Index + 1;
    }

    static Regex LikeRegex(string pattern, string escape, bool whole)
    {
        Regex re;
        string key = pattern + "\u0001" + escape + "\u0001" + whole;
        lock (likeCache)
            if (!likeCache.TryGetValue(key, out re))
            {
                var sb = new StringBuilder(whole ? "^" : "");
                for (int i = 0; i < pattern.Length; i++)
                {
                    char c = pattern[i];
                    if (escape != null && escape.Length > 0 && c == escape[0] && i + 1 < pattern.Length) { sb.Append(Regex.Escape(pattern[++i].ToString())); continue; }
                    if (c == '%') sb.Append(".*");
                    else if (c == '_') sb.Append('.');
                    else if (c == '[')
                    {
                        int e = pattern.IndexOf(']', i + 1);
                        if (e < 0) { sb.Append("\\["); continue; }
                        string set = pattern.Substring(i + 1, e - i - 1);
                        sb.Append('[').Append(set.StartsWith('^') ? "^" + set.Substring(1).Replace("\\", "\\\\") : set.Replace("\\", "\\\\")).Append(']');
                        i = e;
                    }
                    else sb.Append(Regex.Escape(c.ToString()));
                }
                re = new Regex(sb.Append(whole ? "$" : "").ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                likeCache[key] = re;
            }
        return re;
    }

    static long Part(string part, DateTime d) => part.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => d.Year,
        "quarter" or "qq" or "q" => (d.Month - 1) / 3 + 1,
        "month" or "mm" or "m" => d.Month,
        "dayofyear" or "dy" or "y" => d.DayOfYear,
        "day" or "dd" or "d" => d.Day,
        "week" or "wk" or "ww" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1,
        "weekday" or "dw" or "w" => (int)d.DayOfWeek + 1,
        "hour" or "hh" => d.Hour,
        "minute" or "mi" or "n" => d.Minute,
        "second" or "ss" or "s" => d.Second,
        "millisecond" or "ms" => d.Millisecond,
        "iso_week" or "isowk" or "isoww" => ISOWeek.GetWeekOfYear(d),
        _ => throw new SqlError(155, $"'{part}' is not a recognized datepart option.")
    };

    static DateTime Add(string part, long n, DateTime d) => part.ToLowerInvariant() switch
    {
        "year" or "yy" or "yyyy" => d.AddYears((int)n),
        "quarter" or "qq" or "q" => d.AddMonths((int)n * 3),
        "month" or "mm" or "m" => d.AddMonths((int)n),
        "dayofyear" or "dy" or "y" or "day" or "dd" or "d" or "weekday" or "dw" or "w" => d.AddDays(n),
        "week" or "wk" or "ww" => d.AddDays(7 * n),
        "hour" or "hh" => d.AddHours(n),
        "minute" or "mi" or "n" => d.AddMinutes(n),
        "second" or "ss" or "s" => d.AddSeconds(n),
        "millisecond" or "ms" => d.AddMilliseconds(n),
        _ => throw new SqlError(155, $"'{part}' is not a recognized dateadd option.")
    };

    static long Diff(string part, DateTime a, DateTime b)
    {
        switch (part.ToLowerInvariant())
        {
            case "year": case "yy": case "yyyy": return b.Year - a.Year;
            case "quarter": case "qq": case "q": return (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3);
            case "month": case "mm": case "m": return (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month);
            case "day": case "dd": case "d": case "dayofyear": case "dy": case "y": return (long)(b.Date - a.Date).TotalDays;
            case "week": case "wk": case "ww":
                return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
            case "hour": case "hh": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours);
            case "minute": case "mi": case "n": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes);
            case "second": case "ss": case "s": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds);
            case "millisecond": case "ms": return (long)(b - a).TotalMilliseconds;
        }
        throw new SqlError(155, $"'{part}' is not a recognized datediff option.");
    }

    static DateTime Trunc(DateTime d, long unit) => new(d.Ticks - d.Ticks % unit);

    /// <summary>
    /// Here the time is cut to whole milliseconds, while SQL Server's GETDATE returns a datetime,
    /// which keeps only steps of about 3 ms.
    /// </summary>
    static string Now() => Values.StoreDate(new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % TimeSpan.TicksPerMillisecond));

    public static void Register(SqliteConnection c)
    {
        c.CreateCollation("TSQL", CompareText);
        c.CreateFunction("getdate", () => Now(), false);
        c.CreateFunction("sysdatetime", () => Values.StoreDate(DateTime.Now), false);
        // Here the full 100 ns fraction is kept, though in SQL Server GETUTCDATE returns a
        // datetime with the same 3 ms accuracy as GETDATE.
        c.CreateFunction("getutcdate", () => Values.StoreDate(DateTime.UtcNow), false);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
        // OPENROWSET(BULK 'file', SINGLE_BLOB | SINGLE_CLOB | SINGLE_NCLOB): the file of the server's disk, whole
        c.CreateFunction("tsql_bulkfile", (string path, string format) =>
        {
            if (!File.Exists(path)) throw new SqlError(4860, $"Cannot bulk load. The file \"{path}\" does not exist.");
            return format.Equals("SINGLE_BLOB", StringComparison.OrdinalIgnoreCase) ? File.ReadAllBytes(path) : (object)File.ReadAllText(path);
        }, false);
        c.CreateFunction("tsql_store", (string kind, object v) =>
        {
            if (N(v)) return null;
            var k = Enum.Parse<TK>(kind);
            return k == TK.Bit ? Values.ToBit(v) : (object)Values.StoreDateChecked(v, k);
        }, true);
        // an nvarchar value compared with a number: converted as SQL Server converts it to the number's type
        c.CreateFunction("tsql_num", (object v, string type) =>
        {
            if (N(v) || v is long || v is double) return v;
            string s = S(v).Trim();
            if (s.Length == 0) return 0L;
            if (long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out var l)) return l;
            var t = SqlType.Parse(type);
            if (t.K is TK.TinyInt or TK.SmallInt or TK.Int or TK.BigInt)
                throw new SqlError(245, $"Conversion failed when converting the nvarchar value '{S(v)}' to data type {t}.");
            if (double.TryParse(s, NumberStyles.Float, Inv, out var d)) return d;
            throw new SqlError(8114, $"Error converting data type nvarchar to {(t.K == TK.Decimal ? "numeric" : t.ToString())}.");
        }, true);
        // a value written into a numeric column: one that SQLite kept as text is refused as SQL Server refuses it (Schema.Ddl)
        c.CreateFunction("tsql_isnum", (object v, string type) =>
        {
            if (v is not string s) return 1L;
            var t = SqlType.Parse(type);
            s = s.Trim();
            if (t.K == TK.Decimal ? decimal.TryParse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, Inv, out _)
                : t.K is TK.Float or TK.Real ? s.Length == 0 || double.TryParse(s, NumberStyles.Float, Inv, out _)
                : s.Length == 0 || long.TryParse(s, NumberStyles.AllowLeadingSign, Inv, out _)) return 1L;
            throw t.K is TK.Decimal or TK.Float or TK.Real
                ? new SqlError(8114, $"Error converting data type nvarchar to {(t.K == TK.Decimal ? "numeric" : "float")}.")
                : new SqlError(245, $"Conversion failed when converting the nvarchar value '{v}' to data type {t.K.ToString().ToLowerInvariant()}.");
        }, true);
        c.CreateFunction("tsql_conv", (string type, object v, string src, object style) => Values.Convert2(type, v, src, style), true);
        c.CreateFunction("tsql_tryconv", (string type, object v, string src, object style) =>
        {
            try { return Values.Convert2(type, v, src, style); } catch (SqlError) { return null; }
        }, true);
        c.CreateFunction("dateadd", (string part, object n, object d) => N(n) || N(d) ? null : Values.StoreDate(Add(part, Values.ToLong(n), Values.ToDate(d))), true);
        c.CreateFunction("tsql_adddays", (object d, object n) => N(n) || N(d) ? null : Values.StoreDate(Values.ToDate(d).AddDays(Values.ToDouble(n))), true);
        c.CreateFunction("datediff", (string part, object a, object b) => N(a) || N(b) ? (long?)null : Diff(part, Values.ToDate(a), Values.ToDate(b)), true);
        c.CreateFunction("datepart", (string part, object d) => N(d) ? (long?)null : Part(part, Values.ToDate(d)), true);
        c.CreateFunction("datename", (string part, object d) =>
        {
            if (N(d)) return null;
            var dt = Values.ToDate(d);
            string p = part.ToLowerInvariant();
            return p is "month" or "mm" or "m" ? dt.ToString("MMMM", Inv) : p is "weekday" or "dw" or "w" ? dt.ToString("dddd", Inv) : Part(part, dt).ToString(Inv);
        }, true);
        c.CreateFunction("year", (object d) => N(d) ? (long?)null : Values.ToDate(d).Year, true);
        c.CreateFunction("month", (object d) => N(d) ? (long?)null : Values.ToDate(d).Month, true);
        c.CreateFunction("day", (object d) => N(d) ? (long?)null : Values.ToDate(d).Day, true);
        c.CreateFunction("eomonth", (object d) =>
        {
            if (N(d)) return null;
            var dt = Values.ToDate(d);
            return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month)).ToString("yyyy-MM-dd", Inv);
        }, true);
        c.CreateFunction("eomonth", (object d, object n) =>
        {
            if (N(d)) return null;
            var dt = Values.ToDate(d).AddMonths((int)Values.ToLong(n));
            return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month)).ToString("yyyy-MM-dd", Inv);
        }, true);
        // An impossible part, such as month 13, makes new DateTime throw
        // ArgumentOutOfRangeException rather than a SqlError. SQL Server raises its own error that
        // the date cannot be constructed.
        c.CreateFunction("datefromparts", (object y, object m, object d) =>
            N(y) || N(m) || N(d) ? null : new DateTime((int)Values.ToLong(y), (int)Values.ToLong(m), (int)Values.ToLong(d)).ToString("yyyy-MM-dd", Inv), true);
        c.CreateFunction("tsql_len", (object v) => N(v) ? (long?)null : S(v).TrimEnd(' ').Length, true);
        // Every string counts two bytes per character, as nvarchar does, though SQL Server counts
        // one per character for varchar. Any value other than text, bytes or a double counts 4, so
        // a bigint gives 4 here against 8 in SQL Server.
        c.CreateFunction("tsql_datalength", (object v) => N(v) ? (long?)null : v is byte[] b ? b.Length : v is string s ? s.Length * 2 : v is double ? 8 : 4, true);
        c.CreateFunction("charindex", (object f, object s) => N(f) || N(s) ? (long?)null : S(s).IndexOf(S(f), StringComparison.OrdinalIgnoreCase) + 1, true);
        c.CreateFunction("charindex", (object f, object s, object start) =>
        {
            if (N(f) || N(s)) return (long?)null;
            string str = S(s);
            int st = Math.Max(0, (int)Values.ToLong(start) - 1);
            return st >= str.Length ? 0 : str.IndexOf(S(f), st, StringComparison.OrdinalIgnoreCase) + 1;
        }, true);
        // Here a negative length is clamped to 0 and gives an empty string, in LEFT and in RIGHT
        // below, while SQL Server raises an invalid length error for both.
        c.CreateFunction("tsql_left", (object s, object n) => N(s) || N(n) ? null : S(s).Substring(0, (int)Math.Min(Math.Max(0, Values.ToLong(n)), S(s).Length)), true);
        c.CreateFunction("tsql_right", (object s, object n) =>
        {
            if (N(s) || N(n)) return null;
            string str = S(s);
            int k = (int)Math.Min(Math.Max(0, Values.ToLong(n)), str.Length);
            return str.Substring(str.Length - k);
        }, true);
        c.CreateFunction("tsql_substring", (object s, object st, object len) =>
        {
            if (N(s) || N(st) || N(len)) return null;
            string str = S(s);
            long a = Values.ToLong(st), l = Values.ToLong(len);
            if (l < 0) throw new SqlError(537, "Invalid length parameter passed to the LEFT or SUBSTRING function.");
            long from = Math.Max(a, 1), to = Math.Min(a + l, str.Length + 1);
            return to <= from ? "" : str.Substring((int)from - 1, (int)(to - from));
        }, true);
        c.CreateFunction("tsql_upper", (object s) => N(s) ? null : S(s).ToUpperInvariant(), true);
        c.CreateFunction("tsql_lower", (object s) => N(s) ? null : S(s).ToLowerInvariant(), true);
        c.CreateFunction("tsql_replace", (object s, object f, object r) =>
            N(s) || N(f) || N(r) ? null : S(f).Length == 0 ? S(s) : Regex.Replace(S(s), Regex.Escape(S(f)), S(r).Replace("$", "$$"), RegexOptions.IgnoreCase), true);
        // Here any code becomes a .NET char, while SQL Server's CHAR returns NULL outside 0 to
        // 255.
        c.CreateFunction("tsql_char", (object n) => N(n) ? null : ((char)Values.ToLong(n)).ToString(), true);
        c.CreateFunction("space", (object n) => N(n) ? null : new string(' ', (int)Math.Max(0, Values.ToLong(n))), true);
        // Here a negative count gives an empty string, while SQL Server's REPLICATE returns NULL
        // for it.
        c.CreateFunction("replicate", (object s, object n) => N(s) || N(n) ? null : string.Concat(Enumerable.Repeat(S(s), (int)Math.Max(0, Values.ToLong(n)))), true);
        c.CreateFunction("reverse", (object s) => N(s) ? null : new string(S(s).Reverse().ToArray()), true);
        c.CreateFunction("stuff", (object s, object st, object len, object ins) =>
        {
            if (N(s) || N(st) || N(len)) return null;
            string str = S(s);
            int a = (int)Values.ToLong(st) - 1, l = (int)Values.ToLong(len);
            if (a < 0 || a > str.Length || l < 0) return null;
            return str.Substring(0, a) + (N(ins) ? "" : S(ins)) + str.Substring(Math.Min(str.Length, a + l));
        }, true);
        // SQL Server's QUOTENAME returns NULL for input longer than 128 characters; this one
        // quotes text of any length.
        c.CreateFunction("quotename", (object s) => N(s) ? null : "[" + S(s).Replace("]", "]]") + "]", true);
        // PadLeft only widens, so a number longer than the length comes back whole. SQL Server's
        // STR fills the result with asterisks instead, as in STR(12345678901), which gives ten
        // asterisks.
        c.CreateFunction("str", (object v) => N(v) ? null : Math.Round(Values.ToDouble(v), MidpointRounding.AwayFromZero).ToString("0", Inv).PadLeft(10), true);
        c.CreateFunction("str", (object v, object len) => N(v) ? null : Math.Round(Values.ToDouble(v), MidpointRounding.AwayFromZero).ToString("0", Inv).PadLeft((int)Values.ToLong(len)), true);
        c.CreateFunction("str", (object v, object len, object dec) =>
            N(v) ? null : Values.ToDouble(v).ToString("F" + Values.ToLong(dec), Inv).PadLeft((int)Values.ToLong(len)), true);
        c.CreateFunction("concat", (object[] a) => string.Concat(a.Select(x => N(x) ? "" : S(x))), true);
        // Currency signs are rejected here, so '$' gives 0, while SQL Server's ISNUMERIC returns 1
        // for it.
        c.CreateFunction("isnumeric", (object v) => N(v) ? 0L : v is long or double ? 1L : double.TryParse(S(v).Trim(), NumberStyles.Float | NumberStyles.AllowThousands, Inv, out _) ? 1L : 0L, true);
        c.CreateFunction("isdate", (object v) => !N(v) && Values.TryDate(v, 0, out var d) && d.Year >= 1753 && S(v).Trim().Length > 0 ? 1L : 0L, true);
        c.CreateFunction("format", (object v, string fmt) => Format(v, fmt, null), true);
        c.CreateFunction("format", (object v, string fmt, string culture) => Format(v, fmt, culture), true);
        c.CreateFunction("tsql_round", (object v, object n) => Round(v, n), true);
        c.CreateFunction("tsql_round", (object v, object n, object f) =>
        {
            if (N(v) || N(n)) return null;
            if (N(f) || Values.ToLong(f) == 0) return Round(v, n);
            double p = Math.Pow(10, Values.ToLong(n));
            return v is long ? (object)(long)(Math.Truncate(Values.ToDouble(v) * p) / p) : Math.Truncate(Values.ToDouble(v) * p) / p;
        }, true);
        c.CreateFunction("tsql_ceiling", (object v) => N(v) ? null : v is long ? v : Math.Ceiling(Values.ToDouble(v)), true);
        c.CreateFunction("tsql_floor", (object v) => N(v) ? null : v is long ? v : Math.Floor(Values.ToDouble(v)), true);
        c.CreateFunction("power", (object a, object b) => N(a) || N(b) ? (double?)null : Math.Pow(Values.ToDouble(a), Values.ToDouble(b)), true);
        // Here SQRT and LOG of a negative number return NaN, and LOG of 0 returns negative
        // infinity, where SQL Server raises an invalid floating point operation error.
        c.CreateFunction("sqrt", (object a) => N(a) ? (double?)null : Math.Sqrt(Values.ToDouble(a)), true);
        c.CreateFunction("square", (object a) => N(a) ? (double?)null : Values.ToDouble(a) * Values.ToDouble(a), true);
        c.CreateFunction("exp", (object a) => N(a) ? (double?)null : Math.Exp(Values.ToDouble(a)), true);
        c.CreateFunction("log", (object a) => N(a) ? (double?)null : Math.Log(Values.ToDouble(a)), true);
        c.CreateFunction("log10", (object a) => N(a) ? (double?)null : Math.Log10(Values.ToDouble(a)), true);
        c.CreateFunction("pi", () => Math.PI, true);
        c.CreateFunction("rand", () => Random.Shared.NextDouble(), false);
        c.CreateFunction("sign", (object a) => N(a) ? (long?)null : Math.Sign(Values.ToDouble(a)), true);
        c.CreateFunction("patindex", (object p, object v) => N(p) || N(v) ? (long?)null : PatIndex(S(p), S(v)), true);
        c.CreateFunction("like", (object p, object v) => N(p) || N(v) ? (long?)null : Like(S(p), S(v), null) ? 1 : 0, true);
        c.CreateFunction("like", (object p, object v, object e) => N(p) || N(v) ? (long?)null : Like(S(p), S(v), N(e) ? null : S(e)) ? 1 : 0, true);
    }

    static object Round(object v, object n)
    {
        if (N(v) || N(n)) return null;
        int d = (int)Values.ToLong(n);
        if (v is long l)
        {
            if (d >= 0) return l;
            double p = Math.Pow(10, -d);
            return (long)(Math.Round(l / p, MidpointRounding.AwayFromZero) * p);
        }
        double x = Values.ToDouble(v);
        return d >= 0 ? (double)Math.Round((decimal)x, Math.Min(d, 28), MidpointRounding.AwayFromZero) : Math.Round(x / Math.Pow(10, -d), MidpointRounding.AwayFromZero) * Math.Pow(10, -d);
    }

    static string Format(object v, string fmt, string culture)
    {
        if (N(v)) return null;
        var ci = Inv;
        // Here an unknown culture is ignored and the invariant culture is used, whereas SQL
        // Server's FORMAT raises an error for a culture that is not valid.
        try { if (culture != null) ci = CultureInfo.GetCultureInfo(culture); } catch (CultureNotFoundException) { }
        if (v is string s && Values.TryDate(s, 0, out var d) && System.Text.RegularExpressions.Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}")) return d.ToString(fmt, ci);
        if (v is long l) return l.ToString(fmt, ci);
        if (v is double x) return x.ToString(fmt, ci);
        // Any other value, such as text that is not a date, comes back as text with the format
        // ignored. SQL Server's FORMAT raises an error for an nvarchar argument.
        return S(v);
    }
}
