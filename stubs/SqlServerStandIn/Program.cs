// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Program.cs: dotnet SqlServerStandIn.dll --port N --schema PATH [--parent PID]  (listens on 127.0.0.1; --port 0 lets the OS pick;
// with --parent it ends when the process PID, e.g. the test run that started it, has ended).
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        int port = -1;
        string schema = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port" && int.TryParse(args[i + 1], out var p)) port = p;
            else if (args[i] == "--schema") schema = args[i + 1];
            else if (args[i] == "--parent" && int.TryParse(args[i + 1], out var parent)) ExitWith(parent);
            else { Console.Error.WriteLine($"unknown argument {args[i]}"); return 2; }
        }
        if (port < 0 || port > 65535 || schema == null)
        {
            Console.Error.WriteLine("usage: SqlServerStandIn --port N --schema PATH");
            return 2;
        }
        schema = Path.GetFullPath(schema);
        if (!File.Exists(schema)) { Console.Error.WriteLine($"schema file not found: {schema}"); return 2; }
        try { Schema.Load(schema); }
        catch (Exception e) { Console.Error.WriteLine($"schema file {schema}: {e.Message}"); return 2; }

        var server = new Server { SchemaPath = schema };
        // Binds to loopback only, so unlike SQL Server no other host can connect.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.Out.WriteLine($"LISTENING 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}");
        Console.Out.Flush();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            var conn = new TdsConnection(client.GetStream(), server);
            new Thread(conn.Run) { IsBackground = true }.Start();
        }
    }

    // Ends this process once the process that started it has ended.
    static void ExitWith(int pid) => new Thread(() =>
    {
        while (true)
        {
            try { if (Process.GetProcessById(pid).HasExited) break; } catch (ArgumentException) { break; }
            Thread.Sleep(1000);
        }
        Environment.Exit(0);
    }) { IsBackground = true }.Start();
}
