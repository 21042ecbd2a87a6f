/*
 * Starts stubs/service.py as a child process on a free loopback port, points
 * ServiceAuthorization.URL at it and signs in. The process is killed when xUnit disposes the
 * fixture.
 */
namespace BKSTNewServiceDemoApp.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Starts stubs/service.py on a free loopback port, points ServiceAuthorization at it and signs
    /// in as Program does; stops it at the end.
    /// </summary>
    public class StandIn : IDisposable
    {
        readonly Process process;

        public StandIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 makes the system pick a free port; the listener is stopped so that Python can
            // bind it.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until a folder with stubs/service.py is found.
            while (!File.Exists(Path.Combine(dir, "stubs", "service.py")))
                dir = Path.GetDirectoryName(dir);
            process = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dir, "stubs", "service.py")}\" --port {port}") { UseShellExecute = false });
            ServiceAuthorization.URL = $"http://127.0.0.1:{port}/Service/";
            // The server may not be listening yet. A failed sign-in surfaces as an
            // AggregateException from .Result, so it is retried every 100 ms, and after 100
            // retries the exception propagates.
            for (int tries = 0; ; tries++)
            {
                try { ServiceAuthorization.Token = ServiceAuthorization.GetToken(); break; }
                catch (AggregateException) when (tries < 100) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            process.Kill();
        }
    }
}
