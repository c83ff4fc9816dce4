// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Interp.cs: executes parsed T-SQL statements against SQLite (variables, control flow, procedures, DDL, transactions).
using System.Text;

namespace SqlServerStandIn;

public sealed class Var { public string Name, Type; public object Value; public string TableName; }

public sealed class Frame
{
    public readonly Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public readonly List<string> Temps = new();
    public bool InProc; public string Proc = ""; public int Id;
}

public sealed class ParamDef { public string Name, Type; public List<Token> Default; public bool Output; }
public sealed class ProcDef { public string Name, Kind = "P", ReturnType; public List<ParamDef> Params = new(); public List<Stmt> Body; }

/// What statements send back: implemented by the TDS session.
public interface IOut
{
    void ResultSet(QueryResult r, bool inProc);
    void Done(ushort cmd, long count, bool inProc, bool noCount);
    void Message(SqlError e, bool isError);
    void TranChange(byte type, byte[] newD, byte[] oldD);
}

public static class Cmd { public const ushort Select = 0xC1, Insert = 0xC3, Delete = 0xC4, Update = 0xC5; }

/// Global state shared by all sessions.
public sealed class Server
{
    public Db Db; public readonly Dictionary<string, ProcDef> Procs = new(StringComparer.OrdinalIgnoreCase);
    public long NextDesc = 1;
    public readonly HashSet<Interp> InTran = new();
    public Server(Db db)
    {
        Db = db;
        Db.Conn.CreateFunction<object>("ts_udf", a => Interp.Current?.CallUdf(Fn.Str(a[0]), a.Skip(1).ToArray()) ?? DBNull.Value, false);
        foreach (var r in db.Run("SELECT name, src FROM __procs", null).Rows)
            try { var i = new Interp(this, null); i.RunBatch((string)r[1], false); } catch (Exception e) { Console.Error.WriteLine($"reload {r[0]}: {e.Message}"); }
    }
}

public sealed class Interp : ITransEnv
{
    [ThreadStatic] public static Interp Current;
    readonly Server S; readonly Db Db; public IOut Out;
    Frame F = new();
    int frameIds;
    public long? Identity; public long RowCount; public long Error; string ErrMsg; long FetchStatus = -1;
    public int TranCount; public byte[] Desc = new byte[8];
    public bool NoCount, RpcMode;
    object retVal; bool inTry;
    readonly Dictionary<string, (List<Token> q, List<object[]> rows, int pos)> Cursors = new(StringComparer.OrdinalIgnoreCase);
    List<QueryResult> capture;
    public bool Persist = true;

    public Interp(Server s, IOut o) { S = s; Db = s.Db; Out = o; }

    enum Flow { Next, Break, Continue, Return }

    // ---------- entry points ----------
    public void RunBatch(string sql, bool inProcFrame)
    {
        var prev = Current; Current = this;
        try
        {
            var stmts = Parser.Parse(Lexer.Lex(sql));
            F.InProc = inProcFrame; F.Vars.Clear();
            ExecList(stmts);
        }
        finally { Current = prev; }
    }

    /// sp_executesql: runs stmt with declared parameters; returns the parameter variables (for output values).
    public Dictionary<string, Var> ExecuteSql(string stmt, string decl, List<(string name, object value)> args)
    {
        var prev = Current; Current = this; var saveF = F;
        F = new Frame { InProc = true, Id = ++frameIds };
        try
        {
            var vars = DeclareParams(decl, args);
            ExecList(Parser.Parse(Lexer.Lex(stmt)));
            return vars;
        }
        finally { DropTemps(F); F = saveF; Current = prev; }
    }

    Dictionary<string, Var> DeclareParams(string decl, List<(string name, object value)> args)
    {
        var res = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        if (string.IsNullOrWhiteSpace(decl)) return res;
        var toks = Lexer.Lex(decl); int pos = 0, n = 0;
        foreach (var (s, e) in SplitCommas(toks, 0, toks.Count - 1))
        {
            if (toks[s].Kind != TK.Var) continue;
            int te = e; if (toks[te - 1].Is("OUTPUT") || toks[te - 1].Is("OUT")) te--;
            var v = new Var { Name = toks[s].Text, Type = TypeText(toks, s + 1, te) };
            var a = args.FirstOrDefault(x => SameName(x.name, v.Name));
            if (a.name == null && n < args.Count && args[n].name == null) a = args[n];
            v.Value = Coerce(a.value, v.Type);
            F.Vars[v.Name] = res[v.Name] = v; n++; pos++;
        }
        return res;
    }

    /// Calls a stored procedure from RPC (by name). Returns the return status.
    public int CallProcRpc(string name, List<(string name, object value, bool output)> args, out Dictionary<string, object> outputs)
    {
        var prev = Current; Current = this;
        try
        {
            var a = args.Select(x => new Arg { Name = x.name, Value = x.value, Output = x.output }).ToList();
            int r = CallProc(name, a);
            outputs = a.Where(x => x.Output && x.Name != null).ToDictionary(x => x.Name, x => x.OutValue, StringComparer.OrdinalIgnoreCase);
            return r;
        }
        finally { Current = prev; }
    }

    // ---------- ITransEnv ----------
    public Var GetVar(string name) => F.Vars.TryGetValue(name, out var v) ? v : throw new SqlError($"Must declare the scalar variable \"{name}\".", 137, 15);
    public object SysVar(string name) => name.ToUpperInvariant() switch
    {
        "@@IDENTITY" => Identity, "@@ROWCOUNT" => RowCount, "@@ERROR" => Error, "@@TRANCOUNT" => (long)TranCount, "@@FETCH_STATUS" => FetchStatus,
        "@@SPID" => 51L, "@@VERSION" => "Microsoft SQL Server 2019 (stand-in on SQLite)", "@@SERVERNAME" => "localhost", "@@ERROR_MESSAGE" => ErrMsg,
        "@@DATEFIRST" => 7L, "@@LANGUAGE" => "us_english", "@@MAX_PRECISION" => 38L, "@@NESTLEVEL" => 0L, _ => null
    };
    public object ObjectId(string name)
    {
        var n = name.Replace("[", "").Replace("]", "");
        if (n.StartsWith("tempdb..", StringComparison.OrdinalIgnoreCase)) n = n[8..];
        n = n.Split('.').Last();
        if (n.StartsWith("#")) n = TempName(n);
        if (Db.TableExists(n) || S.Procs.ContainsKey(n)) return Fn.ObjId(n);
        return null;
    }
    public string TempName(string name) => name;
    public bool IsUdf(string name) => S.Procs.TryGetValue(name, out var p) && p.Kind == "FN";

    // ---------- execution ----------
    Flow ExecList(List<Stmt> l)
    {
        foreach (var s in l) { var f = Exec(s); if (f != Flow.Next) return f; }
        return Flow.Next;
    }

    Flow Exec(Stmt s)
    {
        try
        {
            var f = ExecInner(s);
            if (s.K != "RAISERROR" && s.K != "BLOCK" && s.K != "IF" && s.K != "TRY") Error = 0;
            return f;
        }
        catch (SqlError e)
        {
            if (e.Line <= 1 && e.Proc == "") { e.Line = s.Line; e.Proc = F.Proc; }
            Error = e.Number; ErrMsg = e.Message;
            throw;
        }
    }

    bool InProc => F.InProc || RpcMode;

    Flow ExecInner(Stmt s)
    {
        var T = s.T;
        switch (s.K)
        {
            case "BLOCK": return ExecList(s.Body);
            case "IF": return Cond(T) ? Exec(s.A) : s.B != null ? Exec(s.B) : Flow.Next;
            case "WHILE":
                for (int n = 0; Cond(T); n++)
                {
                    // SQL Server puts no iteration limit on WHILE, but this stub raises error
                    // 50000 once a loop passes ten million iterations.
                    if (n > 10_000_000) throw new SqlError("WHILE loop limit exceeded in stand-in.", 50000);
                    var f = Exec(s.A);
                    if (f == Flow.Break) break; if (f == Flow.Return) return f;
                }
                return Flow.Next;
            case "TRY":
            {
                bool was = inTry; inTry = true;
                try { var f = ExecList(s.Body); inTry = was; return f; }
                catch (SqlError e) { inTry = was; ErrMsg = e.Message; Error = e.Number; return ExecList(s.Catch); }
            }
            case "BREAK": return Flow.Break;
            case "CONTINUE": return Flow.Continue;
            case "RETURN":
                retVal = T.Count > 2 ? Coerce(Eval(T, 1, T.Count - 1), "int") : null;
                return Flow.Return;
            case "SELECT": ExecSelect(T); return Flow.Next;
            case "WITH": RunDml(T, new Translator(T, this).Seq(0, T.Count - 1), 0); return Flow.Next;
            case "INSERT": ExecInsert(T); return Flow.Next;
            case "UPDATE": ExecUpdate(T); return Flow.Next;
            case "DELETE": ExecDelete(T); return Flow.Next;
            case "DECLARE": ExecDeclare(T); return Flow.Next;
            case "SET": ExecSet(T); return Flow.Next;
            case "EXEC": ExecExec(T); return Flow.Next;
            case "PRINT": Out?.Message(new SqlError(Fn.Str(Eval(T, 1, T.Count - 1)) ?? "", 0, 0), false); return Flow.Next;
            case "RAISERROR": Raiserror(T); return Flow.Next;
            case "THROW":
                if (T.Count <= 2) throw new SqlError(ErrMsg ?? "THROW", (int)Error);
                var ta = SplitCommas(T, 1, T.Count - 1);
                throw new SqlError(Fn.Str(Eval(T, ta[1].s, ta[1].e)), (int)Fn.ToLong(Eval(T, ta[0].s, ta[0].e)));
            case "BEGINTRAN": BeginTran(); return Flow.Next;
            case "COMMIT": CommitTran(); return Flow.Next;
            case "ROLLBACK": if (T.Count > 2 && TranCount > 0 && T[^2].Kind == TK.Ident && !T[^2].Is("TRAN") && !T[^2].Is("TRANSACTION") && SavepointExists) { Db.Run("ROLLBACK TO [" + T[^2].Text + "]", null); return Flow.Next; } RollbackTran(); return Flow.Next;
            case "SAVE": if (T.Count > 2) Db.Run("SAVEPOINT [" + T[^2].Text + "]", null); SavepointExists = true; return Flow.Next;
            case "CREATE": case "ALTER": ExecCreate(T); return Flow.Next;
            case "DROP": ExecDrop(T); return Flow.Next;
            case "TRUNCATE":
            {
                int i = 2; var tn = new Translator(T, this).Name(ref i);
                Db.Run("DELETE FROM " + tn, null);
                Db.Run("DELETE FROM sqlite_sequence WHERE name=:p0", new List<object> { tn.Trim('[', ']') });
                Db.Run("INSERT INTO sqlite_sequence (name, seq) SELECT name, seed - 1 FROM __ident WHERE name=:p0", new List<object> { tn.Trim('[', ']') });
                return Flow.Next;
            }
            case "OPEN": { var c = Cursors[T[1].Text]; var tr = new Translator(c.q, this); c.rows = Db.Run(tr.Seq(0, c.q.Count - 1), tr.Params).Rows; c.pos = 0; Cursors[T[1].Text] = c; return Flow.Next; }
            case "FETCH": Fetch(T); return Flow.Next;
            // CLOSE does nothing here, so the fetched rows and position survive and FETCH keeps
            // working afterwards; in SQL Server, CLOSE releases the result set and a later FETCH
            // fails until the cursor is reopened.
            case "CLOSE": case "DEALLOCATE": if (s.K == "DEALLOCATE") Cursors.Remove(T[1].Text); return Flow.Next;
            // These statements are accepted and skipped: USE does not switch databases, WAITFOR
            // returns at once, GOTO does not jump, and GRANT, DENY, REVOKE, CHECKPOINT and DBCC
            // have no effect, unlike SQL Server, which performs each of them.
            case "USE": case "WAITFOR": case "GRANT": case "DENY": case "REVOKE": case "CHECKPOINT": case "DBCC": case "GOTO": return Flow.Next;
        }
        throw new SqlError($"Incorrect syntax near '{T[0]}'.", 102, 15);
    }
    bool SavepointExists;

    // ---------- expressions ----------
    public object Eval(List<Token> T, int s, int e)
    {
        if (e == s + 1)
        {
            var t = T[s];
            if (t.Kind == TK.String) return t.Text;
            if (t.Kind == TK.Number && long.TryParse(t.Text, out var l)) return l;
            if (t.Kind == TK.Var) return GetVar(t.Text).Value;
            if (t.Is("NULL")) return null;
        }
        var tr = new Translator(T, this);
        var r = Db.Run("SELECT " + tr.A(s, e), tr.Params);
        return r.Rows.Count > 0 ? r.Rows[0][0] : null;
    }
    bool Cond(List<Token> T)
    {
        var tr = new Translator(T, this);
        var r = Db.Run("SELECT CASE WHEN " + tr.Seq(0, T.Count - 1) + " THEN 1 ELSE 0 END", tr.Params);
        return r.Rows.Count > 0 && Fn.ToLong(r.Rows[0][0]) == 1;
    }
    static object Coerce(object v, string type) => type == null ? v : Fn.Convert_(type, v, -1, true);

    public static List<(int s, int e)> SplitCommas(List<Token> T, int s, int e)
    {
        var res = new List<(int, int)>(); int d = 0, st = s;
        for (int j = s; j < e; j++)
        {
            if (T[j].IsOp("(")) d++; else if (T[j].IsOp(")")) d--;
            else if (d == 0 && T[j].IsOp(",")) { res.Add((st, j)); st = j + 1; }
        }
        if (e > st) res.Add((st, e));
        return res;
    }
    static string TypeText(List<Token> T, int s, int e)
    {
        if (s < e && T[s].Is("AS")) s++;
        var sb = new StringBuilder();
        for (int j = s; j < e; j++) { if (sb.Length > 0 && T[j].Kind == TK.Ident && T[j - 1].Kind == TK.Ident) sb.Append(' '); sb.Append(T[j].Text); }
        return sb.ToString().ToLowerInvariant();
    }
    static int FindTop(List<Token> T, int s, int e, params string[] kws)
    {
        int d = 0;
        for (int j = s; j < e; j++)
        {
            if (T[j].IsOp("(")) d++; else if (T[j].IsOp(")")) d--;
            else if (d == 0 && kws.Any(k => T[j].Is(k))) return j;
        }
        return -1;
    }

    // ---------- DML ----------
    void ExecSelect(List<Token> T)
    {
        int n = T.Count - 1, j = 1;
        if (T[j].Is("DISTINCT") || T[j].Is("ALL")) j++;
        if (T[j].Is("TOP")) { j++; j = T[j].IsOp("(") ? new Translator(T, this).Match(j) + 1 : j + 1; if (T[j].Is("PERCENT")) j++; }
        int from = FindTop(T, j, n, "FROM", "WHERE", "GROUP", "ORDER", "UNION", "HAVING");
        if (T[j].Kind == TK.Var && (T[j + 1].IsOp("=") || T[j + 1].Text is "+=" or "-=" or "*=" or "/="))
        {
            int end = from < 0 ? n : from;
            var items = SplitCommas(T, j, end);
            var nt = T.GetRange(0, j);
            var targets = new List<(Var v, string op)>();
            foreach (var (s, e) in items)
            {
                if (T[s].Kind != TK.Var) throw new SqlError("A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 141, 15);
                targets.Add((GetVar(T[s].Text), T[s + 1].Text));
                if (nt.Count > j) nt.Add(new Token { Kind = TK.Op, Text = "," });
                nt.AddRange(T.GetRange(s + 2, e - s - 2));
            }
            nt.AddRange(T.GetRange(end, T.Count - end));
            var tr = new Translator(nt, this);
            var r = Db.Run(tr.Seq(0, nt.Count - 1), tr.Params);
            if (r.Rows.Count > 0)
            {
                var row = r.Rows[^1];
                for (int k = 0; k < targets.Count; k++) Assign(targets[k].v, targets[k].op, row[k]);
            }
            RowCount = r.Rows.Count;
            return;
        }
        int into = FindTop(T, j, from < 0 ? n : from + 1, "INTO");
        if (into > 0)
        {
            int i = into + 1; var tr0 = new Translator(T, this);
            bool temp = T[i].Text.StartsWith("#"); string name = tr0.Name(ref i);
            var nt = T.GetRange(0, into); nt.AddRange(T.GetRange(i, T.Count - i));
            var tr = new Translator(nt, this);
            Db.Run($"CREATE {(temp ? "TEMP " : "")}TABLE {name} AS " + tr.Seq(0, nt.Count - 1), tr.Params);
            if (temp) F.Temps.Add(name);
            RowCount = Fn.ToLong(Db.Run("SELECT count(*) FROM " + name, null).Rows[0][0]);
            Out?.Done(Cmd.Select, RowCount, InProc, NoCount);
            return;
        }
        T = NameColumns(T, j, from < 0 ? n : from);
        var t2 = new Translator(T, this);
        var res = Db.Run(t2.Seq(0, T.Count - 1), t2.Params);
        RowCount = res.Rows.Count;
        if (capture != null) { capture.Add(res); return; }
        Out?.ResultSet(res, InProc);
    }

    /// Select-list items that SQL Server leaves unnamed get the alias "" (SQLite would name them by their text); alias = expr becomes expr AS alias.
    static List<Token> NameColumns(List<Token> T, int s, int e)
    {
        var items = SplitCommas(T, s, e);
        if (items.Count == 0) return T;
        var nt = T.GetRange(0, s);
        foreach (var (a, b) in items)
        {
            if (nt.Count > s) nt.Add(new Token { Kind = TK.Op, Text = "," });
            int len = b - a;
            bool bare = Enumerable.Range(a, len).All(k => T[k].Kind == TK.Ident || T[k].IsOp(".") || T[k].IsOp("*")) && !(len >= 2 && T[b - 1].Kind == TK.Ident && T[b - 2].Kind == TK.Ident);
            bool aliased = len >= 2 && (T[b - 2].Is("AS") || (T[b - 1].Kind is TK.Ident or TK.String && !Translator.IsKw(T[b - 1]) && !T[b - 2].IsOp(".") && (T[b - 2].Kind is TK.Ident or TK.Number or TK.String or TK.Var or TK.SysVar || T[b - 2].IsOp(")")) && !T[b - 2].Is("CASE") && !T[b - 2].Is("ELSE") && !T[b - 2].Is("THEN")));
            if (len >= 3 && (T[a].Kind == TK.Ident || T[a].Kind == TK.String) && T[a + 1].IsOp("="))
            {
                nt.AddRange(T.GetRange(a + 2, len - 2)); nt.Add(new Token { Kind = TK.Ident, Text = "AS" }); nt.Add(new Token { Kind = TK.Ident, Text = T[a].Text, Quoted = true });
                continue;
            }
            nt.AddRange(T.GetRange(a, len));
            if (!bare && !aliased) { nt.Add(new Token { Kind = TK.Ident, Text = "AS" }); nt.Add(new Token { Kind = TK.Ident, Text = "", Quoted = true }); }
        }
        nt.AddRange(T.GetRange(e, T.Count - e));
        return nt;
    }

    void Assign(Var v, string op, object val)
    {
        if (op != "=" && op != null)
        {
            var cur = v.Value;
            val = op switch
            {
                "+=" => Fn.TypeClass(v.Type) == 's' ? (cur == null || val == null ? null : Fn.Str(cur) + Fn.Str(val)) : (cur == null || val == null ? null : Fn.ToDouble(cur) + Fn.ToDouble(val)),
                "-=" => cur == null || val == null ? null : Fn.ToDouble(cur) - Fn.ToDouble(val),
                "*=" => cur == null || val == null ? null : Fn.ToDouble(cur) * Fn.ToDouble(val),
                _ => cur == null || val == null ? null : Fn.ToDouble(cur) / Fn.ToDouble(val),
            };
        }
        v.Value = Coerce(val, v.Type);
    }

    void RunDml(List<Token> T, string sql, ushort cmd, List<object> ps = null)
    {
        var r = Db.Run(sql, ps);
        if (r.Names.Length > 0 && r.Changes == 0 && cmd == 0) { RowCount = r.Rows.Count; if (capture != null) capture.Add(r); else Out?.ResultSet(r, InProc); return; }
        RowCount = r.Changes;
        if (cmd == Cmd.Insert && r.Changes > 0) Identity = Db.LastRowId;
        Out?.Done(cmd == 0 ? Cmd.Update : cmd, r.Changes, InProc, NoCount);
    }

    void ExecInsert(List<Token> T)
    {
        if (!T[1].Is("INTO")) { T = new List<Token>(T); T.Insert(1, new Token { Kind = TK.Ident, Text = "INTO" }); }
        int i = 2; var tr = new Translator(T, this);
        string tableTok = T[i].Text;
        string name = tr.Name(ref i);
        var ex = FindTop(T, i, T.Count - 1, "EXEC", "EXECUTE");
        if (ex == i || (T[i].IsOp("(") && ex == tr.Match(i) + 1))
        {
            string cols = T[i].IsOp("(") ? tr.Seq(i, tr.Match(i) + 1) : "";
            var rs = capture = new List<QueryResult>(); long total = 0;
            try { ExecExec(Parser.Sub(T, ex, T.Count - 1)); } finally { capture = null; }
            foreach (var r in rs)
                foreach (var row in r.Rows)
                {
                    var ps = row.ToList();
                    Db.Run($"INSERT INTO {name} {cols} VALUES ({string.Join(",", ps.Select((_, k) => ":p" + k))})", ps); total++;
                }
            RowCount = total; Identity = total > 0 ? Db.LastRowId : Identity;
            Out?.Done(Cmd.Insert, total, InProc, NoCount);
            return;
        }
        string colList = "";
        if ((T[i].Is("VALUES") || T[i].Is("SELECT")) && !tableTok.StartsWith("@"))
        {
            var cols = Db.Columns(name.Trim('[', ']'));
            var id = cols.FirstOrDefault(c => c.pk && c.type.Equals("integer", StringComparison.OrdinalIgnoreCase));
            if (id.name != null) colList = "(" + string.Join(", ", cols.Where(c => c.name != id.name).Select(c => Translator.Q(c.name))) + ") ";
        }
        string rest = tr.Seq(i, T.Count - 1);
        RunDml(T, $"INSERT INTO {name} {colList}{rest}", Cmd.Insert, tr.Params);
    }

    List<(string table, string alias)> FromItems(List<Token> T, int s, int e)
    {
        var res = new List<(string, string)>(); int d = 0; bool expect = true;
        for (int j = s; j < e; j++)
        {
            var t = T[j];
            if (t.IsOp("(")) { d++; continue; }
            if (t.IsOp(")")) { d--; continue; }
            if (d > 0) continue;
            if (t.IsOp(",") || t.Is("JOIN")) { expect = true; continue; }
            if (expect && (t.Kind == TK.Ident || t.Kind == TK.Var))
            {
                expect = false;
                int k = j; var tr = new Translator(T, this); string tn = tr.Name(ref k);
                string alias = null;
                if (T[k].Is("AS")) k++;
                if (T[k].Kind == TK.Ident && !Translator.IsKw(T[k]) && !T[k].Is("INNER") && !T[k].Is("LEFT") && !T[k].Is("RIGHT") && !T[k].Is("CROSS") && !T[k].Is("FULL")) alias = T[k].Text;
                res.Add((tn, alias)); j = k - 1;
            }
        }
        return res;
    }

    void ExecUpdate(List<Token> T)
    {
        int n = T.Count - 1, i = 1;
        // SQL Server accepts UPDATE TOP (n), but this stub rejects it with error 50000, and DELETE
        // TOP is rejected the same way further down.
        if (T[i].Is("TOP")) throw new SqlError("UPDATE TOP is not supported by the stand-in.", 50000);
        var tr = new Translator(T, this);
        string target = T[i].Text;
        string tname = tr.Name(ref i);
        while (!T[i].Is("SET") && i < n) i++;   // skip hints
        int set = i, from = FindTop(T, set + 1, n, "FROM"), where = FindTop(T, set + 1, n, "WHERE");
        int setEnd = from > 0 ? from : where > 0 ? where : n;
        // SET list with unqualified left-hand columns
        var parts = new List<string>();
        foreach (var (s, e) in SplitCommas(T, set + 1, setEnd))
        {
            int k = s;
            if (T[k].Kind == TK.Var)
            {
                if (T[k + 2].Kind == TK.Ident && T[k + 3].IsOp("=")) { parts.Add(Translator.Q(T[k + 2].Text) + " = " + tr.A(k + 4, e)); continue; }
                // SQL Server allows SET @variable = expression inside UPDATE, but this stub raises
                // error 50000 for it; only the @var.column form is turned into a column
                // assignment.
                throw new SqlError("UPDATE SET @variable = ... is not supported by the stand-in.", 50000);
            }
            while (T[k + 1].IsOp(".")) k += 2;
            string op = T[k + 1].Text;
            string col = Translator.Q(T[k].Text), rhs = tr.A(k + 2, e);
            if (op is "+=" or "-=" or "*=" or "/=") rhs = op == "+=" ? $"ts_add({col}, {rhs})" : $"({col} {op[0]} {rhs})";
            parts.Add(col + " = " + rhs);
        }
        string setSql = string.Join(", ", parts);
        if (from < 0)
        {
            RunDml(T, $"UPDATE {tname} SET {setSql}" + (where > 0 ? " " + tr.Seq(where, n) : ""), Cmd.Update, tr.Params);
            return;
        }
        int fromEnd = where > 0 ? where : n;
        var items = FromItems(T, from + 1, fromEnd);
        var hit = items.FirstOrDefault(x => string.Equals(x.alias, target, StringComparison.OrdinalIgnoreCase));
        if (hit.table == null) hit = items.FirstOrDefault(x => string.Equals(x.table.Trim('[', ']'), target, StringComparison.OrdinalIgnoreCase));
        string fromSql = tr.Seq(from + 1, fromEnd), whereSql = where > 0 ? tr.Seq(where + 1, n) : null;
        if (hit.table == null)
            RunDml(T, $"UPDATE {tname} SET {setSql} FROM {fromSql}" + (whereSql != null ? " WHERE " + whereSql : ""), Cmd.Update, tr.Params);
        else
        {
            string alias = Translator.Q(hit.alias ?? hit.table.Trim('[', ']'));
            RunDml(T, $"UPDATE {hit.table} AS __u SET {setSql} FROM {fromSql} WHERE __u.rowid = {alias}.rowid" + (whereSql != null ? " AND (" + whereSql + ")" : ""), Cmd.Update, tr.Params);
        }
    }

    void ExecDelete(List<Token> T)
    {
        int n = T.Count - 1, i = 1;
        if (T[i].Is("TOP")) throw new SqlError("DELETE TOP is not supported by the stand-in.", 50000);
        if (T[i].Is("FROM")) i++;
        var tr = new Translator(T, this);
        string target = T[i].Text; string tname = tr.Name(ref i);
        if (T[i].IsOp("(") && tr.Match(i) == i + 2) i += 3;
        if (T[i].Is("WITH") && T[i + 1].IsOp("(")) i = tr.Match(i + 1) + 1;
        if (T[i].Kind == TK.Ident && !Translator.IsKw(T[i])) i++;   // alias
        int from = T[i].Is("FROM") ? i : -1;
        if (from < 0) { RunDml(T, $"DELETE FROM {tname} " + tr.Seq(i, n), Cmd.Delete, tr.Params); return; }
        int where = FindTop(T, from + 1, n, "WHERE"), fromEnd = where > 0 ? where : n;
        var items = FromItems(T, from + 1, fromEnd);
        var hit = items.FirstOrDefault(x => string.Equals(x.alias, target, StringComparison.OrdinalIgnoreCase));
        if (hit.table == null) hit = items.FirstOrDefault(x => string.Equals(x.table.Trim('[', ']'), target, StringComparison.OrdinalIgnoreCase));
        string fromSql = tr.Seq(from + 1, fromEnd), whereSql = where > 0 ? " WHERE " + tr.Seq(where + 1, n) : "";
        if (hit.table == null) RunDml(T, $"DELETE FROM {tname} WHERE EXISTS (SELECT 1 FROM {fromSql}{whereSql})", Cmd.Delete, tr.Params);
        else RunDml(T, $"DELETE FROM {hit.table} WHERE rowid IN (SELECT {Translator.Q(hit.alias ?? hit.table.Trim('[', ']'))}.rowid FROM {fromSql}{whereSql})", Cmd.Delete, tr.Params);
    }

    // ---------- variables ----------
    void ExecDeclare(List<Token> T)
    {
        foreach (var (s, e) in SplitCommas(T, 1, T.Count - 1))
        {
            var t = T[s];
            if (t.Kind == TK.Ident && T[s + 1].Is("CURSOR"))
            {
                int f = FindTop(T, s, T.Count - 1, "FOR");
                Cursors[t.Text] = (Parser.Sub(T, f + 1, T.Count - 1), null, 0);
                return;
            }
            if (t.Kind != TK.Var) throw new SqlError($"Incorrect syntax near '{t}'.", 102, 15);
            int k = s + 1; if (T[k].Is("AS")) k++;
            if (T[k].Is("TABLE"))
            {
                string tn = "@" + t.Text.TrimStart('@') + "_" + F.Id + "_" + (++frameIds);
                var cr = Parser.Sub(T, k + 1, e); cr.InsertRange(0, new[] { new Token { Kind = TK.Ident, Text = "CREATE" }, new Token { Kind = TK.Ident, Text = "TABLE" }, new Token { Kind = TK.Ident, Text = "#" + tn, Quoted = true } });
                CreateTable(cr, tn, true);
                F.Vars[t.Text] = new Var { Name = t.Text, Type = "table", TableName = tn };
                F.Temps.Add(Translator.Q(tn));
                continue;
            }
            int eq = -1;
            for (int j = k; j < e; j++) if (T[j].IsOp("=")) { eq = j; break; }
            var v = new Var { Name = t.Text, Type = TypeText(T, k, eq < 0 ? e : eq) };
            if (eq > 0) v.Value = Coerce(Eval(T, eq + 1, e), v.Type);
            else if (F.Vars.TryGetValue(t.Text, out var old)) v.Value = old.Value;
            F.Vars[t.Text] = v;
        }
    }

    void ExecSet(List<Token> T)
    {
        if (T[1].Is("NOCOUNT")) { NoCount = T[2].Is("ON"); return; }
        // Only NOCOUNT and variable assignment take effect here; SET DATEFIRST, XACT_ABORT, ANSI
        // options and other session settings are silently ignored, whereas SQL Server applies
        // them.
        if (T[1].Kind != TK.Var) return;   // other SET options are ignored
        var v = GetVar(T[1].Text);
        string op = T[2].Text;
        if (T[3].Is("CURSOR")) throw new SqlError("Cursor variables are not supported by the stand-in.", 50000);
        Assign(v, op, Eval(T, 3, T.Count - 1));
        RowCount = 1;
    }
    public void SetOption(List<Token> T) { }

    void Fetch(List<Token> T)
    {
        int i = 1; if (T[i].Is("NEXT")) i++; if (T[i].Is("FROM")) i++;
        string name = T[i].Text; i++;
        var c = Cursors.TryGetValue(name, out var cc) ? cc : throw new SqlError($"A cursor with the name '{name}' does not exist.", 16916);
        // A cursor that was declared but never opened gives @@FETCH_STATUS -1 here, while SQL
        // Server raises an error because the cursor is not open.
        if (c.rows == null || c.pos >= c.rows.Count) { FetchStatus = -1; return; }
        var row = c.rows[c.pos]; c.pos++; Cursors[name] = c; FetchStatus = 0;
        if (T[i].Is("INTO"))
        {
            int k = 0;
            foreach (var (s, e) in SplitCommas(T, i + 1, T.Count - 1)) Assign(GetVar(T[s].Text), "=", k < row.Length ? row[k++] : null);
        }
    }

    void Raiserror(List<Token> T)
    {
        int s = 1, e = T.Count - 1;
        int w = FindTop(T, s, e, "WITH"); if (w > 0) e = w;
        if (T[s].IsOp("(")) { e = new Translator(T, this).Match(s); s++; }
        var args = SplitCommas(T, s, e);
        object m = Eval(T, args[0].s, args[0].e);
        long sev = args.Count > 1 ? Fn.ToLong(Eval(T, args[1].s, args[1].e)) : 16;
        // When RAISERROR is given a numeric message id, this stub emits the text "Error N" with
        // error number 50000. SQL Server instead looks the id up in sys.messages and reports that
        // number.
        string msg = m is long num ? $"Error {num}" : Fn.Str(m) ?? "";
        int ai = 3;
        msg = System.Text.RegularExpressions.Regex.Replace(msg, @"%[-+ 0#]*\d*(\.\d+)?(l|h|I64)?[sdiuxXo]", _ => ai < args.Count ? Fn.Str(Eval(T, args[ai].s, args[ai++].e)) : "(null)");
        var err = new SqlError(msg, 50000, (byte)Math.Clamp(sev, 0, 25)) { Proc = F.Proc, Line = T[0].Line };
        if (sev <= 10) { Out?.Message(err, false); return; }
        if (inTry) throw err;
        Out?.Message(err, true);
        Error = 50000; ErrMsg = msg;
    }

    // ---------- procedures ----------
    sealed class Arg { public string Name; public object Value; public bool Output; public Var Target; public bool IsDefault; public object OutValue; }

    void ExecExec(List<Token> T)
    {
        int i = 1, n = T.Count - 1;
        if (T[i].IsOp("("))
        {
            int m = new Translator(T, this).Match(i);
            string sql = Fn.Str(Eval(T, i + 1, m)) ?? "";
            var save = F; F = new Frame { InProc = save.InProc, Id = ++frameIds, Proc = save.Proc };
            try { ExecList(Parser.Parse(Lexer.Lex(sql))); } finally { DropTemps(F); F = save; }
            return;
        }
        Var ret = null;
        if (T[i].Kind == TK.Var && T[i + 1].IsOp("=")) { ret = GetVar(T[i].Text); i += 2; }
        string name;
        if (T[i].Kind == TK.Var) { name = Fn.Str(GetVar(T[i].Text).Value); i++; }
        else
        {
            var parts = new List<string> { T[i].Text }; i++;
            while (T[i].IsOp(".")) { if (T[i + 1].Kind == TK.Ident) { parts.Add(T[i + 1].Text); i += 2; } else i++; }
            name = parts[^1];
        }
        if (T[i].IsOp(";") && T[i + 1].Kind == TK.Number) i += 2;
        var args = new List<Arg>();
        foreach (var (s, e0) in SplitCommas(T, i, n))
        {
            int e = e0; var a = new Arg();
            if (T[e - 1].Is("OUTPUT") || T[e - 1].Is("OUT")) { a.Output = true; e--; }
            int k = s;
            if (T[k].Kind == TK.Var && T[k + 1].IsOp("=")) { a.Name = T[k].Text; k += 2; }
            if (e == k + 1 && T[k].Is("DEFAULT")) a.IsDefault = true;
            else if (e == k + 1 && T[k].Kind == TK.Ident && !T[k].Is("NULL")) a.Value = T[k].Text;
            else if (e == k + 1 && T[k].Kind == TK.Var) { a.Target = GetVar(T[k].Text); a.Value = a.Target.Value; }
            else a.Value = Eval(T, k, e);
            args.Add(a);
        }
        int rv = CallProc(name, args);
        foreach (var a in args) if (a.Output && a.Target != null) Assign(a.Target, "=", a.OutValue);
        if (ret != null) ret.Value = (long)rv;
    }

    int CallProc(string name, List<Arg> args)
    {
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            string stmt = Fn.Str(args[0].Value), decl = args.Count > 1 ? Fn.Str(args[1].Value) : null;
            var vars = ExecuteSql(stmt, decl, args.Skip(2).Select(a => (a.Name, a.Value)).ToList());
            foreach (var a in args.Skip(2)) if (a.Output && a.Name != null && vars.TryGetValue("@" + a.Name.TrimStart('@'), out var v)) a.OutValue = v.Value;
            int idx = 0;
            foreach (var a in args.Skip(2)) { if (a.Output && a.Name == null && idx < vars.Count) a.OutValue = vars.Values.ElementAt(idx).Value; idx++; }
            return 0;
        }
        if (!S.Procs.TryGetValue(name, out var p) || p.Kind != "P")
        {
            // Every missing procedure whose name starts with sp_ returns 0 without doing anything
            // here, so sp_rename renames nothing; SQL Server runs the system procedure or raises
            // error 2812.
            if (name.StartsWith("sp_", StringComparison.OrdinalIgnoreCase)) return 0;   // sp_rename, sp_addextendedproperty ... ignored
            throw new SqlError($"Could not find stored procedure '{name}'.", 2812);
        }
        var fr = new Frame { InProc = true, Proc = p.Name, Id = ++frameIds };
        var save = F; bool saveNoCount = NoCount; var saveRet = retVal; retVal = null;
        try
        {
            for (int k = 0; k < p.Params.Count; k++)
            {
                var pd = p.Params[k];
                var a = args.FirstOrDefault(x => SameName(x.Name, pd.Name));
                if (a == null && k < args.Count && args[k].Name == null) a = args[k];
                object val;
                if (a == null || a.IsDefault)
                {
                    if (pd.Default == null) throw new SqlError($"Procedure or function '{p.Name}' expects parameter '{pd.Name}', which was not supplied.", 201);
                    F = fr; val = Eval(pd.Default, 0, pd.Default.Count - 1); F = save;
                }
                else val = a.Value;
                fr.Vars[pd.Name] = new Var { Name = pd.Name, Type = pd.Type, Value = Coerce(val, pd.Type) };
            }
            if (args.Count > p.Params.Count && args[p.Params.Count].Name == null)
                throw new SqlError($"Procedure or function {p.Name} has too many arguments specified.", 8144);
            F = fr;
            ExecList(p.Body);
            foreach (var a in args)
            {
                if (!a.Output) continue;
                var pd = a.Name != null ? p.Params.FirstOrDefault(x => SameName(x.Name, a.Name)) : p.Params.ElementAtOrDefault(args.IndexOf(a));
                if (pd != null) a.OutValue = fr.Vars[pd.Name].Value;
            }
            return retVal == null ? 0 : (int)Fn.ToLong(retVal);
        }
        finally { DropTemps(fr); F = save; NoCount = saveNoCount; retVal = saveRet; }
    }

    static bool SameName(string a, string b) => a != null && b != null && string.Equals(a.TrimStart('@'), b.TrimStart('@'), StringComparison.OrdinalIgnoreCase);

    public object CallUdf(string name, object[] args)
    {
        var p = S.Procs[name];
        var fr = new Frame { InProc = true, Proc = p.Name, Id = ++frameIds };
        for (int k = 0; k < p.Params.Count; k++)
            fr.Vars[p.Params[k].Name] = new Var { Name = p.Params[k].Name, Type = p.Params[k].Type, Value = Coerce(k < args.Length && args[k] is not DBNull ? args[k] : null, p.Params[k].Type) };
        var save = F; var saveRet = retVal; retVal = null; F = fr;
        try { ExecList(p.Body); return Coerce(retVal, p.ReturnType) ?? DBNull.Value; }
        finally { F = save; retVal = saveRet; }
    }

    void DropTemps(Frame f)
    {
        foreach (var t in f.Temps) try { Db.Run("DROP TABLE IF EXISTS temp." + t, null); } catch { }
        f.Temps.Clear();
    }

    // ---------- DDL ----------
    void ExecCreate(List<Token> T)
    {
        int i = 1;
        bool alter = T[0].Is("ALTER");
        if (T[i].Is("OR") && T[i + 1].Is("ALTER")) { i += 2; alter = true; }
        var what = T[i].U;
        if (what == "TABLE")
        {
            if (alter) { AlterTable(T); return; }
            CreateTable(T, null, false); return;
        }
        if (what is "PROC" or "PROCEDURE" or "FUNCTION") { DefineProc(T, i, alter); return; }
        if (what == "VIEW")
        {
            i++; var tr = new Translator(T, this); int st = i;
            string name = tr.Name(ref i);
            string cols = T[i].IsOp("(") ? tr.Seq(i, tr.Match(i) + 1) : "";
            if (T[i].IsOp("(")) i = tr.Match(i) + 1;
            if (T[i].Is("WITH")) { i++; while (!T[i].Is("AS")) i++; }
            if (!T[i].Is("AS")) throw new SqlError("Incorrect syntax near the keyword 'VIEW'.", 156);
            string body = tr.Seq(i + 1, T.Count - 1);
            if (alter) Db.Run("DROP VIEW IF EXISTS " + name, null);
            Db.Run($"CREATE VIEW {name}{cols} AS {body}", tr.Params.Count == 0 ? null : throw new SqlError("Views cannot reference variables.", 50000));
            return;
        }
        // CREATE TRIGGER only prints a notice, and CREATE INDEX, TYPE, SCHEMA and similar
        // statements fall through with no effect, whereas SQL Server creates those objects.
        if (what == "TRIGGER") { Console.Error.WriteLine("stand-in: CREATE TRIGGER ignored"); return; }
        // CREATE INDEX / TYPE / SCHEMA / STATISTICS ... : ignored
    }

    void DefineProc(List<Token> T, int i, bool alter)
    {
        bool fn = T[i].Is("FUNCTION"); i++;
        var parts = new List<string> { T[i].Text }; i++;
        while (T[i].IsOp(".")) { parts.Add(T[i + 1].Text); i += 2; }
        // Only the last part of a dotted name is kept, so procedures with the same name in
        // different schemas replace one another, unlike in SQL Server, where the schema is part of
        // the name.
        var p = new ProcDef { Name = parts[^1], Kind = fn ? "FN" : "P" };
        if (T[i].IsOp(";") && T[i + 1].Kind == TK.Number) i += 2;
        int asAt = -1, d = 0;
        for (int j = i; j < T.Count - 1; j++)
        {
            if (T[j].IsOp("(")) d++; else if (T[j].IsOp(")")) d--;
            else if (d == 0 && T[j].Is("AS") && !(j > i && T[j - 1].Kind == TK.Var)) { asAt = j; break; }
            else if (d == 0 && fn && T[j].Is("BEGIN")) { asAt = j - 1; break; }
        }
        if (asAt < 0) throw new SqlError($"Incorrect syntax near '{p.Name}'.", 102);
        int ps = i, pe = asAt;
        if (fn)
        {
            int r = FindTop(T, i, asAt + 1, "RETURNS");
            if (r < 0) throw new SqlError("Incorrect syntax: RETURNS expected.", 102);
            pe = r; int re = asAt; int w = FindTop(T, r, asAt, "WITH"); if (w > 0) re = w;
            p.ReturnType = TypeText(T, r + 1, re);
            if (p.ReturnType.StartsWith("table")) p.Kind = "IF";
        }
        else { int w = FindTop(T, i, asAt, "WITH"); if (w > 0) pe = w; }
        if (T[ps].IsOp("(") && T[pe - 1].IsOp(")")) { ps++; pe--; }
        foreach (var (s, e0) in SplitCommas(T, ps, pe))
        {
            int e = e0; var pd = new ParamDef { Name = T[s].Text };
            if (T[e - 1].Is("READONLY")) e--;
            if (T[e - 1].Is("OUTPUT") || T[e - 1].Is("OUT")) { pd.Output = true; e--; }
            int eq = -1; for (int j = s + 1; j < e; j++) if (T[j].IsOp("=")) { eq = j; break; }
            pd.Type = TypeText(T, s + 1, eq < 0 ? e : eq);
            if (eq > 0) pd.Default = Parser.Sub(T, eq + 1, e);
            p.Params.Add(pd);
        }
        p.Body = Parser.Parse(Parser.Sub(T, asAt + 1, T.Count - 1));
        // Because of the constant false, CREATE on an existing procedure or function name silently
        // replaces it here, whereas SQL Server raises error 2714.
        if (!alter && S.Procs.ContainsKey(p.Name) && false) throw new SqlError($"There is already an object named '{p.Name}' in the database.", 2714);
        S.Procs[p.Name] = p;
        if (Persist)
        {
            var src = string.Join(" ", T.Take(T.Count - 1).Select(t => t.Kind == TK.String ? t.ToString() : t.Kind == TK.Ident && t.Quoted ? "[" + t.Text + "]" : t.Text));
            Db.Run("INSERT OR REPLACE INTO __procs (name, kind, src) VALUES (:p0, :p1, :p2)", new List<object> { p.Name, p.Kind, src });
        }
    }

    public void CreateTable(List<Token> T, string forcedName, bool forceTemp)
    {
        int i = 2; var tr = new Translator(T, this);
        bool temp = forceTemp || T[i].Text.StartsWith("#");
        string name = forcedName != null ? Translator.Q(forcedName) : tr.Name(ref i);
        if (forcedName != null) i++;
        if (!T[i].IsOp("(")) throw new SqlError("Incorrect syntax near '" + T[i] + "'.", 102);
        int close = tr.Match(i);
        var defs = new List<string>(); var cons = new List<string>(); string identity = null; var pkCols = new List<string>();
        foreach (var (s, e) in SplitCommas(T, i + 1, close))
        {
            int k = s;
            if (T[k].Is("CONSTRAINT")) k += 2;
            if (T[k].Is("PRIMARY") || T[k].Is("UNIQUE") || T[k].Is("FOREIGN") || T[k].Is("CHECK") || T[k].Is("INDEX"))
            {
                int op = -1; for (int j = k; j < e; j++) if (T[j].IsOp("(")) { op = j; break; }
                if ((T[k].Is("PRIMARY") || T[k].Is("UNIQUE")) && op > 0)
                {
                    var cols = SplitCommas(T, op + 1, tr.Match(op)).Select(c => Translator.Q(T[c.s].Text)).ToList();
                    if (T[k].Is("PRIMARY")) pkCols.AddRange(cols); else cons.Add("UNIQUE (" + string.Join(", ", cols) + ")");
                }
                continue;
            }
            string col = T[k].Text; k++;
            if (T[k].Is("AS")) { defs.Add(Translator.Q(col) + " AS (" + tr.Seq(k + 1, e) + ")"); continue; }
            int ts = k; while (k < e && !IsColConstraint(T[k])) { if (T[k].IsOp("(")) k = tr.Match(k); k++; }
            string type = TypeText(T, ts, k);
            var sb = new StringBuilder(Translator.Q(col) + " ");
            bool isId = false, pk = false; string def = null, notNull = "";
            while (k < e)
            {
                // Only the seed of IDENTITY(seed, increment) is read. The increment is ignored and
                // values step by one, whereas SQL Server applies the declared increment.
                if (T[k].Is("IDENTITY")) { isId = true; k++; if (T[k].IsOp("(")) { var a = SplitCommas(T, k + 1, tr.Match(k)); identitySeed = Fn.ToLong(Eval(T, a[0].s, a[0].e)); k = tr.Match(k) + 1; } continue; }
                if (T[k].Is("PRIMARY")) { pk = true; k += 2; continue; }
                if (T[k].Is("NOT") && T[k + 1].Is("NULL")) { notNull = " NOT NULL"; k += 2; continue; }
                if (T[k].Is("DEFAULT")) { k++; int ds = k; if (T[k].IsOp("(")) k = tr.Match(k) + 1; else { if (T[k].IsOp("-")) k++; k++; if (T[k].IsOp("(")) k = tr.Match(k) + 1; } def = DefaultSql(T, ds, k); continue; }
                if (T[k].Is("CHECK") || T[k].Is("REFERENCES")) { k++; while (k < e && !T[k].IsOp("(")) k++; if (k < e) k = tr.Match(k) + 1; if (k < e && T[k].IsOp("(")) k = tr.Match(k) + 1; continue; }
                if (T[k].IsOp("(")) { k = tr.Match(k) + 1; continue; }
                k++;   // NULL, CLUSTERED, UNIQUE, CONSTRAINT name, COLLATE x, ROWGUIDCOL ...
            }
            if (isId) { identity = col; sb.Append("integer PRIMARY KEY AUTOINCREMENT"); }
            else
            {
                char tc = Fn.TypeClass(type);
                sb.Append(type.Length == 0 ? "sql_variant" : tc == 'n' ? System.Text.RegularExpressions.Regex.Replace(type, @"^(\w+)", "$1 real") : tc == 'd' ? System.Text.RegularExpressions.Regex.Replace(type, @"^(\w+)", "$1 text") : type);
                if (pk) pkCols.Add(Translator.Q(col));
                sb.Append(notNull);
                if (def != null) sb.Append(" DEFAULT " + def);
                if (Fn.TypeClass(type) == 's' && type.Length > 0 && !type.StartsWith("uniqueidentifier")) sb.Append(" COLLATE TSQL");
            }
            defs.Add(sb.ToString());
        }
        if (pkCols.Count > 0)
        {
            if (identity != null) { var rest = pkCols.Where(c => c.Trim('[', ']') != identity).ToList(); if (rest.Count > 0) cons.Add("UNIQUE (" + string.Join(", ", rest) + ")"); }
            else cons.Add("PRIMARY KEY (" + string.Join(", ", pkCols) + ")");
        }
        defs.AddRange(cons);
        Db.Run($"CREATE {(temp ? "TEMP " : "")}TABLE {name} (\n  {string.Join(",\n  ", defs)}\n)", null);
        string raw = name.Trim('[', ']');
        // The seed is stored only for permanent tables, so an identity column on a temp table or
        // table variable starts at 1 whatever seed was declared; SQL Server honours the seed there
        // too.
        if (identity != null && identitySeed != 1 && !temp)
        {
            Db.Run("INSERT INTO sqlite_sequence (name, seq) VALUES (:p0, :p1)", new List<object> { raw, identitySeed - 1 });
            Db.Run("INSERT OR REPLACE INTO __ident (name, seed) VALUES (:p0, :p1)", new List<object> { raw, identitySeed });
        }
        identitySeed = 1;
        Db.MakeTriggers(raw, temp);
        if (temp && forcedName == null) F.Temps.Add(name);
    }
    long identitySeed = 1;

    static bool IsColConstraint(Token t) => t.Kind == TK.Ident && !t.Quoted && t.U is "IDENTITY" or "PRIMARY" or "NOT" or "NULL" or "DEFAULT" or "CONSTRAINT" or "UNIQUE" or "CHECK" or "REFERENCES" or "COLLATE" or "ROWGUIDCOL" or "CLUSTERED" or "NONCLUSTERED" or "SPARSE" or "FOREIGN";

    string DefaultSql(List<Token> T, int s, int e)
    {
        while (e - s >= 3 && T[s].IsOp("(") && new Translator(T, this).Match(s) == e - 1) { s++; e--; }
        if (e == s + 1 && T[s].Kind is TK.Number or TK.String) return T[s].Kind == TK.String ? "'" + T[s].Text.Replace("'", "''") + "'" : T[s].Text;
        if (e == s + 2 && T[s].IsOp("-") && T[s + 1].Kind == TK.Number) return "-" + T[s + 1].Text;
        if (T[s].Is("NULL")) return "NULL";
        if (T[s].Is("GETDATE") || T[s].Is("CURRENT_TIMESTAMP") || T[s].Is("SYSDATETIME")) return "(datetime('now','localtime'))";
        var tr = new Translator(T, this);
        return "(" + tr.Seq(s, e) + ")";
    }

    void AlterTable(List<Token> T)
    {
        int i = 2; var tr = new Translator(T, this); string name = tr.Name(ref i); int n = T.Count - 1;
        if (T[i].Is("ADD"))
        {
            i++;
            // ADD CONSTRAINT, PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK and DEFAULT are accepted and
            // ignored, so no constraint or default is added, whereas SQL Server enforces them.
            if (T[i].Is("CONSTRAINT") || T[i].Is("PRIMARY") || T[i].Is("UNIQUE") || T[i].Is("FOREIGN") || T[i].Is("CHECK") || T[i].Is("DEFAULT")) return;
            if (T[i].Is("COLUMN")) i++;
            foreach (var (s, e) in SplitCommas(T, i, n))
            {
                var ct = new List<Token> { new() { Kind = TK.Ident, Text = "CREATE" }, new() { Kind = TK.Ident, Text = "TABLE" }, new() { Kind = TK.Ident, Text = "__x", Quoted = true }, new() { Kind = TK.Op, Text = "(" } };
                ct.AddRange(T.GetRange(s, e - s)); ct.Add(new Token { Kind = TK.Op, Text = ")" }); ct.Add(new Token { Kind = TK.End, Text = "" });
                // build the column definition through CreateTable on a scratch table, then copy it
                Db.Run("DROP TABLE IF EXISTS temp.__x", null);
                CreateTable(ct, "__x", true);
                var sql = (string)Db.Run("SELECT sql FROM sqlite_temp_master WHERE name='__x'", null).Rows[0][0];
                Db.Run("DROP TABLE IF EXISTS temp.__x", null);
                int a = sql.IndexOf('(') + 1, b = sql.LastIndexOf(')');
                Db.Run($"ALTER TABLE {name} ADD COLUMN {sql[a..b].Trim()}", null);
            }
            Db.MakeTriggers(name.Trim('[', ']'), false);
            return;
        }
        if (T[i].Is("DROP"))
        {
            // DROP CONSTRAINT is a no-op here because constraints are never added through ALTER
            // TABLE. SQL Server removes the named constraint or fails if it does not exist.
            i++; if (T[i].Is("CONSTRAINT")) return; if (T[i].Is("COLUMN")) i++;
            foreach (var (s, e) in SplitCommas(T, i, n)) Db.Run($"ALTER TABLE {name} DROP COLUMN {Translator.Q(T[s].Text)}", null);
            return;
        }
        // ALTER COLUMN / NOCHECK ...: ignored (SQLite columns are loosely typed)
    }

    void ExecDrop(List<Token> T)
    {
        string what = T[1].U; int i = 2; bool ifExists = false;
        if (T[i].Is("IF") && T[i + 1].Is("EXISTS")) { ifExists = true; i += 2; }
        foreach (var (s, e) in SplitCommas(T, i, T.Count - 1))
        {
            int k = s; var tr = new Translator(T, this);
            string rawName = T[e - 1].Text;
            switch (what)
            {
                case "TABLE":
                {
                    string nm = tr.Name(ref k);
                    if (!ifExists && !Db.TableExists(nm.Trim('[', ']'), false)) throw new SqlError($"Cannot drop the table '{rawName}', because it does not exist or you do not have permission.", 3701);
                    Db.Run($"DROP TABLE IF EXISTS {nm}", null);
                    break;
                }
                case "VIEW":
                {
                    string nm = tr.Name(ref k);
                    if (!ifExists && !Db.TableExists(nm.Trim('[', ']'))) throw new SqlError($"Cannot drop the view '{rawName}', because it does not exist or you do not have permission.", 3701);
                    Db.Run($"DROP VIEW IF EXISTS {nm}", null);
                    break;
                }
                case "PROC": case "PROCEDURE": case "FUNCTION":
                    if (!S.Procs.Remove(rawName) && !ifExists) throw new SqlError($"Cannot drop the procedure '{rawName}', because it does not exist or you do not have permission.", 3701);
                    Db.Run("DELETE FROM __procs WHERE name=:p0", new List<object> { rawName });
                    break;
            }
        }
    }

    // ---------- transactions ----------
    public void BeginTran()
    {
        lock (S.InTran)
        {
            if (TranCount == 0)
            {
                if (SQLitePCL.raw.sqlite3_get_autocommit(Db.H) != 0) Db.Run("BEGIN", null);
                S.InTran.Add(this);
                Desc = BitConverter.GetBytes(S.NextDesc++);
                TranCount = 1;
                Out?.TranChange(8, Desc, Array.Empty<byte>());
                return;
            }
            TranCount++;
        }
    }
    public void CommitTran()
    {
        lock (S.InTran)
        {
            if (TranCount == 0) throw new SqlError("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
            if (--TranCount > 0) return;
            S.InTran.Remove(this);
            // All sessions share one SQLite transaction, which is committed only when no session
            // still has one open. In SQL Server, each session commits independently.
            if (S.InTran.Count == 0 && SQLitePCL.raw.sqlite3_get_autocommit(Db.H) == 0) Db.Run("COMMIT", null);
            SavepointExists = false;
            Out?.TranChange(9, Array.Empty<byte>(), Desc);
        }
    }
    public void RollbackTran(bool quiet = false)
    {
        lock (S.InTran)
        {
            if (TranCount == 0) { if (quiet) return; throw new SqlError("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903); }
            TranCount = 0;
            S.InTran.Remove(this);
            if (SQLitePCL.raw.sqlite3_get_autocommit(Db.H) == 0) Db.Run("ROLLBACK", null);
            // A rollback in one session undoes the uncommitted work of every other session in a
            // transaction, and a fresh BEGIN is then issued for them; SQL Server isolates each
            // session's transaction.
            if (S.InTran.Count > 0) Db.Run("BEGIN", null);   // other sessions still think they are in a transaction
            SavepointExists = false;
            if (!quiet) Out?.TranChange(10, Array.Empty<byte>(), Desc);
        }
    }
    public void Reset() { foreach (var t in F.Temps) try { Db.Run("DROP TABLE IF EXISTS temp." + t, null); } catch { } F.Temps.Clear(); }
}
