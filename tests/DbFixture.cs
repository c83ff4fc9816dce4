/*
 * Provides one database server process for every class in the db collection. The constructor
 * builds the server project and starts it on a free loopback port, passing the K3, A3 and sql
 * script folders. It waits for the server's listening line, then points the ClsCN, ClsCNK3 and
 * ClsCNK32 connection strings at it, both in the config file and in the configuration already
 * loaded. Dispose kills the process.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 启动 SQL Server 替身（stubs/SqlServer），装入 stubs/K3、stubs/A3 与 sql/ 的脚本，并把三个连接串指向它
    /// </summary>
    public class DbFixture : IDisposable
    {
        /// <summary>
        /// Walks up from the test binary folder to the first directory that has a sql subfolder;
        /// the result is null if there is none.
        /// </summary>
        public static readonly string Root = FindRoot();
        private readonly Process oServer;

        public DbFixture()
        {
            string sDll = Path.Combine(Root, "stubs", "SqlServer", "bin", "Release", "net10.0", "SqlServer.dll");
            // 先编译替身（已是最新时很快），免得用到旧的
            Run("dotnet", "build \"" + Path.Combine(Root, "stubs", "SqlServer") + "\" -c Release");
            int iPort = FreePort();
            oServer = Process.Start(new ProcessStartInfo("dotnet", "\"" + sDll + "\" " + iPort + " \"" + Path.Combine(Root, "stubs", "K3") + "\" \"" + Path.Combine(Root, "stubs", "A3") + "\" \"" + Path.Combine(Root, "sql") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Standard error is read asynchronously and echoed, so server messages appear in the
            // test output.
            oServer.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine(e.Data); };
            oServer.BeginErrorReadLine();
            string sLine;
            // Blocks on standard output until a line contains listening. If the stream closes
            // first, the process exited before it was ready.
            while ((sLine = oServer.StandardOutput.ReadLine()) != null && !sLine.Contains("listening")) { }
            if (sLine == null) throw new InvalidOperationException("SQL Server 替身没有启动");
            SetConnections("Data Source=127.0.0.1," + iPort + ";Initial Catalog=ERP;User ID=sa;Password=sa");
        }

        private static void SetConnections(string sConn)
        {
            Configuration oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            foreach (string sName in new[] { "ClsCN", "ClsCNK3", "ClsCNK32" })
            {
                // Removing before adding avoids a duplicate-name error when the file already holds
                // the entry.
                oConfig.ConnectionStrings.ConnectionStrings.Remove(sName);
                oConfig.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings(sName, sConn));
            }
            oConfig.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("connectionStrings");
            // Mono 的 RefreshSection 不重读已读过的配置：直接改内存中的连接串
            ConnectionStringSettingsCollection oLive = ConfigurationManager.ConnectionStrings;
            // The loaded collection and its entries are read-only, so their read-only flags are
            // cleared before adding or editing.
            Unlock(oLive);
            foreach (string sName in new[] { "ClsCN", "ClsCNK3", "ClsCNK32" })
            {
                if (oLive[sName] == null) oLive.Add(new ConnectionStringSettings(sName, sConn));
                else { Unlock(oLive[sName]); oLive[sName].ConnectionString = sConn; }
            }
        }

        private static void Unlock(object o)
        {
            // Checks each class from the runtime type up to object. DeclaredOnly makes each
            // level's private fields visible where they are declared. Only bool fields with one of
            // the three names are set to false.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (string sField in new[] { "readOnly", "bReadOnly", "_bReadOnly" })
                {
                    System.Reflection.FieldInfo f = t.GetField(sField, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                    if (f != null && f.FieldType == typeof(bool)) f.SetValue(o, false);
                }
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick a free port. The listener is stopped so that
            // the server can bind the same number.
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        private static void Run(string sFile, string sArgs)
        {
            using (Process oProc = Process.Start(new ProcessStartInfo(sFile, sArgs) { UseShellExecute = false }))
                oProc.WaitForExit();
        }

        private static string FindRoot()
        {
            string sDir = AppDomain.CurrentDomain.BaseDirectory;
            while (sDir != null && !Directory.Exists(Path.Combine(sDir, "sql"))) sDir = Path.GetDirectoryName(sDir.TrimEnd(Path.DirectorySeparatorChar));
            return sDir;
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the process has already exited; that
            // exception is ignored.
            try { oServer.Kill(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>
    /// Every class marked Collection("db") shares one DbFixture, and xUnit runs those classes one
    /// at a time.
    /// </summary>
    [CollectionDefinition("db")]
    public class DbCollection : ICollectionFixture<DbFixture> { }
}
