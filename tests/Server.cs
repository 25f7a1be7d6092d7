using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The update-server and word-service stand-in, started once in this process on a free port
    /// of this machine and made the default proxy, as http_proxy makes it for the program.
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
            new Thread(() => UpdateServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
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
