// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Lexer.cs: T-SQL tokenizer.
using System.Text;

namespace SqlServerStandIn;

public enum TK { Ident, Number, String, Var, SysVar, Op, End }

public sealed class Token
{
    public TK Kind;
    public string Text;      // identifier name (brackets removed), string content (unescaped), operator text, number text
    public bool Quoted;      // [x] or "x" identifier
    public bool NPrefix;     // N'...'
    public int Line;
    public string U => Kind == TK.Ident && !Quoted ? Text.ToUpperInvariant() : "";
    public bool Is(string kw) => Kind == TK.Ident && !Quoted && string.Equals(Text, kw, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == TK.Op && Text == op;
    public override string ToString() => Kind switch
    {
        TK.String => (NPrefix ? "N'" : "'") + Text.Replace("'", "''") + "'",
        TK.Ident when Quoted => "[" + Text + "]",
        _ => Text
    };
}

public static class Lexer
{
    public static List<Token> Lex(string s)
    {
        var list = new List<Token>();
        int i = 0, line = 1, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (c == '\n') { line++; i++; continue; }
            if (char.IsWhiteSpace(c) || c == '\uFEFF') { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            // A block comment that never closes is consumed to the end of the text without any
            // error in this stub, unlike SQL Server, which reports that the end comment mark is
            // missing.
            if (c == '/' && i + 1 < n && s[i + 1] == '*')
            {
                int depth = 0;
                while (i < n)
                {
                    if (s[i] == '/' && i + 1 < n && s[i + 1] == '*') { depth++; i += 2; continue; }
                    if (s[i] == '*' && i + 1 < n && s[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; continue; }
                    if (s[i] == '\n') line++;
                    i++;
                }
                continue;
            }
            var t = new Token { Line = line };
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { t.NPrefix = true; i++; c = '\''; }
            if (c == '\'')
            {
                var sb = new StringBuilder(); i++;
                while (true)
                {
                    if (i >= n) throw new SqlError("Unclosed quotation mark after the character string '" + sb + "'.", 105);
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    if (s[i] == '\n') line++;
                    sb.Append(s[i++]);
                }
                t.Kind = TK.String; t.Text = sb.ToString(); list.Add(t); continue;
            }
            // A double-quoted name is always read as an identifier here, as under
            // QUOTED_IDENTIFIER ON, whereas SQL Server with that setting off reads it as a string
            // literal.
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder(); i++;
                while (i < n)
                {
                    if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                t.Kind = TK.Ident; t.Quoted = true; t.Text = sb.ToString(); list.Add(t); continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int st = i;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                    t.Kind = TK.Number; t.Text = s.Substring(st, i - st); list.Add(t); continue;
                }
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < n && char.IsDigit(s[i + 2]))))
                { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                t.Kind = TK.Number; t.Text = s.Substring(st, i - st); list.Add(t); continue;
            }
            if (c == '@' || c == '#' || char.IsLetter(c) || c == '_' || c > 127)
            {
                int st = i;
                if (c == '@' && i + 1 < n && s[i + 1] == '@') i += 2; else i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$' || (s[i] > 127 && !char.IsWhiteSpace(s[i]) && s[i] != '\uFF08' && s[i] != '\uFF09' && s[i] != '\uFF0C'))) i++;
                string w = s.Substring(st, i - st);
                t.Text = w;
                t.Kind = w.StartsWith("@@") ? TK.SysVar : w.StartsWith("@") ? TK.Var : TK.Ident;
                list.Add(t); continue;
            }
            string[] ops = { "<>", "!=", ">=", "<=", "!<", "!>", "+=", "-=", "*=", "/=", "::" };
            string op = null;
            if (i + 1 < n) { var two = s.Substring(i, 2); if (Array.IndexOf(ops, two) >= 0) op = two; }
            op ??= c.ToString();
            t.Kind = TK.Op; t.Text = op; i += op.Length; list.Add(t);
        }
        list.Add(new Token { Kind = TK.End, Text = "", Line = line });
        return list;
    }

    /// Splits a script into batches at lines consisting of GO.
    public static List<(string text, int line)> SplitBatches(string script)
    {
        var res = new List<(string, int)>();
        var sb = new StringBuilder(); int start = 1, ln = 0;
        foreach (var raw in script.Replace("\r\n", "\n").Split('\n'))
        {
            ln++;
            var tr = raw.Trim().TrimEnd(';');
            // A count after GO is checked to be a number but is then ignored, so the batch is kept
            // once, whereas sqlcmd and SQL Server Management Studio run that batch the given
            // number of times.
            if (tr.Equals("GO", StringComparison.OrdinalIgnoreCase) || (tr.StartsWith("GO ", StringComparison.OrdinalIgnoreCase) && int.TryParse(tr[3..].Trim(), out _)))
            {
                if (sb.ToString().Trim().Length > 0) res.Add((sb.ToString(), start));
                sb.Clear(); start = ln + 1; continue;
            }
            sb.Append(raw).Append('\n');
        }
        if (sb.ToString().Trim().Length > 0) res.Add((sb.ToString(), start));
        return res;
    }
}

public sealed class SqlError : Exception
{
    public int Number; public byte Class = 16; public byte State = 1; public int Line = 1; public string Proc = "";
    public SqlError(string msg, int number = 50000, byte cls = 16) : base(msg) { Number = number; Class = cls; }
}
