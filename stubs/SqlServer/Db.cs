// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Db.cs: the shared SQLite connection, T-SQL built-in functions registered in SQLite, value conversions.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

public sealed class QueryResult
{
    public string[] Names; public string[] DeclTypes; public List<object[]> Rows = new(); public int Changes; public bool IsQuery;
}

public sealed class Db
{
    public readonly SqliteConnection Conn;
    public readonly sqlite3 H;
    public readonly object Lock = new();
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public Db(string file)
    {
        Conn = new SqliteConnection("Data Source=" + (file ?? ":memory:"));
        Conn.Open();
        H = Conn.Handle;
        raw.sqlite3_db_config(H, raw.SQLITE_DBCONFIG_DQS_DML, 0, out int _);
        Conn.CreateCollation("TSQL", (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase));
        foreach (var (name, f) in Fn.All) Conn.CreateFunction<object>(name, args => Wrap(f(args)), false);
        Run("PRAGMA foreign_keys=OFF", null);
        Run("CREATE TABLE IF NOT EXISTS __procs (name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, src TEXT)", null);
        Run("CREATE TABLE IF NOT EXISTS __ident (name TEXT PRIMARY KEY COLLATE NOCASE, seed INTEGER)", null);
        // Every schema is reported as dbo, and DATA_TYPE holds the declared type text as SQLite
        // keeps it, length included, where SQL Server gives the bare type name.
        foreach (var v in new[] {
            "sysobjects AS SELECT ts_objid(name) id, name, xtype, xtype type, 1 uid, 0 parent_obj, '' crdate FROM (SELECT name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END xtype FROM sqlite_master WHERE type IN ('table','view') UNION ALL SELECT name, kind FROM __procs)",
            "[sys.objects] AS SELECT id object_id, name, type, 1 schema_id FROM sysobjects",
            "[sys.tables] AS SELECT id object_id, name FROM sysobjects WHERE type='U'",
            "[sys.views] AS SELECT id object_id, name FROM sysobjects WHERE type='V'",
            "[sys.procedures] AS SELECT id object_id, name FROM sysobjects WHERE type='P'",
            "syscolumns AS SELECT ts_objid(m.name) id, p.name name, p.cid+1 colid, p.type type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table','view')",
            "[sys.columns] AS SELECT id object_id, name, colid column_id FROM syscolumns",
            "[INFORMATION_SCHEMA.TABLES] AS SELECT 'ERP' TABLE_CATALOG, 'dbo' TABLE_SCHEMA, name TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END TABLE_TYPE FROM sqlite_master WHERE type IN ('table','view')",
            "[INFORMATION_SCHEMA.COLUMNS] AS SELECT 'dbo' TABLE_SCHEMA, m.name TABLE_NAME, p.name COLUMN_NAME, p.cid+1 ORDINAL_POSITION, p.type DATA_TYPE FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table','view')" })
            Run("CREATE VIEW IF NOT EXISTS " + v, null);
    }

    static object Wrap(object o) => o switch { null => DBNull.Value, bool b => b ? 1L : 0L, int i => (long)i, decimal d => (double)d, DateTime dt => Fn.FormatDate(dt), _ => o };

    /// Runs one or more SQLite statements; returns the last statement's result. Parameters are named :pN.
    public QueryResult Run(string sql, List<object> ps)
    {
        QueryResult res = null;
        string rest = sql;
        while (!string.IsNullOrWhiteSpace(rest))
        {
            int rc = raw.sqlite3_prepare_v2(H, rest, out sqlite3_stmt st, out string tail);
            if (rc != raw.SQLITE_OK) throw Map(raw.sqlite3_errmsg(H).utf8_to_string());
            rest = tail;
            if (st == null || st.IsInvalid) continue;
            using (st)
            {
                var r = new QueryResult();
                int np = raw.sqlite3_bind_parameter_count(st);
                for (int i = 1; i <= np; i++)
                {
                    string pn = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                    object v = ps != null && pn != null && pn.StartsWith(":p") ? ps[int.Parse(pn[2..])] : null;
                    Bind(st, i, v);
                }
                int nc = raw.sqlite3_column_count(st);
                r.IsQuery = nc > 0 && raw.sqlite3_stmt_readonly(st) != 0 || nc > 0;
                r.Names = new string[nc]; r.DeclTypes = new string[nc];
                for (int i = 0; i < nc; i++)
                {
                    r.Names[i] = raw.sqlite3_column_name(st, i).utf8_to_string();
                    r.DeclTypes[i] = raw.sqlite3_column_decltype(st, i).utf8_to_string();
                }
                while (true)
                {
                    rc = raw.sqlite3_step(st);
                    if (rc == raw.SQLITE_DONE) break;
                    if (rc != raw.SQLITE_ROW) throw Map(raw.sqlite3_errmsg(H).utf8_to_string());
                    var row = new object[nc];
                    for (int i = 0; i < nc; i++)
                        row[i] = raw.sqlite3_column_type(st, i) switch
                        {
                            raw.SQLITE_INTEGER => raw.sqlite3_column_int64(st, i),
                            raw.SQLITE_FLOAT => raw.sqlite3_column_double(st, i),
                            raw.SQLITE_TEXT => raw.sqlite3_column_text(st, i).utf8_to_string(),
                            raw.SQLITE_BLOB => raw.sqlite3_column_blob(st, i).ToArray(),
                            _ => null
                        };
                    r.Rows.Add(row);
                }
                r.Changes = raw.sqlite3_stmt_readonly(st) != 0 ? 0 : raw.sqlite3_changes(H);
                res = r;
            }
        }
        return res ?? new QueryResult { Names = Array.Empty<string>(), DeclTypes = Array.Empty<string>() };
    }

    public long LastRowId => raw.sqlite3_last_insert_rowid(H);

    static void Bind(sqlite3_stmt st, int i, object v)
    {
        switch (v)
        {
            case null: case DBNull: raw.sqlite3_bind_null(st, i); break;
            case long l: raw.sqlite3_bind_int64(st, i, l); break;
            case int n: raw.sqlite3_bind_int64(st, i, n); break;
            case bool b: raw.sqlite3_bind_int64(st, i, b ? 1 : 0); break;
            case double d: raw.sqlite3_bind_double(st, i, d); break;
            case decimal m: raw.sqlite3_bind_double(st, i, (double)m); break;
            case byte[] bl: raw.sqlite3_bind_blob(st, i, bl); break;
            case DateTime dt: raw.sqlite3_bind_text(st, i, Fn.FormatDate(dt)); break;
            default: raw.sqlite3_bind_text(st, i, Convert.ToString(v, Inv)); break;
        }
    }

    public static SqlError Map(string m)
    {
        string Arg(string p) => m.Substring(p.Length).Trim();
        if (m.StartsWith("no such table: ")) return new SqlError($"Invalid object name '{Arg("no such table: ").Replace("main.", "")}'.", 208);
        if (m.StartsWith("no such column: ")) return new SqlError($"Invalid column name '{Arg("no such column: ")}'.", 207);
        if (m.StartsWith("no such function: ")) return new SqlError($"'{Arg("no such function: ")}' is not a recognized built-in function name.", 195);
        if (m.StartsWith("UNIQUE constraint failed: ")) return new SqlError($"Violation of PRIMARY KEY constraint. Cannot insert duplicate key ({Arg("UNIQUE constraint failed: ")}).", 2627, 14);
        if (m.StartsWith("NOT NULL constraint failed: ")) { var c = Arg("NOT NULL constraint failed: ").Split('.'); return new SqlError($"Cannot insert the value NULL into column '{c[^1]}', table '{c[0]}'; column does not allow nulls. INSERT fails.", 515); }
        if (m.StartsWith("near \"") && m.EndsWith("syntax error")) return new SqlError($"Incorrect syntax near '{m.Substring(6, m.IndexOf('"', 6) - 6)}'.", 102, 15);
        if (m.StartsWith(Fn.OutOfRange)) return new SqlError(Fn.OutOfRange, 242);
        if (m.Contains("already exists")) return new SqlError("There is already an object named " + m.Replace("already exists", "in the database.").Replace("table ", "").Replace("view ", ""), 2714);
        return new SqlError(m, 50000);
    }

    public List<(string name, string type, bool pk)> Columns(string table)
    {
        var r = Run("SELECT name, type, pk FROM pragma_table_info(:p0)", new List<object> { table });
        return r.Rows.Select(x => ((string)x[0], (string)x[1] ?? "", Convert.ToInt64(x[2]) > 0)).ToList();
    }

    public bool TableExists(string name, bool viewOk = true) =>
        Run("SELECT 1 FROM sqlite_master WHERE type IN ('table'" + (viewOk ? ",'view'" : "") + ") AND name=:p0 COLLATE NOCASE UNION ALL SELECT 1 FROM sqlite_temp_master WHERE type='table' AND name=:p0 COLLATE NOCASE", new List<object> { name }).Rows.Count > 0;

    /// Normalising triggers: T-SQL converts '' / 'True' / date text on insert into typed columns.
    public void MakeTriggers(string table, bool temp)
    {
        string q = "[" + table + "]";
        foreach (var s in new[] { "i", "u" }) Run($"DROP TRIGGER IF EXISTS [{table}__norm_{s}]", null);
        var sets = new List<string>(); var whens = new List<string>();
        foreach (var (name, type, _) in Columns(table))
        {
            char k = Fn.TypeClass(type);
            if (k == 's' || k == 'x' || type.Equals("integer", StringComparison.OrdinalIgnoreCase)) continue;
            string c = "[" + name + "]";
            sets.Add($"{c}=ts_norm('{k}',{c})");
            whens.Add(k == 'd' ? $"(typeof(NEW.{c})='text' AND (NEW.{c} NOT GLOB '[12][0-9][0-9][0-9]-[01][0-9]-[0-3][0-9]*' OR NEW.{c} < '1753'))" : $"typeof(NEW.{c})='text'");
        }
        if (sets.Count == 0) return;
        string body = $"FOR EACH ROW WHEN {string.Join(" OR ", whens)} BEGIN UPDATE {q} SET {string.Join(",", sets)} WHERE rowid=NEW.rowid; END";
        Run($"CREATE {(temp ? "TEMP " : "")}TRIGGER [{table}__norm_i] AFTER INSERT ON {q} {body}", null);
        Run($"CREATE {(temp ? "TEMP " : "")}TRIGGER [{table}__norm_u] AFTER UPDATE ON {q} {body}", null);
    }
}

/// T-SQL built-in functions (registered in SQLite as ts_*) and conversions.
public static class Fn
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    /// <summary>
    /// In this table RAND ignores a seed and EOMONTH ignores its month offset. GETDATE and
    /// GETUTCDATE drop milliseconds. DATALENGTH counts two bytes per character for every string and
    /// 8 for any non-text value. STR pads but never fills with asterisks when the number is too
    /// wide, and ISDATE('') gives 1. SQL Server honours the seed and offset, keeps milliseconds,
    /// counts varchar in single bytes and an int as 4, returns asterisks on STR overflow and gives
    /// 0 for ISDATE('').
    /// </summary>
    public static readonly List<(string, Func<object[], object>)> All = new()
    {
        ("ts_add", a => Add(a[0], a[1])),
        ("ts_getdate", a => FormatDate(DateTime.Now, true)),
        ("ts_getutcdate", a => FormatDate(DateTime.UtcNow, true)),
        ("ts_newid", a => Guid.NewGuid().ToString().ToUpperInvariant()),
        ("ts_len", a => N(a[0]) ? null : (long)Str(a[0]).TrimEnd(' ').Length),
        ("ts_datalength", a => N(a[0]) ? null : a[0] is byte[] b ? b.Length : a[0] is string s ? (long)s.Length * 2 : 8L),
        ("ts_left", a => N(a[0]) || N(a[1]) ? null : Left(Str(a[0]), (int)ToLong(a[1]))),
        ("ts_right", a => N(a[0]) || N(a[1]) ? null : Right(Str(a[0]), (int)ToLong(a[1]))),
        ("ts_charindex", a => N(a[0]) || N(a[1]) ? null : (long)(Str(a[1]).IndexOf(Str(a[0]), Math.Max(0, (a.Length > 2 && !N(a[2]) ? (int)ToLong(a[2]) : 1) - 1) is int st && st <= Str(a[1]).Length ? st : Str(a[1]).Length, StringComparison.OrdinalIgnoreCase) + 1)),
        ("ts_patindex", a => N(a[0]) || N(a[1]) ? null : PatIndex(Str(a[0]), Str(a[1]))),
        ("ts_replicate", a => N(a[0]) || N(a[1]) ? null : string.Concat(Enumerable.Repeat(Str(a[0]), Math.Max(0, (int)ToLong(a[1]))))),
        ("ts_space", a => N(a[0]) ? null : new string(' ', Math.Max(0, (int)ToLong(a[0])))),
        ("ts_reverse", a => N(a[0]) ? null : new string(Str(a[0]).Reverse().ToArray())),
        ("ts_stuff", a => { if (N(a[0])) return null; var s = Str(a[0]); int st = (int)ToLong(a[1]) - 1, l = (int)ToLong(a[2]); if (st < 0 || st > s.Length) return null; return s.Substring(0, st) + Str(a[3]) + s.Substring(Math.Min(s.Length, st + l)); }),
        ("ts_str", a => N(a[0]) ? null : ToDouble(a[0]).ToString("F" + (a.Length > 2 ? ToLong(a[2]) : 0), Inv).PadLeft(a.Length > 1 ? (int)ToLong(a[1]) : 10)),
        ("ts_isnumeric", a => !N(a[0]) && (a[0] is long || a[0] is double || double.TryParse(Str(a[0]), NumberStyles.Float, Inv, out _)) ? 1L : 0L),
        ("ts_isdate", a => !N(a[0]) && ParseDate(Str(a[0])) != null ? 1L : 0L),
        ("ts_floor", a => N(a[0]) ? null : a[0] is long ? a[0] : Math.Floor(ToDouble(a[0]))),
        ("ts_ceiling", a => N(a[0]) ? null : a[0] is long ? a[0] : Math.Ceiling(ToDouble(a[0]))),
        ("ts_power", a => N(a[0]) || N(a[1]) ? null : Math.Pow(ToDouble(a[0]), ToDouble(a[1]))),
        ("ts_sqrt", a => N(a[0]) ? null : Math.Sqrt(ToDouble(a[0]))),
        ("ts_round", a => { if (N(a[0])) return null; int d = a.Length > 1 ? (int)ToLong(a[1]) : 0; double v = ToDouble(a[0]), f = Math.Pow(10, d); double r = a.Length > 2 && ToLong(a[2]) != 0 ? Math.Truncate(v * f) / f : Math.Round(v * f, MidpointRounding.AwayFromZero) / f; return a[0] is long && d >= 0 ? a[0] : r; }),
        ("ts_rand", a => Random.Shared.NextDouble()),
        ("ts_datediff", a => N(a[1]) || N(a[2]) ? null : DateDiff(Str(a[0]), ToDate(a[1]), ToDate(a[2]))),
        ("ts_dateadd", a => N(a[1]) || N(a[2]) ? null : FormatDate(DateAdd(Str(a[0]), ToLong(a[1]), ToDate(a[2])))),
        ("ts_datepart", a => N(a[1]) ? null : DatePart(Str(a[0]), ToDate(a[1]))),
        ("ts_datename", a => N(a[1]) ? null : Str(a[0]).ToLowerInvariant() is "month" or "mm" or "m" ? ToDate(a[1]).ToString("MMMM", Inv) : Str(a[0]).ToLowerInvariant() is "weekday" or "dw" ? ToDate(a[1]).DayOfWeek.ToString() : Str(DatePart(Str(a[0]), ToDate(a[1])))),
        ("ts_eomonth", a => N(a[0]) ? null : FormatDate(new DateTime(ToDate(a[0]).Year, ToDate(a[0]).Month, 1).AddMonths(1).AddDays(-1))),
        ("ts_convert", a => Convert_(Str(a[0]), a[1], a.Length > 2 && !N(a[2]) ? (int)ToLong(a[2]) : -1, false)),
        ("ts_tryconvert", a => { try { return Convert_(Str(a[0]), a[1], a.Length > 2 && !N(a[2]) ? (int)ToLong(a[2]) : -1, false); } catch { return null; } }),
        ("ts_norm", a => Norm(Str(a[0])[0], a[1])),
        ("ts_objid", a => N(a[0]) ? null : ObjId(Str(a[0]))),
        ("ts_quotename", a => N(a[0]) ? null : "[" + Str(a[0]).Replace("]", "]]") + "]"),
    };

    static bool N(object o) => o == null || o is DBNull;
    public static string Str(object o) => o switch
    {
        null or DBNull => null, string s => s, double d => FormatDouble(d), byte[] b => Encoding.Unicode.GetString(b), _ => Convert.ToString(o, Inv)
    };
    public static string FormatDouble(double d) => Math.Abs(d) < 1e15 && Math.Abs(d) > 1e-6 || d == 0 ? d.ToString("0.##########", Inv) : d.ToString("R", Inv);
    static string Left(string s, int n) => n <= 0 ? "" : n >= s.Length ? s : s[..n];
    static string Right(string s, int n) => n <= 0 ? "" : n >= s.Length ? s : s[^n..];
    /// <summary>
    /// Ids are a hash of the upper-cased name, so a name keeps its id across drops and recreations,
    /// unlike SQL Server, which assigns a new object_id on creation.
    /// </summary>
    public static long ObjId(string name) { uint h = 2166136261; foreach (char c in name.ToUpperInvariant()) h = (h ^ c) * 16777619; return (long)(h & 0x3FFFFFFF) + 1000; }

    static object PatIndex(string pat, string s)
    {
        // Stripping the % signs and dropping the ^ anchor lets a pattern match anywhere.
        // PATINDEX('ab%', 'xab') therefore gives 2 here, where SQL Server gives 0 because a
        // pattern without a leading % must match at the start.
        var re = "^" + System.Text.RegularExpressions.Regex.Escape(pat.Trim('%')).Replace("_", ".").Replace(@"\[", "[");
        var m = System.Text.RegularExpressions.Regex.Match(s, re.Substring(1), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        return m.Success ? (long)m.Index + 1 : 0L;
    }

    public static long ToLong(object o) => o switch
    {
        null or DBNull => 0, long l => l, int i => i, double d => (long)d, bool b => b ? 1 : 0,
        _ => TryNum(Str(o), out double v) ? (long)v : throw new SqlError($"Conversion failed when converting the varchar value '{o}' to data type int.", 245)
    };
    public static double ToDouble(object o) => o switch
    {
        null or DBNull => 0, long l => l, double d => d, int i => i,
        _ => TryNum(Str(o), out double v) ? v : throw new SqlError($"Error converting data type varchar to numeric ('{o}').", 8114)
    };
    public static bool TryNum(string s, out double v)
    {
        s = s?.Trim() ?? "";
        if (s == "") { v = 0; return true; }
        return double.TryParse(s, NumberStyles.Float, Inv, out v);
    }

    static object Add(object a, object b)
    {
        if (N(a) || N(b)) return null;
        if (a is string sa && b is string sb) return sa + sb;
        if (a is byte[] || b is byte[]) return Str(a) + Str(b);
        // A non-numeric string plus a number concatenates here, so 'abc' + 1 gives 'abc1', where
        // SQL Server raises a conversion error; a date-like string plus n adds n days, as datetime
        // + n does.
        if (a is string s1 && !TryNum(s1, out _)) { var d = ParseDate(s1); if (d != null) return FormatDate(d.Value.AddDays(ToDouble(b))); return s1 + Str(b); }
        if (b is string s2 && !TryNum(s2, out _)) return Str(a) + s2;
        if (a is long la && b is long lb) return la + lb;
        if (a is string || b is string) { double r = ToDouble(a) + ToDouble(b); return r == Math.Floor(r) && Math.Abs(r) < 1e15 && (a is long || b is long) ? (object)(long)r : r; }
        return ToDouble(a) + ToDouble(b);
    }

    // ---- dates ----
    static readonly string[] DateFormats = {
        "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss",
        "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d", "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "yyyyMMdd", "yyyyMMdd H:m:s", "yyyy.M.d",
        "M/d/yyyy h:m:s tt", "M/d/yyyy H:m:s", "M/d/yyyy h:m tt", "M/d/yyyy H:m", "M/d/yyyy", "MMM d yyyy h:mmtt", "MMM d yyyy", "yyyy年M月d日", "yyyy-MM" };
    public static DateTime? ParseDate(string s)
    {
        if (s == null) return null;
        s = s.Trim();
        if (s == "") return new DateTime(1900, 1, 1);
        if (DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
        if (DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
        return null;
    }
    public static DateTime ToDate(object o) => o switch
    {
        DateTime d => d, long l => new DateTime(1900, 1, 1).AddDays(l), double x => new DateTime(1900, 1, 1).AddDays(x),
        _ => ParseDate(Str(o)) ?? throw new SqlError("Conversion failed when converting date and/or time from character string.", 241)
    };
    /// datetime takes 1753-01-01 … 9999-12-31: SQL Server refuses other dates with error 242.
    public const string OutOfRange = "The conversion of a varchar data type to a datetime data type resulted in an out-of-range value.";
    static DateTime InRange(DateTime d) => d.Year >= 1753 ? d : throw new SqlError(OutOfRange, 242);
    /// Dates are stored as text: 'yyyy-MM-dd' at midnight, else 'yyyy-MM-dd HH:mm:ss[.fff]'.
    public static string FormatDate(DateTime d, bool full = false) =>
        d.TimeOfDay == TimeSpan.Zero && !full ? d.ToString("yyyy-MM-dd", Inv) : d.Millisecond == 0 || full ? d.ToString("yyyy-MM-dd HH:mm:ss", Inv) : d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

    /// <summary>
    /// Unknown names pass through unchanged. The switches below then treat them as milliseconds in
    /// DATEDIFF and DATEPART, or as days in DATEADD, where SQL Server rejects an unrecognised date
    /// part.
    /// </summary>
    static string Part(string p) => p.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month", "dy" or "y" or "dayofyear" => "dayofyear",
        "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week", "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond", var x => x
    };
    static long DateDiff(string p, DateTime a, DateTime b) => Part(p) switch
    {
        "year" => b.Year - a.Year, "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3, "month" => (b.Year - a.Year) * 12 + b.Month - a.Month,
        "day" or "dayofyear" or "weekday" => (long)(b.Date - a.Date).TotalDays, "week" => (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
        "hour" => (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour,
        "minute" => (Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute,
        "second" => (Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond,
        _ => (long)(b - a).TotalMilliseconds
    };
    static long Trunc(DateTime d, long unit) => d.Ticks / unit * unit;
    static DateTime DateAdd(string p, long n, DateTime d) => Part(p) switch
    {
        "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n), "week" => d.AddDays(n * 7),
        "hour" => d.AddHours(n), "minute" => d.AddMinutes(n), "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n), _ => d.AddDays(n)
    };
    static long DatePart(string p, DateTime d) => Part(p) switch
    {
        "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, _ => d.Millisecond
    };

    /// Type class of a T-SQL type name: i=integer, n=numeric, f=float, b=bit, d=date/time, s=string, x=binary/other.
    public static char TypeClass(string type)
    {
        var t = BaseType(type);
        return t switch
        {
            "int" or "integer" or "bigint" or "smallint" or "tinyint" => 'i',
            "decimal" or "numeric" or "money" or "smallmoney" => 'n', "float" or "real" or "double" => 'f', "bit" => 'b',
            "datetime" or "date" or "smalldatetime" or "datetime2" or "datetimeoffset" => 'd',
            "image" or "varbinary" or "binary" or "blob" or "timestamp" or "rowversion" => 'x',
            _ => 's'
        };
    }
    /// First word of a type name: "decimal real(18,2)" -> "decimal" (the stand-in adds "real"/"text" to steer SQLite's column affinity).
    public static string BaseType(string type)
    {
        var t = (type ?? "").ToLowerInvariant().Trim(); int p = t.IndexOfAny(new[] { '(', ' ' });
        return p >= 0 ? t[..p] : t;
    }
    static (string baseT, int len, int scale) ParseType(string type)
    {
        var t = type.ToLowerInvariant().Replace(" ", ""); int p = t.IndexOf('(');
        if (p < 0) return (BaseType(t), -1, -1);
        var args = t[(p + 1)..].TrimEnd(')').Split(',');
        int len = args[0] == "max" ? int.MaxValue : int.TryParse(args[0], out var l) ? l : -1;
        int sc = args.Length > 1 && int.TryParse(args[1], out var s) ? s : -1;
        return (BaseType(t[..p]), len, sc);
    }

    static object Norm(char k, object v)
    {
        if (v is not string s) return v;
        try
        {
            switch (k)
            {
                case 'i': return s.Trim().ToLowerInvariant() is "true" ? 1L : s.Trim().ToLowerInvariant() is "false" ? 0L : TryNum(s, out var d1) ? (object)(long)d1 : s;
                case 'n': case 'f': if (TryNum(s, out var d2)) return d2 == Math.Floor(d2) && Math.Abs(d2) < 1e15 ? (object)(long)d2 : d2; return s;
                case 'b': return s.Trim().ToLowerInvariant() switch { "true" or "1" or "y" => 1L, "false" or "0" or "" or "n" => 0L, _ => TryNum(s, out var d3) ? (d3 != 0 ? 1L : 0L) : s };
                case 'd': var dt = ParseDate(s); return dt == null ? s : FormatDate(InRange(dt.Value));
            }
        }
        catch (SqlError) { throw; }
        catch { }
        return v;
    }

    /// Value conversion to a T-SQL type (CONVERT/CAST, variable assignment).
    public static object Convert_(string type, object v, int style, bool assign)
    {
        if (N(v)) return null;
        var (bt, len, scale) = ParseType(type);
        switch (TypeClass(bt))
        {
            case 'i':
                if (v is string si && si.Trim().ToLowerInvariant() is "true" or "false") return si.Trim().ToLowerInvariant() == "true" ? 1L : 0L;
                if (v is string si2 && !TryNum(si2, out _) && ParseDate(si2) is DateTime dd) return (long)(dd - new DateTime(1900, 1, 1)).TotalDays;
                return ToLong(v);
            case 'n':
                // Decimal and money results are doubles here, so they carry binary floating-point
                // error where SQL Server keeps exact decimals.
                double n = ToDouble(v);
                if (bt is "money" or "smallmoney") scale = 4;
                if (scale < 0) scale = bt is "decimal" or "numeric" ? 0 : 4;
                n = Math.Round(n, Math.Min(scale, 15), MidpointRounding.AwayFromZero);
                return n;
            case 'f': return ToDouble(v);
            case 'b': return v is string sb ? (sb.Trim().ToLowerInvariant() is "true" ? 1L : sb.Trim().ToLowerInvariant() is "false" ? 0L : ToLong(v) != 0 ? 1L : 0L) : ToDouble(v) != 0 ? 1L : 0L;
            case 'd':
                var d = ToDate(v);
                if (bt is "datetime" or "smalldatetime") InRange(d);
                return bt == "date" ? d.ToString("yyyy-MM-dd", Inv) : FormatDate(d);
            case 'x': return v is byte[] ? v : Encoding.Unicode.GetBytes(Str(v));
        }
        string s;
        if (v is string sv && style >= 0 && !TryNum(sv, out _) && ParseDate(sv) is DateTime dt)
        {
            string f = style switch
            {
                120 or 20 => "yyyy-MM-dd HH:mm:ss", 121 or 21 or 25 => "yyyy-MM-dd HH:mm:ss.fff", 23 => "yyyy-MM-dd", 112 => "yyyyMMdd", 12 => "yyMMdd", 111 => "yyyy/MM/dd", 11 => "yy/MM/dd",
                102 => "yyyy.MM.dd", 2 => "yy.MM.dd", 108 or 8 or 24 => "HH:mm:ss", 101 => "MM/dd/yyyy", 1 => "MM/dd/yy", 103 => "dd/MM/yyyy", 3 => "dd/MM/yy", 104 => "dd.MM.yyyy",
                105 => "dd-MM-yyyy", 110 => "MM-dd-yyyy", 126 or 127 => "yyyy-MM-ddTHH:mm:ss.fff", 114 => "HH:mm:ss:fff", _ => "yyyy-MM-dd HH:mm:ss"
            };
            s = dt.ToString(f, Inv);
        }
        else s = Str(v);
        if (bt is "uniqueidentifier") return s;
        if (len < 0 && !assign && bt is "varchar" or "nvarchar" or "char" or "nchar") len = 30;
        if (len < 0 && assign && bt is "varchar" or "nvarchar" or "char" or "nchar") len = 1;
        if (len > 0 && s.Length > len) s = s[..len];
        return s;
    }
}
