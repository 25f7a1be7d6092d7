using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The update-server and word-service stand-in, started once in this process on a free port
    /// of this machine and made the default proxy, as http_proxy makes it for the program. This
    /// process and the programs it starts trust its certificate, which tests/run makes.
    /// </summary>
    public static class Server
    {
        public static readonly int Port = Start();

        public static string Proxy { get { return "http://127.0.0.1:" + Port; } }

        private static int Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string tls = Environment.GetEnvironmentVariable("UPDATE_SERVER_TLS");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", System.IO.Path.Combine(tls, "config"));
            new Thread(() => UpdateServer.Program.Main(new[] { port.ToString(), System.IO.Path.Combine(tls, "server.pfx") })) { IsBackground = true }.Start();
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return port;
        }
    }
}
