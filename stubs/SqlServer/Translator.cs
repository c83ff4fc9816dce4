// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Translator.cs: translates T-SQL expressions / DML token ranges into SQLite SQL.
using System.Text;

namespace SqlServerStandIn;

public enum VK { Unk, Str, Num }

public interface ITransEnv
{
    Var GetVar(string name);          // throws if undeclared
    object SysVar(string name);       // @@identity ...
    object ObjectId(string name);     // null if missing
    string TempName(string name);     // #t / @t table name in SQLite
    bool IsUdf(string name);
}

public sealed class Translator
{
    readonly List<Token> T; readonly ITransEnv Env;
    public readonly List<object> Params;
    public Translator(List<Token> toks, ITransEnv env, List<object> ps = null) { T = toks; Env = env; Params = ps ?? new List<object>(); }

    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase) {
        "SELECT","FROM","WHERE","AND","OR","NOT","IN","IS","LIKE","BETWEEN","AS","ON","JOIN","INNER","LEFT","RIGHT","OUTER","FULL","CROSS",
        "GROUP","BY","ORDER","HAVING","UNION","ALL","DISTINCT","INTO","VALUES","UPDATE","SET","DELETE","INSERT","ASC","DESC","WHEN","THEN","ELSE","END",
        "ESCAPE","OVER","PARTITION","EXCEPT","INTERSECT","WITH","TOP","PERCENT","TABLE","VIEW","CREATE","DROP","IF","EXISTS","OFFSET","ROWS","FETCH","NEXT","ONLY","ROW",
        "PRIMARY","KEY","DEFAULT","UNIQUE","REFERENCES","CHECK","CONSTRAINT","FOREIGN","INDEX","RECURSIVE","TEMP","ANY","SOME","COLLATE","UNBOUNDED","PRECEDING","FOLLOWING","CURRENT","RANGE" };
    static readonly HashSet<string> SqliteReserved = new(StringComparer.OrdinalIgnoreCase) {
        "ABORT","ACTION","ADD","AFTER","ALL","ALTER","ALWAYS","ANALYZE","AND","AS","ASC","ATTACH","AUTOINCREMENT","BEFORE","BEGIN","BETWEEN","BY","CASCADE","CASE","CAST","CHECK",
        "COLLATE","COLUMN","COMMIT","CONFLICT","CONSTRAINT","CREATE","CROSS","CURRENT","CURRENT_DATE","CURRENT_TIME","CURRENT_TIMESTAMP","DATABASE","DEFAULT","DEFERRABLE","DEFERRED",
        "DELETE","DESC","DETACH","DISTINCT","DO","DROP","EACH","ELSE","END","ESCAPE","EXCEPT","EXCLUDE","EXCLUSIVE","EXISTS","EXPLAIN","FAIL","FILTER","FIRST","FOLLOWING","FOR",
        "FOREIGN","FROM","FULL","GENERATED","GLOB","GROUP","GROUPS","HAVING","IF","IGNORE","IMMEDIATE","IN","INDEX","INDEXED","INITIALLY","INNER","INSERT","INSTEAD","INTERSECT",
        "INTO","IS","ISNULL","JOIN","KEY","LAST","LEFT","LIKE","LIMIT","MATCH","MATERIALIZED","NATURAL","NO","NOT","NOTHING","NOTNULL","NULL","NULLS","OF","OFFSET","ON","OR",
        "ORDER","OTHERS","OUTER","OVER","PARTITION","PLAN","PRAGMA","PRECEDING","PRIMARY","QUERY","RAISE","RANGE","RECURSIVE","REFERENCES","REGEXP","REINDEX","RELEASE","RENAME",
        "REPLACE","RESTRICT","RETURNING","RIGHT","ROLLBACK","ROW","ROWS","SAVEPOINT","SELECT","SET","TABLE","TEMP","TEMPORARY","THEN","TIES","TO","TRANSACTION","TRIGGER",
        "UNBOUNDED","UNION","UNIQUE","UPDATE","USING","VACUUM","VALUES","VIEW","VIRTUAL","WHEN","WHERE","WINDOW","WITH","WITHOUT","TYPE","NAME","STATUS" };
    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase) { "NOLOCK", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK", "READCOMMITTED", "READUNCOMMITTED", "SERIALIZABLE", "NOWAIT", "INDEX", "FORCESEEK" };

    public static string Q(string name) =>
        name.Length == 0 ? "[]" : name.All(c => c < 128 && (char.IsLetterOrDigit(c) || c == '_')) && !SqliteReserved.Contains(name) && !char.IsDigit(name[0]) ? name : "[" + name.Replace("]", "") + "]";

    public int Match(int i)   // index of the ')' matching '(' at i
    {
        int d = 0;
        for (int j = i; j < T.Count; j++)
        {
            if (T[j].IsOp("(")) d++;
            else if (T[j].IsOp(")")) { d--; if (d == 0) return j; }
            if (T[j].Kind == TK.End) break;
        }
        throw new SqlError("Incorrect syntax near '('.", 102);
    }
    string P(object v) { Params.Add(v); return ":p" + (Params.Count - 1); }
    public static bool IsKw(Token t) => t.Kind == TK.Ident && !t.Quoted && Keywords.Contains(t.Text);

    /// Translates the tokens [s, e) (any SQL fragment).
    public string Seq(int s, int e)
    {
        var sb = new StringBuilder(); string limit = null;
        int i = s;
        void Emit(string x) { if (sb.Length > 0 && !x.StartsWith(")") && !x.StartsWith(",") && sb[^1] != '(') sb.Append(' '); sb.Append(x); }
        while (i < e && T[i].Kind != TK.End)
        {
            var t = T[i];
            if (t.Is("SELECT"))
            {
                Emit("SELECT"); i++;
                if (i < e && (T[i].Is("DISTINCT") || T[i].Is("ALL"))) { Emit(T[i].U); i++; }
                if (i < e && T[i].Is("TOP"))
                {
                    i++;
                    if (T[i].IsOp("(")) { int m = Match(i); limit = Seq(i + 1, m); i = m + 1; }
                    else if (T[i].Kind == TK.Var) limit = Operand(ref i, e).txt;
                    else { limit = T[i].Text; i++; }
                    // TOP ... PERCENT drops the limit and returns every row, unlike SQL Server,
                    // which returns only that share of the rows.
                    if (i < e && T[i].Is("PERCENT")) { limit = null; i++; }
                    // WITH TIES is skipped, so rows that tie with the last row inside the limit
                    // are not added, as SQL Server would add them.
                    if (i < e && T[i].Is("WITH") && T[i + 1].Is("TIES")) i += 2;
                }
                continue;
            }
            // Table hints are removed from the text and have no locking effect here, unlike SQL
            // Server.
            if (t.Is("WITH") && T[i + 1].IsOp("(") && (Hints.Contains(T[i + 2].Text) || T[i + 2].Is("INDEX"))) { i = Match(i + 1) + 1; continue; }
            // A COLLATE clause is dropped together with its collation name, so the named collation
            // is not applied to the comparison as it would be in SQL Server.
            if (t.Is("COLLATE")) { i += 2; continue; }
            if (t.Is("INTO") || (t.Is("UPDATE")) || t.Is("JOIN") || t.Is("FROM") || t.Is("TABLE"))
            {
                Emit(t.U); i++;
                if (i < e && (T[i].Kind == TK.Ident && !IsKw(T[i]) || T[i].Kind == TK.Var))
                {
                    Emit(Name(ref i));
                    if (i < e && T[i].IsOp("(")) { int m = Match(i); if (m == i + 2 && Hints.Contains(T[i + 1].Text)) { i = m + 1; continue; } if (t.Is("INTO")) { Emit("(" + Seq(i + 1, m) + ")"); i = m + 1; } }
                }
                continue;
            }
            if (t.Kind == TK.Ident && !t.Quoted && (t.Is("LEFT") || t.Is("RIGHT")) && T[i + 1].IsOp("(")) { Emit(Run(ref i, e).txt); continue; }
            if (IsKw(t)) { Emit(t.U); i++; continue; }
            if (t.Kind == TK.Op && t.Text == "(" && Hints.Contains(T[i + 1].Text) && T[i + 2].IsOp(")") && i > s && (T[i - 1].Kind == TK.Ident)) { i += 3; continue; }
            if (IsOperandStart(t)) { Emit(Run(ref i, e).txt); continue; }
            string op = t.Text switch { "!<" => ">=", "!>" => "<=", _ => t.Text };
            if (t.Kind == TK.String) op = "'" + t.Text.Replace("'", "''") + "'";
            Emit(op); i++;
        }
        if (limit != null) Emit("LIMIT " + limit);
        return sb.ToString();
    }

    bool IsOperandStart(Token t) =>
        t.Kind is TK.Number or TK.String or TK.Var or TK.SysVar || (t.Kind == TK.Ident && (!IsKw(t) || t.Is("LEFT") || t.Is("RIGHT"))) ||
        t.IsOp("(") || t.IsOp("*") || t.IsOp("-") || t.IsOp("+") || t.IsOp("~");

    public (string txt, VK kind) Run(ref int i, int e)
    {
        var (txt, k) = Term(ref i, e);
        while (i < e && (T[i].IsOp("+") || T[i].IsOp("-") || T[i].IsOp("&") || T[i].IsOp("|") || T[i].IsOp("^")))
        {
            string op = T[i].Text; i++;
            var (rt, rk) = Term(ref i, e);
            if (op == "+")
            {
                if (k == VK.Str && rk == VK.Str) { txt = "(" + txt + " || " + rt + ")"; k = VK.Str; }
                else if (k == VK.Num && rk == VK.Num) { txt = "(" + txt + " + " + rt + ")"; }
                else { txt = "ts_add(" + txt + ", " + rt + ")"; k = k == VK.Str || rk == VK.Str ? VK.Str : VK.Unk; }
            }
            else { txt = "(" + txt + " " + op + " " + rt + ")"; k = VK.Num; }
        }
        return (txt, k);
    }

    (string, VK) Term(ref int i, int e)
    {
        var (txt, k) = Operand(ref i, e);
        while (i < e && (T[i].IsOp("*") || T[i].IsOp("/") || T[i].IsOp("%")))
        {
            string op = T[i].Text; i++;
            var (rt, _) = Operand(ref i, e);
            txt = txt + " " + op + " " + rt; k = VK.Num;
        }
        return (txt, k);
    }

    /// A dotted name (table/column); strips db/dbo prefixes, maps #temp and table variables.
    public string Name(ref int i)
    {
        var parts = new List<Token>();
        if (T[i].Kind == TK.Var) { var v = Env.GetVar(T[i].Text); i++; return Q(v.TableName ?? throw new SqlError($"Must declare the table variable \"{v.Name}\".", 1087)); }
        parts.Add(T[i]); i++;
        while (T[i].IsOp(".") && (T[i + 1].Kind == TK.Ident || T[i + 1].IsOp("*") || T[i + 1].IsOp(".")))
        {
            if (T[i + 1].IsOp(".")) { parts.Add(new Token { Kind = TK.Ident, Text = "dbo" }); i++; continue; }
            parts.Add(T[i + 1]); i += 2;
        }
        var names = parts.Select(p => p.Text).ToList();
        if (names.Count >= 3 && (names[^2].Equals("dbo", StringComparison.OrdinalIgnoreCase))) names = names.GetRange(names.Count - 1, 1);
        else if (names.Count >= 2 && names[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)) names.RemoveAt(0);
        else if (names.Count == 2 && (names[0].Equals("sys", StringComparison.OrdinalIgnoreCase) || names[0].Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            return Q(names[0].ToLowerInvariant() == "sys" ? "sys." + names[1].ToLowerInvariant() : "INFORMATION_SCHEMA." + names[1].ToUpperInvariant());
        return string.Join(".", names.Select(n => n == "*" ? "*" : n.StartsWith("#") ? Q(Env.TempName(n)) : Q(n)));
    }

    List<(int s, int e)> Args(int open, int close)
    {
        var res = new List<(int, int)>(); int d = 0, st = open + 1;
        for (int j = open + 1; j < close; j++)
        {
            if (T[j].IsOp("(")) d++; else if (T[j].IsOp(")")) d--;
            else if (d == 0 && T[j].IsOp(",")) { res.Add((st, j)); st = j + 1; }
        }
        if (close > open + 1) res.Add((st, close));
        return res;
    }
    string TypeText(int s, int e) => string.Concat(Enumerable.Range(s, e - s).Select(j => T[j].Text)).ToLowerInvariant();
    static VK KindOfType(string type) => Fn.TypeClass(type) switch { 's' => VK.Str, 'd' or 'x' => VK.Unk, _ => VK.Num };

    public (string txt, VK kind) Operand(ref int i, int e)
    {
        var t = T[i];
        if (t.IsOp("-") || t.IsOp("+") || t.IsOp("~")) { i++; var (x, k) = Operand(ref i, e); return (t.Text == "+" ? x : t.Text + x, k == VK.Str ? VK.Str : VK.Num); }
        if (t.IsOp("*")) { i++; return ("*", VK.Unk); }
        if (t.Kind == TK.Number)
        {
            i++;
            if (t.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return ("X'" + (t.Text.Length % 2 == 1 ? "0" : "") + t.Text[2..] + "'", VK.Unk);
            return (t.Text, VK.Num);
        }
        if (t.Kind == TK.String) { i++; return ("'" + SlashDate(t.Text).Replace("'", "''") + "'", VK.Str); }
        if (t.Kind == TK.Var)
        {
            var v = Env.GetVar(t.Text); i++;
            if (v.TableName != null) return (Q(v.TableName), VK.Unk);
            return (P(v.Value), KindOfType(v.Type));
        }
        if (t.Kind == TK.SysVar) { i++; var v = Env.SysVar(t.Text); return (P(v), v is string ? VK.Str : VK.Num); }
        if (t.IsOp("("))
        {
            int m = Match(i);
            int j = i + 1;
            string inner;
            VK k = VK.Unk;
            if (m > j && !T[j].Is("SELECT") && !T[j].Is("WITH"))
            {
                // a single expression keeps its kind
                int jj = j, pc = Params.Count; string x = null; VK kk = VK.Unk;
                try { (x, kk) = Run(ref jj, m); } catch (SqlError) { jj = -1; }
                if (jj == m) { i = m + 1; return ("(" + x + ")", kk); }
                Params.RemoveRange(pc, Params.Count - pc);
            }
            inner = Seq(j, m); i = m + 1;
            return ("(" + inner + ")", k);
        }
        if (t.Is("CASE"))
        {
            int d = 0, j = i;
            for (; j < T.Count && T[j].Kind != TK.End; j++)
            {
                if (T[j].Is("CASE")) d++;
                else if (T[j].Is("END")) { d--; if (d == 0) break; }
            }
            string inner = Seq(i + 1, j); i = j + 1;
            return ("CASE " + inner + " END", VK.Unk);
        }
        if (t.Is("NULL")) { i++; return ("NULL", VK.Unk); }
        if (t.Is("CURRENT_TIMESTAMP")) { i++; return ("ts_getdate()", VK.Unk); }
        if (t.Kind == TK.Ident)
        {
            // function call?
            int j = i, st0 = i; var chain = new List<string> { T[j].Text }; j++;
            while (T[j].IsOp(".") && T[j + 1].Kind == TK.Ident) { chain.Add(T[j + 1].Text); j += 2; }
            if (T[j].IsOp("(") && !t.Quoted && !(chain.Count == 1 && Hints.Contains(T[j + 1].Text) && T[j + 2].IsOp(")") && false))
            {
                int m = Match(j);
                if (m == j + 2 && Hints.Contains(T[j + 1].Text)) { i = st0; var nm = Name(ref i); i = m + 1; return (nm, VK.Unk); }
                i = m + 1;
                return Func(chain[^1], j, m);
            }
            return (Name(ref i), VK.Unk);
        }
        throw new SqlError($"Incorrect syntax near '{t.Text}'.", 102);
    }

    public string A(int s, int e)
    {
        int j = s, pc = Params.Count; string r = null;
        try { r = Run(ref j, e).txt; } catch (SqlError) { j = -1; }
        if (j == e) return r;
        Params.RemoveRange(pc, Params.Count - pc);
        return Seq(s, e);
    }

    (string, VK) Func(string name, int open, int close)
    {
        var args = Args(open, close);
        string U = name.ToUpperInvariant();
        string ArgList(int from = 0) => string.Join(", ", args.Skip(from).Select(a => A(a.s, a.e)));
        string Lit(int k) => "'" + TypeText(args[k].s, args[k].e).Replace("'", "") + "'";
        switch (U)
        {
            case "ISNULL": return ("ifnull(" + ArgList() + ")", KindOf(args[0]));
            case "SUBSTRING": return ("substr(" + ArgList() + ")", VK.Str);
            case "LEN": case "DATALENGTH": case "CHARINDEX": case "PATINDEX": case "ISNUMERIC": case "ISDATE": case "FLOOR": case "CEILING": case "POWER": case "SQRT": case "RAND":
                return ("ts_" + U.ToLowerInvariant() + "(" + ArgList() + ")", VK.Num);
            case "LEFT": case "RIGHT": case "REPLICATE": case "SPACE": case "STUFF": case "REVERSE": case "STR": case "QUOTENAME":
                return ("ts_" + U.ToLowerInvariant() + "(" + ArgList() + ")", VK.Str);
            case "ROUND": return (args.Count > 2 || true ? "ts_round(" + ArgList() + ")" : "", VK.Num);
            case "LTRIM": case "RTRIM": case "UPPER": case "LOWER": case "REPLACE": case "TRIM":
                return (U.ToLowerInvariant() + "(" + ArgList() + ")", VK.Str);
            case "CHAR": case "NCHAR": return ("char(" + ArgList() + ")", VK.Str);
            case "ASCII": case "UNICODE": return ("unicode(" + ArgList() + ")", VK.Num);
            case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": return ("ts_getdate()", VK.Unk);
            case "GETUTCDATE": case "SYSUTCDATETIME": return ("ts_getutcdate()", VK.Unk);
            case "NEWID": return ("ts_newid()", VK.Str);
            case "YEAR": case "MONTH": case "DAY": return ("ts_datepart('" + U.ToLowerInvariant() + "', " + ArgList() + ")", VK.Num);
            case "EOMONTH": return ("ts_eomonth(" + ArgList() + ")", VK.Unk);
            case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
                return ("ts_" + U.ToLowerInvariant() + "(" + Lit(0) + ", " + ArgList(1) + ")", U == "DATEADD" ? VK.Unk : U == "DATENAME" ? VK.Str : VK.Num);
            case "CONVERT": case "TRY_CONVERT":
            {
                string ty = TypeText(args[0].s, args[0].e);
                return ((U == "CONVERT" ? "ts_convert('" : "ts_tryconvert('") + ty + "', " + ArgList(1) + ")", KindOfType(ty));
            }
            case "CAST": case "TRY_CAST":
            {
                int asAt = -1, d = 0;
                for (int j = open + 1; j < close; j++) { if (T[j].IsOp("(")) d++; else if (T[j].IsOp(")")) d--; else if (d == 0 && T[j].Is("AS")) asAt = j; }
                if (asAt < 0) throw new SqlError("Incorrect syntax near 'CAST'.", 102);
                string ty = TypeText(asAt + 1, close);
                return ((U == "CAST" ? "ts_convert('" : "ts_tryconvert('") + ty + "', " + A(open + 1, asAt) + ")", KindOfType(ty));
            }
            case "OBJECT_ID":
            {
                if (args.Count >= 1 && args[0].e == args[0].s + 1 && T[args[0].s].Kind == TK.String) return (P(Env.ObjectId(T[args[0].s].Text)), VK.Num);
                return ("ts_objid(" + A(args[0].s, args[0].e) + ")", VK.Num);
            }
            // OBJECTPROPERTY always yields 1 whatever object or property is asked for, unlike SQL
            // Server, which returns the property's value or NULL.
            case "OBJECTPROPERTY": return ("1", VK.Num);
            // DB_NAME always yields 'ERP' and ignores both its argument and the database chosen at
            // login, unlike SQL Server.
            case "DB_NAME": return ("'ERP'", VK.Str);
            // These always yield 'sa' instead of the current login or database user.
            case "USER_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "CURRENT_USER": return ("'sa'", VK.Str);
            // HOST_NAME and APP_NAME always yield 'localhost' instead of the values the client
            // sent at login.
            case "HOST_NAME": case "APP_NAME": return ("'localhost'", VK.Str);
            // SCOPE_IDENTITY and IDENT_CURRENT both return @@IDENTITY. The table argument of
            // IDENT_CURRENT is ignored and scope is not tracked, unlike SQL Server.
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": return (P(Env.SysVar("@@IDENTITY")), VK.Num);
            case "ERROR_MESSAGE": return (P(Env.SysVar("@@ERROR_MESSAGE")), VK.Str);
            case "ERROR_NUMBER": return (P(Env.SysVar("@@ERROR")), VK.Num);
            // Severity, state, line and procedure are fixed values, not the values of the caught
            // error that SQL Server reports.
            case "ERROR_SEVERITY": return ("16", VK.Num);
            case "ERROR_STATE": case "ERROR_LINE": return ("1", VK.Num);
            case "ERROR_PROCEDURE": return ("NULL", VK.Str);
            case "STRING_AGG": return ("group_concat(" + ArgList() + ")", VK.Str);
            case "CONCAT": return ("(" + string.Join(" || ", args.Select(a => "ifnull(" + A(a.s, a.e) + ",'')")) + ")", VK.Str);
            case "EXISTS": return ("EXISTS (" + Seq(open + 1, close) + ")", VK.Num);
            case "COUNT": case "COUNT_BIG": return ("count(" + Seq(open + 1, close) + ")", VK.Num);
        }
        if (Env.IsUdf(name)) return ("ts_udf('" + name + "'" + (args.Count > 0 ? ", " + ArgList() : "") + ")", VK.Unk);
        return (Q(name) + "(" + Seq(open + 1, close) + ")", VK.Unk);
    }

    VK KindOf((int s, int e) a) { try { int j = a.s; return new Translator(T, Env).Run(ref j, a.e).kind; } catch (SqlError) { return VK.Unk; } }
    // A date written with slashes ('03/02/2026', '2026/3/2 10:30') is kept in the stored date form, so that
    // comparing it with a datetime column (stored as 'yyyy-MM-dd[ HH:mm:ss]') matches as SQL Server would.
    static readonly System.Text.RegularExpressions.Regex SlashDateRe = new(@"^\s*\d{1,4}/\d{1,2}/\d{1,4}(\s+\d{1,2}:\d{1,2}(:\d{1,2})?(\s*[AaPp][Mm])?)?\s*$");
    static string SlashDate(string s) => SlashDateRe.IsMatch(s) && Fn.ParseDate(s) is DateTime d ? Fn.FormatDate(d) : s;

}
