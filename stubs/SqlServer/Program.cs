// Stand-in for Microsoft SQL Server, used for tests/trials only (not a real database server).
// Program.cs: command line, start-up scripts, TCP listener on 127.0.0.1.
//   SqlServer PORT [--db FILE] [script.sql | directory ...]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: SqlServer PORT [--db FILE] [script.sql|directory ...]");
            return 2;
        }
        string dbFile = null; var scripts = new List<string>();
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i] == "--db" && i + 1 < args.Length) { dbFile = args[++i]; continue; }
            if (Directory.Exists(args[i])) scripts.AddRange(Directory.GetFiles(args[i], "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal));
            else if (File.Exists(args[i])) scripts.Add(args[i]);
            else Console.Error.WriteLine($"stand-in: no such script file or directory: {args[i]}");
        }
        var server = new Server(new Db(dbFile));
        int failed = 0;
        foreach (var f in scripts)
        {
            var interp = new Interp(server, new ScriptOut(f));
            foreach (var (text, line) in Lexer.SplitBatches(File.ReadAllText(f, Encoding.UTF8)))
            {
                try { lock (server.Db.Lock) interp.RunBatch(text, false); }
                catch (SqlError e) { failed++; Console.Error.WriteLine($"{f}:{line + e.Line - 1}: error {e.Number}: {e.Message}"); }
                catch (Exception e) { failed++; Console.Error.WriteLine($"{f}:{line}: internal error: {e.Message}"); }
            }
            lock (server.Db.Lock) { try { interp.RollbackTran(true); } catch { } }
        }
        if (scripts.Count > 0) Console.Error.WriteLine($"stand-in: ran {scripts.Count} script file(s), {failed} batch error(s)");
        // Listens on the IPv4 loopback address only, so only local clients can connect, unlike SQL
        // Server, which can accept remote TCP connections. A PORT of 0 lets the system pick one,
        // and the next line prints the port actually bound.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        while (true)
        {
            var s = listener.AcceptSocket();
            s.NoDelay = true;
            new Thread(() => new TdsSession(s, server).Run()) { IsBackground = true }.Start();
        }
    }

    sealed class ScriptOut : IOut
    {
        readonly string file; public ScriptOut(string f) { file = f; }
        public void ResultSet(QueryResult r, bool inProc) { }
        public void Done(ushort cmd, long count, bool inProc, bool noCount) { }
        public void Message(SqlError e, bool isError) { if (isError) Console.Error.WriteLine($"{file}: {e.Proc} line {e.Line}: {e.Message}"); }
        public void TranChange(byte type, byte[] newD, byte[] oldD) { }
    }
}
