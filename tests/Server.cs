/*
 * Starts a Python script as a local HTTP proxy and sends WebRequest traffic through it until
 * disposal. The constructor can build a temporary folder from path and content pairs, copy the
 * script into it, pick a port, launch the process, and poll until it accepts connections. Dispose
 * undoes these steps in reverse.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Runs the server stand-in (stubs/server) on a free loopback port as the game's proxy. Given files,
/// it runs a copy of the script in a folder of its own that holds them instead of the shipped data.
/// </summary>
public class Server : IDisposable
{
    private readonly Process process;
    private readonly string folder;

    public Server(params string[] pathsAndContents)
    {
        string script = FindScript();
        if (pathsAndContents.Length > 0)
        {
            folder = Path.Combine(Path.GetTempPath(), "server-test-" + Guid.NewGuid().ToString("N"));
            // Arguments alternate between a relative path and its content, so the count must be
            // even. For example, "a.txt", "x" writes x into a.txt.
            for (int i = 0; i < pathsAndContents.Length; i += 2)
            {
                string file = Path.Combine(folder, pathsAndContents[i]);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, pathsAndContents[i + 1]);
            }
            File.Copy(script, Path.Combine(folder, "server.py"));
            script = Path.Combine(folder, "server.py");
        }
        // Binding to port 0 lets the OS choose a free port. The listener is stopped before the
        // script binds that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port) { UseShellExecute = false });
        // Retries every 50 ms. On the 102nd failed attempt, about five seconds in, the
        // SocketException is rethrown.
        for (int tries = 0; ; tries++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); break; }
            catch (SocketException) { if (tries > 100) throw; Thread.Sleep(50); }
        }
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    private static string FindScript()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); ; dir = dir.Parent)
        {
            string script = Path.Combine(dir.FullName, "stubs", "server", "server.py");
            if (File.Exists(script)) return script;
        }
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = null;
        process.Kill();
        process.WaitForExit();
        // The folder is null when no files were given, so only the shipped script was used.
        if (folder != null) Directory.Delete(folder, true);
    }
}
