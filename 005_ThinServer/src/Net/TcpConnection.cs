/*
 * Frames messages over one TCP stream as fixed blocks of BlockSize bytes. Send cuts a message into
 * numbered packets tagged with its Identify. Receive loops on its own thread, reads whole blocks
 * and pushes each packet to the PacketGather for its Identify. When a gather delivers a message
 * through OnReceive, it is removed and Received is raised. The gather dictionary is shared by the
 * reading loop and that callback, so every access is locked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace ThinServer.Net
{
    /// <summary>
    /// A relay connection: messages go out split into packets of BlockSize bytes (Packet: 10-byte head + data)
    /// and come in re-assembled by one PacketGather per Identify.
    /// </summary>
    internal class TcpConnection : IDisposable
    {
        public const int BlockSize = 1024;

        private readonly TcpClient _client;
        private readonly NetworkStream _stream;
        private readonly Dictionary<int, PacketGather> _gathers;
        private volatile bool _connected;

        /// <summary>
        /// A whole message came in (raised on a pool thread).
        /// </summary>
        public event EventHandler<TcpConnectionEventArgs> Received;

        public TcpClient Client { get { return this._client; } }

        /// <summary>
        /// True until the connection closes.
        /// </summary>
        public bool Connected { get { return this._connected; } }

        public TcpConnection(TcpClient client)
        {
            this._client = client;
            this._stream = client.GetStream();
            this._gathers = new Dictionary<int, PacketGather>();
            this._connected = true;
        }

        /// <summary>
        /// Send e.Data as packets carrying e.Identify (a TcpConnectionSendCallback).
        /// </summary>
        public void Send(TcpConnectionEventArgs e)
        {
            // Each packet holds BlockSize minus the head size in data. If the head is 10 bytes
            // that is 1014, so 3000 bytes go as 3 packets of 1014, 1014 and 972.
            int size = BlockSize - Packet.HeadSize;
            // An empty message still goes out as one packet with no data.
            short count = (short)Math.Max(1, (e.Data.Length + size - 1) / size);
            for (short index = 1; index <= count; index++)
            {
                Packet packet = new Packet();
                packet.Identify = e.Identify;
                packet.Index = index;
                packet.Count = count;
                packet.Effective = (short)Math.Min(size, e.Data.Length - (index - 1) * size);
                packet.Data = new byte[packet.Effective];
                Buffer.BlockCopy(e.Data, (index - 1) * size, packet.Data, 0, packet.Effective);

                byte[] buffers = packet.GetBytes(BlockSize);
                // The lock keeps each block whole when several threads send. Packets of different
                // messages may still alternate; the receiver sorts them by Identify.
                lock (this._stream)
                {
                    this._stream.Write(buffers, 0, buffers.Length);
                }
            }
        }

        /// <summary>
        /// Read packets until the connection closes.
        /// </summary>
        public void Receive()
        {
            byte[] buffers = new byte[BlockSize];
            try
            {
                while (true)
                {
                    // A read may return less than asked, so this loops until one full block is in;
                    // a read of 0 means the peer closed.
                    for (int read = 0, count; read < BlockSize; read += count)
                    {
                        count = this._stream.Read(buffers, read, BlockSize - read);
                        if (count == 0)
                        {
                            return;
                        }
                    }

                    Packet packet = Packet.GetPacket(buffers);
                    PacketGather gather;
                    lock (this._gathers)
                    {
                        if (!this._gathers.TryGetValue(packet.Identify, out gather))
                        {
                            gather = new PacketGather(this.OnReceive);
                            this._gathers.Add(packet.Identify, gather);
                        }
                    }

                    gather.Push(packet);
                }
            }
            catch (IOException)
            {
                // closed
            }
            catch (ObjectDisposedException)
            {
                // closed
            }
            finally
            {
                // Whether the stream ended, failed or was disposed, Connected turns false here.
                this._connected = false;
            }
        }

        private void OnReceive(PacketGather gather, byte[] data)
        {
            lock (this._gathers)
            {
                // Removing the gather lets a later message reuse the same Identify with a fresh
                // gather.
                this._gathers.Remove(gather.Identify);
            }

            EventHandler<TcpConnectionEventArgs> handler = this.Received;
            if (handler != null)
            {
                handler(this, new TcpConnectionEventArgs { Identify = gather.Identify, Data = data });
            }
        }

        public void Dispose()
        {
            this._connected = false;
            // Closing the client makes a Read blocked in Receive fail, which ends that loop.
            this._client.Close();
        }
    }
}
