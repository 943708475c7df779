// Stand-in for the SyleZo relay server at www.relay-host.example:6148 (not available).
// SyleZo clients (ThinServer's RelayThinListener) connect to ClientPort and name themselves "ClientGUID/Site"
// (SyleZo.WebHost.exe: the site's WebID); a browser's request for http://127.0.0.1:BrowserPort/ClientGUID/Site/rest
// goes to that client as "/rest" in packets (TcpConnection), its answer back to the browser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ThinServer.Net;

namespace SyleZo.RelayServer
{
    public class RelayServer : IDisposable
    {
        private const int ResponseTimeout = 60000;

        private readonly TcpListener _clientListener;
        private readonly TcpListener _browserListener;
        private readonly Dictionary<string, TcpConnection> _clients = new Dictionary<string, TcpConnection>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, byte[]> _responses = new Dictionary<int, byte[]>();
        private int _identify = 1;

        public int ClientPort { get { return ((IPEndPoint)this._clientListener.LocalEndpoint).Port; } }
        public int BrowserPort { get { return ((IPEndPoint)this._browserListener.LocalEndpoint).Port; } }

        /// <summary>
        /// Listen on 127.0.0.1 (port 0: any free port).
        /// </summary>
        public RelayServer(int clientPort, int browserPort)
        {
            this._clientListener = new TcpListener(IPAddress.Loopback, clientPort);
            this._browserListener = new TcpListener(IPAddress.Loopback, browserPort);
            this._clientListener.Start();
            this._browserListener.Start();
            new Thread(() => this.Accept(this._clientListener, this.ServeClient)) { IsBackground = true }.Start();
            new Thread(() => this.Accept(this._browserListener, this.ServeBrowser)) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            RelayServer server = new RelayServer(args.Length > 0 ? int.Parse(args[0]) : 6148, args.Length > 1 ? int.Parse(args[1]) : 6149);
            Console.WriteLine("SyleZo.RelayServer: clients on 127.0.0.1:{0}, browsers on http://127.0.0.1:{1}/{{ClientGUID}}/{{WebID}}/",
                server.ClientPort, server.BrowserPort);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        /// <summary>
        /// The first message names the client; the others answer requests.
        /// </summary>
        private void ServeClient(TcpClient client)
        {
            string name = null;
            TcpConnection connection = new TcpConnection(client);
            connection.Received += (sender, e) =>
            {
                lock (this._clients)
                {
                    if (name == null)
                    {
                        name = Encoding.UTF8.GetString(e.Data);
                        this._clients[name] = connection;
                        return;
                    }

                    this._responses[e.Identify] = e.Data;
                    Monitor.PulseAll(this._clients);
                }
            };
            connection.Receive();
            lock (this._clients)
            {
                if (name != null && this._clients[name] == connection)
                {
                    this._clients.Remove(name);
                }
            }

            connection.Dispose();
        }

        private void ServeBrowser(TcpClient browser)
        {
            using (browser)
            using (NetworkStream stream = browser.GetStream())
            {
                MemoryStream request = new MemoryStream();
                byte[] buffers = new byte[8192];
                int headSize, count;
                while ((headSize = IndexOfHeadEnd(request.GetBuffer(), (int)request.Length)) < 0)
                {
                    if ((count = stream.Read(buffers, 0, buffers.Length)) == 0)
                    {
                        return;
                    }

                    request.Write(buffers, 0, count);
                }

                string head = Encoding.UTF8.GetString(request.GetBuffer(), 0, headSize);
                Match length = Regex.Match(head, @"\r\nContent-Length:\s*(\d+)", RegexOptions.IgnoreCase);
                while (request.Length < headSize + 4 + (length.Success ? int.Parse(length.Groups[1].Value) : 0)
                    && (count = stream.Read(buffers, 0, buffers.Length)) > 0)
                {
                    request.Write(buffers, 0, count);
                }

                // "METHOD /ClientGUID/Site/rest VERSION"
                int lineSize = head.IndexOf("\r\n");
                string[] requestLine = (lineSize < 0 ? head : head.Substring(0, lineSize)).Split(' ');
                string[] segments = requestLine[1].Split(new[] { '/' }, 4);
                if (segments.Length < 4)
                {
                    Write(stream, Encoding.UTF8.GetBytes("HTTP/1.1 301 Moved Permanently\r\nLocation: " + requestLine[1] + "/\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                    return;
                }

                string name = segments[1] + "/" + segments[2];
                TcpConnection connection;
                lock (this._clients)
                {
                    this._clients.TryGetValue(name, out connection);
                }

                if (connection == null)
                {
                    Write(stream, Encoding.UTF8.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                    return;
                }

                byte[] line = Encoding.UTF8.GetBytes(requestLine[0] + " /" + segments[3] + " " + requestLine[2]);
                byte[] data = new byte[line.Length + request.Length - Math.Max(lineSize, 0)];
                Buffer.BlockCopy(line, 0, data, 0, line.Length);
                Buffer.BlockCopy(request.GetBuffer(), Math.Max(lineSize, 0), data, line.Length, data.Length - line.Length);

                int identify = Interlocked.Increment(ref this._identify);
                connection.Send(new TcpConnectionEventArgs { Identify = identify, Data = data });

                byte[] response;
                lock (this._clients)
                {
                    DateTime timeout = DateTime.Now.AddMilliseconds(ResponseTimeout);
                    while (!this._responses.TryGetValue(identify, out response) && DateTime.Now < timeout)
                    {
                        Monitor.Wait(this._clients, 1000);
                    }

                    this._responses.Remove(identify);
                }

                if (response == null)
                {
                    Write(stream, Encoding.UTF8.GetBytes("HTTP/1.1 504 Gateway Timeout\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                    return;
                }

                // a Location of the site is under its prefix here
                headSize = IndexOfHeadEnd(response, response.Length);
                string responseHead = Encoding.UTF8.GetString(response, 0, headSize).Replace("\r\nLocation: /", "\r\nLocation: /" + name + "/");
                Write(stream, Encoding.UTF8.GetBytes(responseHead));
                stream.Write(response, headSize, response.Length - headSize);
            }
        }

        private static int IndexOfHeadEnd(byte[] data, int size)
        {
            for (int i = 0; i + 3 < size; i++)
            {
                if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n')
                {
                    return i;
                }
            }

            return -1;
        }

        private static void Write(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            this._clientListener.Stop();
            this._browserListener.Stop();
            lock (this._clients)
            {
                foreach (TcpConnection connection in this._clients.Values)
                {
                    connection.Dispose();
                }
            }
        }
    }
}
