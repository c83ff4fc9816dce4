// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Tds.cs: TDS 7.4 protocol (prelogin, login, SQL batch, RPC, transaction manager, attention) for one client connection.
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// Type of a result column / RPC parameter, as a TDS TYPE_INFO.
public sealed class TypeInfo
{
    public byte Type; public int MaxLen; public byte Prec, Scale; public byte[] Collation;
    public bool Plp => (Type is 0xE7 or 0xA7 or 0xA5 or 0xEF or 0xAF or 0xAD) && MaxLen == 0xFFFF || Type == 0xF1;
    public static readonly byte[] DefaultCollation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS（代码页 936）
}

public sealed class Buf
{
    public MemoryStream M = new();
    public void U8(int v) => M.WriteByte((byte)v);
    public void U16(int v) { M.WriteByte((byte)v); M.WriteByte((byte)(v >> 8)); }
    public void U32(uint v) { for (int i = 0; i < 4; i++) M.WriteByte((byte)(v >> (8 * i))); }
    public void I32(int v) => U32((uint)v);
    public void U64(ulong v) { for (int i = 0; i < 8; i++) M.WriteByte((byte)(v >> (8 * i))); }
    public void Bytes(byte[] b) => M.Write(b, 0, b.Length);
    public void BVarchar(string s) { s ??= ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public long Pos => M.Position;
}

public sealed class Reader
{
    readonly byte[] b; public int P;
    public Reader(byte[] data, int pos = 0) { b = data; P = pos; }
    public bool More => P < b.Length;
    public byte U8() => b[P++];
    public ushort U16() { var v = BitConverter.ToUInt16(b, P); P += 2; return v; }
    public uint U32() { var v = BitConverter.ToUInt32(b, P); P += 4; return v; }
    public ulong U64() { var v = BitConverter.ToUInt64(b, P); P += 8; return v; }
    public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, P, r, 0, n); P += n; return r; }
    public string Str(int chars) { var s = Encoding.Unicode.GetString(b, P, chars * 2); P += chars * 2; return s; }
    public string BVarchar() => Str(U8());
    public string UsVarchar() => Str(U16());
}

public sealed class TdsSession : IOut
{
    readonly Socket sock; readonly NetworkStream ns; readonly Server S; readonly Interp I;
    int packetSize = 4096; byte packetId;
    Buf o = new();
    static readonly Encoding Ansi;
    static TdsSession() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); Ansi = Encoding.GetEncoding(936); }

    public TdsSession(Socket s, Server srv) { sock = s; ns = new NetworkStream(s, true); S = srv; I = new Interp(srv, this); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, payload) = ReadMessage();
                if (type < 0) break;
                o = new Buf();
                if ((status & 0x18) != 0) lock (S.Db.Lock) { I.Reset(); I.NoCount = false; }
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(payload); break;
                    case 0x01: Locked(() => Batch(payload)); break;
                    case 0x03: Locked(() => Rpc(payload)); break;
                    case 0x0E: Locked(() => TransMgr(payload)); break;
                    // An attention only gets a DONE with the attention bit set. Each request runs
                    // to completion before the next read, so nothing is cancelled, unlike SQL
                    // Server, which stops the running request.
                    case 0x06: Done(0xFD, 0x20, 0, 0); Send(0x04); break;
                    default: Console.Error.WriteLine($"stand-in: unsupported packet type 0x{type:X2}"); Message(new SqlError("Unsupported request.", 50000), true); Done(0xFD, 0x02, 0, 0); Send(0x04); break;
                }
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.Error.WriteLine("stand-in session: " + e); }
        finally
        {
            lock (S.Db.Lock) { try { I.RollbackTran(true); I.Reset(); } catch { } }
            try { sock.Close(); } catch { }
        }
    }

    void Locked(Action a)
    {
        lock (S.Db.Lock)
        {
            try { a(); }
            catch (SqlError e) { Message(e, true); Done(0xFD, 0x02, 0, 0); }
            catch (Exception e) { Console.Error.WriteLine("stand-in: " + e); Message(new SqlError("stand-in internal error: " + e.Message, 50000), true); Done(0xFD, 0x02, 0, 0); }
            finally { I.RpcMode = false; }
        }
        Send(0x04);
    }

    // ---------- packets ----------
    (int type, int status, byte[] payload) ReadMessage()
    {
        var ms = new MemoryStream(); int type = -1, status, first = -1;
        var h = new byte[8];
        do
        {
            if (!ReadFull(h, 8)) return (-1, 0, null);
            type = h[0]; status = h[1]; if (first < 0) first = status;
            int len = (h[2] << 8) | h[3];
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return (-1, 0, null);
            ms.Write(body);
        } while ((status & 1) == 0);
        return (type, first, ms.ToArray());
    }
    bool ReadFull(byte[] b, int n)
    {
        int got = 0;
        while (got < n) { int r = ns.Read(b, got, n - got); if (r <= 0) return false; got += r; }
        return true;
    }
    void Send(byte type)
    {
        var data = o.M.ToArray(); int max = packetSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
            var pk = new byte[n + 8];
            // Bytes 4 and 5 (the SPID) hold the same fixed value for every session, unlike SQL
            // Server, which reports each connection's own session id.
            pk[0] = type; pk[1] = (byte)(last ? 1 : 0); pk[2] = (byte)((n + 8) >> 8); pk[3] = (byte)(n + 8); pk[4] = 0; pk[5] = 0x33; pk[6] = ++packetId; pk[7] = 0;
            Array.Copy(data, off, pk, 8, n);
            ns.Write(pk, 0, pk.Length);
            off += n;
        } while (off < data.Length);
        ns.Flush();
        o = new Buf();
    }

    // ---------- login ----------
    void PreLogin()
    {
        // options: VERSION (6 bytes), ENCRYPTION (1 byte) = NOT_SUP
        o.U8(0x00); o.U8(0); o.U8(11); o.U8(0); o.U8(6);
        o.U8(0x01); o.U8(0); o.U8(17); o.U8(0); o.U8(1);
        o.U8(0xFF);
        o.Bytes(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 });
        // The ENCRYPTION option is always answered as not supported, so no TLS is set up, unlike
        // SQL Server, which can negotiate encrypted connections.
        o.U8(0x02);
        Send(0x04);
    }

    /// <summary>
    /// Any login is accepted because the user name and password in the LOGIN7 record are never
    /// read, unlike SQL Server, which rejects bad credentials. The requested database is echoed
    /// back without checking that it exists, where SQL Server would fail the login.
    /// </summary>
    void Login(byte[] p)
    {
        int reqSize = (int)BitConverter.ToUInt32(p, 8);
        int dbOff = BitConverter.ToUInt16(p, 68), dbLen = BitConverter.ToUInt16(p, 70);
        string db = dbLen > 0 ? Encoding.Unicode.GetString(p, dbOff, dbLen * 2) : "master";
        EnvChange(1, db, "master");
        o.U8(0xE3); o.U16(1 + 1 + 5 + 1); o.U8(7); o.U8(5); o.Bytes(TypeInfo.DefaultCollation); o.U8(0);
        // LOGINACK
        var name = "Microsoft SQL Server";
        o.U8(0xAD); o.U16(1 + 4 + 1 + name.Length * 2 + 4); o.U8(1); o.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); o.BVarchar(name); o.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
        if (reqSize >= 512 && reqSize <= 32767) { EnvChange(4, reqSize.ToString(), "4096"); }
        Done(0xFD, 0, 0, 0);
        Send(0x04);
        if (reqSize >= 512 && reqSize <= 32767) packetSize = reqSize;
    }
    void EnvChange(int type, string nv, string ov)
    {
        o.U8(0xE3); o.U16(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2); o.U8(type); o.BVarchar(nv); o.BVarchar(ov);
    }

    static int SkipHeaders(byte[] p) => p.Length >= 4 && BitConverter.ToUInt32(p, 0) is var n && n >= 4 && n <= p.Length && n < 1000 ? (int)n : 0;

    // ---------- requests ----------
    void Batch(byte[] p)
    {
        int off = SkipHeaders(p);
        string sql = Encoding.Unicode.GetString(p, off, p.Length - off);
        I.RpcMode = false;
        I.RunBatch(sql, false);
        Done(0xFD, 0, 0, 0);
    }

    void Rpc(byte[] p)
    {
        var r = new Reader(p, SkipHeaders(p));
        while (r.More)
        {
            string name = null; int id = 0;
            ushort nl = r.U16();
            if (nl == 0xFFFF) id = r.U16(); else name = r.Str(nl);
            r.U16();   // option flags
            var prms = new List<(string name, byte status, TypeInfo ti, object value)>();
            while (r.More && r.b0() is not (0x80 or 0xFF))
            {
                string pn = r.BVarchar(); byte st = r.U8();
                var ti = ReadTypeInfo(r); var v = ReadValue(r, ti);
                prms.Add((pn, st, ti, v));
            }
            bool more = r.More; if (more) r.U8();
            I.RpcMode = true;
            int ret = 0;
            var outs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (id == 10 || (name != null && name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
            {
                string stmt = Fn.Str(prms[0].value), decl = prms.Count > 1 ? Fn.Str(prms[1].value) : null;
                var vars = I.ExecuteSql(stmt, decl, prms.Skip(2).Select(x => (string.IsNullOrEmpty(x.name) ? null : x.name, x.value)).ToList());
                foreach (var x in prms.Skip(2)) if ((x.status & 1) != 0 && x.name != null && vars.TryGetValue("@" + x.name.TrimStart('@'), out var v)) outs[x.name] = v.Value;
            }
            else if (name != null)
            {
                var a = prms.Select(x => (string.IsNullOrEmpty(x.name) ? null : x.name, x.value, (x.status & 1) != 0)).ToList();
                ret = I.CallProcRpc(name, a, out outs);
            }
            else throw new SqlError($"RPC procedure id {id} is not supported by the stand-in.", 50000);
            o.U8(0x79); o.I32(ret);
            for (int k = 0; k < prms.Count; k++)
            {
                var x = prms[k];
                if ((x.status & 1) == 0 || !outs.TryGetValue(x.name ?? "", out var val)) continue;
                var ti = x.ti.Type is 0x63 or 0x23 or 0x22 ? new TypeInfo { Type = x.ti.Type == 0x22 ? (byte)0xA5 : (byte)0xE7, MaxLen = 0xFFFF, Collation = TypeInfo.DefaultCollation } : x.ti;
                o.U8(0xAC); o.U16(k); o.BVarchar(x.name); o.U8(1); o.U32(0); o.U16(1);
                WriteTypeInfo(ti); WriteValue(ti, val);
            }
            Done(0xFE, more ? 0x01 : 0, 0, 0);
        }
    }

    void TransMgr(byte[] p)
    {
        var r = new Reader(p, SkipHeaders(p));
        int req = r.U16();
        switch (req)
        {
            case 5: I.BeginTran(); break;
            case 7: if (I.TranCount > 0) { I.TranCount = 1; I.CommitTran(); } else throw new SqlError("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902); break;
            case 8:
            {
                string nm = r.More ? r.BVarchar() : "";
                if (nm.Length > 0 && I.TranCount > 0) S.Db.Run("ROLLBACK TO [" + nm + "]", null); else I.RollbackTran();
                break;
            }
            case 9: { string nm = r.BVarchar(); S.Db.Run("SAVEPOINT [" + nm + "]", null); break; }
            // Only begin, commit, rollback and save requests are handled. Other transaction
            // manager requests that SQL Server accepts, such as distributed-transaction requests,
            // end in error 50000.
            default: throw new SqlError($"Transaction manager request {req} is not supported.", 50000);
        }
        Done(0xFD, 0, 0, 0);
    }

    // ---------- IOut ----------
    public void Done(int token, int status, int cmd, long count) { o.U8(token); o.U16(status); o.U16(cmd); o.U64((ulong)count); }
    public void Done(ushort cmd, long count, bool inProc, bool noCount) => Done(inProc ? 0xFF : 0xFD, 0x01 | (noCount ? 0 : 0x10), cmd, count);
    public void Message(SqlError e, bool isError)
    {
        var b = new Buf();
        // The server name in every message is the fixed text localhost, not the instance name that
        // SQL Server sends.
        b.I32(e.Number); b.U8(e.State); b.U8(isError ? Math.Max((byte)11, e.Class) : Math.Min((byte)10, e.Class)); b.UsVarchar(e.Message); b.BVarchar("localhost"); b.BVarchar(e.Proc ?? ""); b.I32(e.Line);
        o.U8(isError ? 0xAA : 0xAB); o.U16((int)b.Pos); o.Bytes(b.M.ToArray());
    }
    public void TranChange(byte type, byte[] nv, byte[] ov)
    {
        o.U8(0xE3); o.U16(1 + 1 + nv.Length + 1 + ov.Length); o.U8(type); o.U8(nv.Length); o.Bytes(nv); o.U8(ov.Length); o.Bytes(ov);
    }

    public void ResultSet(QueryResult r, bool inProc)
    {
        int n = r.Names.Length;
        if (n == 0) { Done(Cmd.Select, r.Rows.Count, inProc, false); return; }
        var cols = new TypeInfo[n];
        for (int i = 0; i < n; i++) cols[i] = Describe(r, i);
        o.U8(0x81); o.U16(n);
        for (int i = 0; i < n; i++) { o.U32(0); o.U16(0x0009); WriteTypeInfo(cols[i]); o.BVarchar(r.Names[i]); }
        foreach (var row in r.Rows)
        {
            o.U8(0xD1);
            for (int i = 0; i < n; i++) WriteValue(cols[i], row[i]);
        }
        Done(inProc ? 0xFF : 0xFD, 0x11, Cmd.Select, r.Rows.Count);
    }

    /// <summary>
    /// Column metadata is guessed from the declared type text and the actual row values. The same
    /// column can therefore be reported with different types across queries; for example, an int is
    /// widened to an 8-byte integer when a value overflows. SQL Server instead reports the declared
    /// column type.
    /// </summary>
    static TypeInfo Describe(QueryResult r, int i)
    {
        string dt = r.DeclTypes[i];
        char cls = dt != null ? Fn.TypeClass(dt) : '?';
        bool Fits(char c, object v) => v switch
        {
            null => true,
            long => c is 'i' or 'n' or 'f' or 'b' or 's',
            double d => c is 'n' or 'f' or 's' || (c == 'i' && d == Math.Floor(d)),
            string s => c switch { 's' => true, 'd' => Fn.ParseDate(s) != null, 'b' => s.Trim().ToLowerInvariant() is "true" or "false" || Fn.TryNum(s, out _), 'x' => true, _ => s.Trim() != "" && Fn.TryNum(s, out _) },
            byte[] => c is 'x' or 's',
            _ => false
        };
        if (cls != '?' && !r.Rows.All(row => Fits(cls, row[i]))) cls = '?';
        string baseT = Fn.BaseType(dt);
        if (cls == '?')
        {
            var vals = r.Rows.Select(row => row[i]).Where(v => v != null).ToList();
            cls = vals.Count == 0 ? 's' : vals.All(v => v is long) ? 'i' : vals.All(v => v is long or double) ? 'f' : vals.All(v => v is byte[]) ? 'x' : 's';
            baseT = cls == 'i' ? "int" : "";
        }
        switch (cls)
        {
            case 'i':
            {
                int len = baseT switch { "bigint" => 8, "smallint" => 2, "tinyint" => 1, _ => 4 };
                long max = len switch { 1 => 255, 2 => short.MaxValue, 4 => int.MaxValue, _ => long.MaxValue }, min = len switch { 1 => 0, 2 => short.MinValue, 4 => int.MinValue, _ => long.MinValue };
                if (r.Rows.Any(row => row[i] != null && (Fn.ToLong(row[i]) > max || Fn.ToLong(row[i]) < min))) len = 8;
                return new TypeInfo { Type = 0x26, MaxLen = len };
            }
            case 'n':
            {
                int scale = 0;
                if (baseT is "money" or "smallmoney") scale = 4;
                else if (dt.Contains(',')) int.TryParse(dt.Split(',')[1].TrimEnd(')', ' '), out scale);
                // Precision is always reported as 38 whatever the declared type, unlike SQL
                // Server, which reports the column's own precision.
                return new TypeInfo { Type = 0x6A, MaxLen = 17, Prec = 38, Scale = (byte)Math.Clamp(scale, 0, 20) };
            }
            case 'f': return new TypeInfo { Type = 0x6D, MaxLen = baseT == "real" ? 4 : 8 };
            case 'b': return new TypeInfo { Type = 0x68, MaxLen = 1 };
            case 'd': return new TypeInfo { Type = 0x6F, MaxLen = 8 };
            case 'x': return new TypeInfo { Type = 0xA5, MaxLen = 0xFFFF };
        }
        bool big = r.Rows.Any(row => Fn.Str(row[i]) is string s && s.Length > 4000);
        return new TypeInfo { Type = 0xE7, MaxLen = big ? 0xFFFF : 8000, Collation = TypeInfo.DefaultCollation };
    }

    // ---------- types ----------
    void WriteTypeInfo(TypeInfo t)
    {
        o.U8(t.Type);
        switch (t.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: o.U8(t.MaxLen); break;
            case 0x6A: case 0x6C: o.U8(t.MaxLen); o.U8(t.Prec); o.U8(t.Scale); break;
            case 0x29: case 0x2A: case 0x2B: o.U8(t.Scale); break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: o.U16(t.MaxLen); o.Bytes(t.Collation ?? TypeInfo.DefaultCollation); break;
            case 0xA5: case 0xAD: o.U16(t.MaxLen); break;
        }
    }

    static readonly DateTime Base1900 = new(1900, 1, 1);
    void WriteValue(TypeInfo t, object v)
    {
        if (v is DBNull) v = null;
        switch (t.Type)
        {
            case 0x26:
                if (v == null) { o.U8(0); return; }
                long l = Fn.ToLong(v); o.U8(t.MaxLen); for (int k = 0; k < t.MaxLen; k++) o.U8((int)(l >> (8 * k))); return;
            case 0x68: if (v == null) { o.U8(0); return; } o.U8(1); o.U8(Fn.Convert_("bit", v, -1, false) is long b && b != 0 ? 1 : 0); return;
            case 0x6D:
                if (v == null) { o.U8(0); return; }
                o.U8(t.MaxLen); o.Bytes(t.MaxLen == 4 ? BitConverter.GetBytes((float)Fn.ToDouble(v)) : BitConverter.GetBytes(Fn.ToDouble(v))); return;
            case 0x6E:
            {
                if (v == null) { o.U8(0); return; }
                long m = (long)Math.Round((decimal)Fn.ToDouble(v) * 10000m);
                o.U8(t.MaxLen); if (t.MaxLen == 4) o.I32((int)m); else { o.I32((int)(m >> 32)); o.U32((uint)m); }
                return;
            }
            case 0x6A: case 0x6C:
            {
                if (v == null) { o.U8(0); return; }
                decimal d = v is long lv ? lv : (decimal)Fn.ToDouble(v);
                d = Math.Round(d, Math.Min((int)t.Scale, 28), MidpointRounding.AwayFromZero);
                var mag = BigInteger.Abs(new BigInteger(d * (decimal)Math.Pow(10, Math.Min((int)t.Scale, 28))));
                int n = t.MaxLen - 1; var bytes = mag.ToByteArray(); var outb = new byte[n];
                Array.Copy(bytes, outb, Math.Min(n, bytes.Length));
                o.U8(t.MaxLen); o.U8(d >= 0 ? 1 : 0); o.Bytes(outb);
                return;
            }
            case 0x6F:
            {
                if (v == null) { o.U8(0); return; }
                var d = Fn.ToDate(v);
                if (t.MaxLen == 4) { o.U8(4); o.U16((d.Date - Base1900).Days); o.U16((int)d.TimeOfDay.TotalMinutes); return; }
                int days = (d.Date - Base1900).Days; long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000) { days++; ticks = 0; }
                o.U8(8); o.I32(days); o.U32((uint)ticks); return;
            }
            case 0x28:
            {
                if (v == null) { o.U8(0); return; }
                int days = (Fn.ToDate(v).Date - DateTime.MinValue).Days; o.U8(3); o.U8(days); o.U8(days >> 8); o.U8(days >> 16); return;
            }
            case 0x2A: case 0x29:
            {
                if (v == null) { o.U8(0); return; }
                var d = Fn.ToDate(v); int tl = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
                long tt = d.TimeOfDay.Ticks / (long)Math.Pow(10, 7 - t.Scale);
                o.U8(tl + (t.Type == 0x2A ? 3 : 0)); for (int k = 0; k < tl; k++) o.U8((int)(tt >> (8 * k)));
                if (t.Type == 0x2A) { int days = (d.Date - DateTime.MinValue).Days; o.U8(days); o.U8(days >> 8); o.U8(days >> 16); }
                return;
            }
            case 0x24: if (v == null) { o.U8(0); return; } o.U8(16); o.Bytes(Guid.TryParse(Fn.Str(v), out var g) ? g.ToByteArray() : new byte[16]); return;
        }
        byte[] data = v == null ? null : t.Type is 0xA5 or 0xAD ? (v is byte[] bb ? bb : Encoding.Unicode.GetBytes(Fn.Str(v))) : t.Type is 0xA7 or 0xAF ? Ansi.GetBytes(Fn.Str(v)) : Encoding.Unicode.GetBytes(Fn.Str(v));
        if (t.Plp)
        {
            if (data == null) { o.U64(ulong.MaxValue); return; }
            o.U64((ulong)data.Length);
            if (data.Length > 0) { o.U32((uint)data.Length); o.Bytes(data); }
            o.U32(0);
            return;
        }
        if (data == null) { o.U16(0xFFFF); return; }
        if (data.Length > t.MaxLen) Array.Resize(ref data, t.MaxLen);
        o.U16(data.Length); o.Bytes(data);
    }

    static TypeInfo ReadTypeInfo(Reader r)
    {
        var t = new TypeInfo { Type = r.U8() };
        switch (t.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: t.MaxLen = r.U8(); break;
            case 0x6A: case 0x6C: t.MaxLen = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
            case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: t.MaxLen = r.U16(); t.Collation = r.Bytes(5); break;
            case 0xA5: case 0xAD: t.MaxLen = r.U16(); break;
            case 0x63: case 0x23: t.MaxLen = (int)r.U32(); t.Collation = r.Bytes(5); break;
            case 0x22: t.MaxLen = (int)r.U32(); break;
            case 0xF1: if (r.U8() != 0) { r.BVarchar(); r.BVarchar(); r.UsVarchar(); } break;
            case 0x30: t.MaxLen = 1; break; case 0x32: t.MaxLen = 1; break; case 0x34: t.MaxLen = 2; break; case 0x38: t.MaxLen = 4; break;
            case 0x7F: t.MaxLen = 8; break; case 0x3B: t.MaxLen = 4; break; case 0x3E: t.MaxLen = 8; break; case 0x3D: t.MaxLen = 8; break;
            case 0x3A: t.MaxLen = 4; break; case 0x3C: t.MaxLen = 8; break; case 0x7A: t.MaxLen = 4; break; case 0x1F: t.MaxLen = 0; break;
            case 0x28: break;
            // Types not listed here fail, for example table-valued parameters, while SQL Server
            // accepts them.
            default: throw new SqlError($"Parameter type 0x{t.Type:X2} is not supported by the stand-in.", 50000);
        }
        return t;
    }

    static object ReadValue(Reader r, TypeInfo t)
    {
        byte ty = t.Type; int len;
        switch (ty)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3B: case 0x3E: case 0x3D: case 0x3A: case 0x3C: case 0x7A: len = t.MaxLen; break;
            case 0x1F: return null;
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: case 0x6A: case 0x6C: case 0x28: case 0x29: case 0x2A: case 0x2B:
                len = r.U8(); if (len == 0) return null; break;
            case 0x63: case 0x23: case 0x22:
            {
                int n = (int)r.U32(); if (n == -1 || n == unchecked((int)0xFFFFFFFF)) return null;
                var b = r.Bytes(n); return ty == 0x63 ? Encoding.Unicode.GetString(b) : ty == 0x23 ? Ansi.GetString(b) : b;
            }
            default:
            {
                byte[] b;
                if (t.Plp)
                {
                    ulong total = r.U64(); if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    while (true) { uint cl = r.U32(); if (cl == 0) break; ms.Write(r.Bytes((int)cl)); }
                    b = ms.ToArray();
                }
                else { int n = r.U16(); if (n == 0xFFFF) return null; b = r.Bytes(n); }
                return ty switch { 0xE7 or 0xEF or 0xF1 => Encoding.Unicode.GetString(b), 0xA7 or 0xAF => Ansi.GetString(b), _ => b };
            }
        }
        var d = r.Bytes(len);
        switch (ty)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
            { long v = 0; for (int k = len - 1; k >= 0; k--) v = (v << 8) | d[k]; if (ty != 0x30 && len < 8 && ty != 0x68 && (d[len - 1] & 0x80) != 0) v -= 1L << (8 * len); return ty == 0x68 || ty == 0x32 ? (v != 0 ? 1L : 0L) : v; }
            case 0x3B: case 0x3E: case 0x6D: return len == 4 ? BitConverter.ToSingle(d, 0) : BitConverter.ToDouble(d, 0);
            case 0x3C: case 0x7A: case 0x6E:
                return len == 4 ? BitConverter.ToInt32(d, 0) / 10000.0 : (double)((decimal)(((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m);
            case 0x3D: case 0x3A: case 0x6F:
                if (len == 4) return Fn.FormatDate(Base1900.AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2)));
                return Fn.FormatDate(Base1900.AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) / 0.3)));
            case 0x6A: case 0x6C:
            {
                var mag = new BigInteger(d.AsSpan(1), true);
                decimal v = (decimal)mag / (decimal)Math.Pow(10, t.Scale);
                if (d[0] == 0) v = -v;
                return (double)v;
            }
            case 0x24: return new Guid(d).ToString().ToUpperInvariant();
            case 0x28: return Fn.FormatDate(DateTime.MinValue.AddDays(d[0] | d[1] << 8 | d[2] << 16));
            case 0x29: case 0x2A: case 0x2B:
            {
                int tl = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5; long tt = 0;
                for (int k = tl - 1; k >= 0; k--) tt = (tt << 8) | d[k];
                var time = TimeSpan.FromTicks(tt * (long)Math.Pow(10, 7 - t.Scale));
                if (ty == 0x29) return time.ToString(@"hh\:mm\:ss");
                var date = DateTime.MinValue.AddDays(d[tl] | d[tl + 1] << 8 | d[tl + 2] << 16);
                return Fn.FormatDate(date + time);
            }
        }
        return null;
    }
}

static class ReaderExt { public static byte b0(this Reader r) { int p = r.P; var v = r.U8(); r.P = p; return v; } }
