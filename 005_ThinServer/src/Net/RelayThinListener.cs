using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ThinServer.Net
{
    /// <summary>
    /// IHttpListener through the SyleZo relay server. Url is "tcp://ServerHostName:ServerPort/ClientGUID/Site/":
    /// the listener connects to the relay, names itself with "ClientGUID/Site" (the first message), then answers
    /// the raw HTTP requests the relay sends as packets with raw HTTP responses carrying the same Identify.
    /// </summary>
    public class RelayThinListener : IHttpListener
    {
        private const int ConnectTimeout = 5000;

        private TcpConnection _connection;

        public event ProcessHttpContextRequest RequestProcess;

        public string Url { get; set; }

        public bool IsListening
        {
            get { return this._connection != null && this._connection.Connected; }
        }

        /// <summary>
        /// Connect to the relay; throws SocketException when it cannot be reached.
        /// </summary>
        public void Start()
        {
            if (this.IsListening)
            {
                return;
            }

            Uri url = new Uri(this.Url);
            TcpClient client = new TcpClient();
            try
            {
                // BeginConnect plus a wait caps the connect at ConnectTimeout (5000 ms); a
                // blocking Connect would take the socket's own timeout.
                IAsyncResult result = client.BeginConnect(url.Host, url.Port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(ConnectTimeout))
                {
                    // A timeout is reported as a SocketException, the same exception type as an
                    // unreachable relay.
                    throw new SocketException((int)SocketError.TimedOut);
                }

                client.EndConnect(result);
            }
            catch
            {
                // The client is closed on any failure so a half-made connection is not leaked.
                client.Close();
                throw;
            }

            TcpConnection connection = new TcpConnection(client);
            // The handler is subscribed before the receive thread starts, so no incoming message
            // is missed.
            connection.Received += this.OnReceived;
            try
            {
                connection.Send(new TcpConnectionEventArgs { Identify = 1, Data = Encoding.UTF8.GetBytes(url.AbsolutePath.Trim('/')) });
            }
            catch (IOException)
            {
                // the relay closed the connection
                connection.Dispose();
                throw new SocketException((int)SocketError.ConnectionReset);
            }
            // _connection is set only after the name was sent, so IsListening stays false when
            // Start throws.
            this._connection = connection;
            // A background thread does not keep the process alive. Receive returns when the
            // connection closes.
            new Thread(connection.Receive) { IsBackground = true }.Start();
        }

        private void OnReceived(object sender, TcpConnectionEventArgs e)
        {
            TcpConnection connection = (TcpConnection)sender;
            // The callback is this connection's Send, so the answer goes back on the connection
            // the request came in on.
            HttpThinContext context = new HttpThinContext(e, connection.Send,
                connection.Client.Client.RemoteEndPoint, connection.Client.Client.LocalEndPoint);

            ProcessHttpContextRequest handler = this.RequestProcess;
            // Without a handler the request gets no answer at all.
            if (handler != null)
            {
                try
                {
                    handler(context);
                }
                catch (Exception)
                {
                    // the handler failed: answer 500
                    context.Response.Clear();
                    context.Response.StatusCode = 500;
                    // Clear first drops anything the failed handler wrote, so the 500 goes out
                    // with an empty body.
                    context.Response.Send(new byte[0]);
                }
            }
        }

        public void Stop()
        {
            if (this._connection != null)
            {
                this._connection.Dispose();
                this._connection = null;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }
    }
}
