// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Parser.cs: splits a T-SQL batch into statements (T-SQL needs no semicolons) and nests control flow.
namespace SqlServerStandIn;

public sealed class Stmt
{
    public string K;                 // BLOCK, IF, WHILE, TRY, or the statement's first keyword (SELECT, INSERT, EXEC, ...)
    public List<Token> T;            // tokens of a simple statement / condition, ending with an End token
    public Stmt A, B;                // IF: then/else, WHILE: body
    public List<Stmt> Body, Catch;   // BLOCK / TRY
    public int Line;
}

public sealed class Parser
{
    readonly List<Token> T; int p;
    Parser(List<Token> t) { T = t; }

    public static List<Stmt> Parse(List<Token> toks)
    {
        var ps = new Parser(toks); var res = new List<Stmt>();
        while (true) { var s = ps.Statement(); if (s == null) break; res.Add(s); }
        return res;
    }
    public static List<Token> Sub(List<Token> t, int s, int e)
    {
        var l = t.GetRange(s, Math.Max(0, e - s));
        l.Add(new Token { Kind = TK.End, Text = "", Line = e < t.Count ? t[e].Line : 0 });
        return l;
    }

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase) {
        "SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","ELSE","WHILE","BEGIN","END","EXEC","EXECUTE","RETURN","PRINT","CREATE","DROP","ALTER",
        "RAISERROR","TRUNCATE","COMMIT","ROLLBACK","SAVE","BREAK","CONTINUE","USE","THROW","GOTO","WAITFOR","GRANT","DENY","REVOKE","MERGE","CHECKPOINT","DBCC" };

    static readonly HashSet<string> Known = new(Starts.Concat(new[] { "WITH", "OPEN", "CLOSE", "FETCH", "DEALLOCATE", "EXEC" }), StringComparer.OrdinalIgnoreCase);

    bool IsStart(int j)
    {
        var t = T[j];
        if (t.Kind != TK.Ident || t.Quoted) return false;
        if (Starts.Contains(t.Text)) return true;
        switch (t.U)
        {
            case "WITH": return T[j + 1].Kind == TK.Ident && !Translator.IsKw(T[j + 1]) && !T[j + 1].Is("TIES") && (T[j + 2].Is("AS") || T[j + 2].IsOp("("));
            case "OPEN": case "CLOSE": case "DEALLOCATE": return T[j + 1].Kind == TK.Ident && !Translator.IsKw(T[j + 1]) && (j == 0 || !T[j - 1].IsOp(","));
            case "FETCH": return j == 0 || !(T[j - 1].Is("ROWS") || T[j - 1].Is("ROW"));
        }
        return false;
    }

    Token Cur => T[p];
    void SkipSemis() { while (Cur.IsOp(";")) p++; }

    Stmt Statement()
    {
        SkipSemis();
        var t = Cur; int line = t.Line;
        if (t.Kind == TK.End) return null;
        if (t.Is("BEGIN"))
        {
            var nx = T[p + 1];
            if (nx.Is("TRAN") || nx.Is("TRANSACTION") || nx.Is("DISTRIBUTED")) return Simple("BEGINTRAN", 2 + (nx.Is("DISTRIBUTED") ? 1 : 0));
            if (nx.Is("TRY"))
            {
                p += 2; var body = Until("TRY"); p += 2;
                if (!(Cur.Is("BEGIN") && T[p + 1].Is("CATCH"))) throw new SqlError("Incorrect syntax near 'END TRY'.", 102);
                p += 2; var c = Until("CATCH"); p += 2;
                return new Stmt { K = "TRY", Body = body, Catch = c, Line = line };
            }
            p++; var b = Until(null); p++;
            return new Stmt { K = "BLOCK", Body = b, Line = line };
        }
        if (t.Is("IF") || t.Is("WHILE"))
        {
            p++; int st = p; ScanTo(null);
            var s = new Stmt { K = t.U, T = Sub(T, st, p), Line = line };
            s.A = Statement() ?? throw new SqlError("Incorrect syntax near the end of the batch.", 102);
            if (t.Is("IF")) { SkipSemis(); if (Cur.Is("ELSE")) { p++; s.B = Statement(); } }
            return s;
        }
        // The statement takes every remaining token of the batch, but this stub never checks that
        // it is the batch's first statement, which SQL Server requires of CREATE or ALTER for
        // procedures, views, functions and triggers and otherwise rejects.
        if ((t.Is("CREATE") || t.Is("ALTER")) && (T[p + 1].Is("PROC") || T[p + 1].Is("PROCEDURE") || T[p + 1].Is("VIEW") || T[p + 1].Is("FUNCTION") || T[p + 1].Is("TRIGGER") || T[p + 1].Is("OR")))
        {
            int st = p; while (Cur.Kind != TK.End) p++;
            return new Stmt { K = t.U, T = Sub(T, st, p), Line = line };
        }
        if (t.Is("ELSE") || t.Is("END")) throw new SqlError($"Incorrect syntax near the keyword '{t.Text.ToUpperInvariant()}'.", 156, 15);
        if (t.Kind == TK.Ident && T[p + 1].IsOp(":") && !Translator.IsKw(t)) { p += 2; return Statement(); }  // label
        if (t.Is("COMMIT") || t.Is("ROLLBACK") || t.Is("SAVE")) return Simple(t.U, 1 + (T[p + 1].Is("TRAN") || T[p + 1].Is("TRANSACTION") || T[p + 1].Is("WORK") ? 1 : 0));
        if (t.Is("BREAK") || t.Is("CONTINUE")) return Simple(t.U, 1);
        if (t.Is("RETURN") && (IsStart(p + 1) || T[p + 1].Kind == TK.End || T[p + 1].IsOp(";"))) return Simple("RETURN", 1);
        if (t.Kind != TK.Ident && t.Kind != TK.Op) throw new SqlError($"Incorrect syntax near '{t}'.", 102, 15);
        {
            int st = p; string kind = t.U == "EXECUTE" ? "EXEC" : t.U;
            p++; ScanTo(kind);
            var s = new Stmt { K = kind, T = Sub(T, st, p), Line = line };
            if (!Known.Contains(kind))
            {
                // a batch may start with a bare procedure name: "proc args" means "exec proc args"
                if (st != 0 || t.Kind != TK.Ident || t.Quoted && false) throw new SqlError($"Incorrect syntax near '{t}'.", 102, 15);
                s.K = "EXEC"; s.T.Insert(0, new Token { Kind = TK.Ident, Text = "EXEC", Line = line });
            }
            if (Cur.IsOp(";")) p++;
            return s;
        }
    }

    Stmt Simple(string kind, int n)
    {
        int st = p, line = Cur.Line; p += n;
        if ((Cur.Kind == TK.Ident && !IsStart(p) && !Translator.IsKw(Cur)) || Cur.Kind == TK.Var) p++;   // transaction name
        return new Stmt { K = kind, T = Sub(T, st, p), Line = line };
    }

    List<Stmt> Until(string what)   // statements up to END [what]
    {
        var l = new List<Stmt>();
        while (true)
        {
            SkipSemis();
            if (Cur.Kind == TK.End) throw new SqlError("Incorrect syntax near the end of the batch; missing END.", 102);
            if (Cur.Is("END") && (what == null || T[p + 1].Is(what))) return l;
            l.Add(Statement());
        }
    }

    void ScanTo(string kind)
    {
        int depth = 0, caseD = 0, selects = 0; bool values = false, set = false, main = false;
        while (Cur.Kind != TK.End)
        {
            var t = Cur;
            if (t.IsOp("(")) depth++;
            else if (t.IsOp(")")) { depth--; if (depth < 0) throw new SqlError("Incorrect syntax near ')'.", 102, 15); }
            else if (depth == 0)
            {
                if (t.IsOp(";")) break;
                if (t.Is("CASE")) caseD++;
                else if (t.Is("END")) { if (caseD > 0) caseD--; else break; }
                else if (t.Is("ELSE")) { if (caseD == 0) break; }
                else if (IsStart(p))
                {
                    var prev = T[p - 1]; bool ok = false;
                    if (t.Is("SELECT") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) ok = true;
                    else if (kind == "INSERT" && (t.Is("SELECT") || t.Is("EXEC") || t.Is("EXECUTE") || t.Is("WITH")) && !values && selects == 0) { ok = true; selects++; }
                    else if (kind == "UPDATE" && t.Is("SET") && !set) { ok = true; set = true; }
                    else if (kind == "WITH" && !main && (t.Is("SELECT") || t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE"))) { ok = true; main = true; if (t.Is("INSERT")) kind = "INSERT"; if (t.Is("UPDATE")) kind = "UPDATE"; }
                    else if (kind == "DECLARE" && t.Is("SELECT") && prev.Is("FOR")) ok = true;
                    else if (kind == "SET" && t.Is("SELECT") && prev.Is("FOR")) ok = true;
                    if (!ok) break;
                }
                else if (t.Is("VALUES")) values = true;
            }
            p++;
        }
    }
}
