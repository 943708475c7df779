/*
 * Splits byte messages into packets with a fixed header and puts them back together. A packet is a
 * 10-byte header followed by its payload: a 4-byte Identify, a 2-byte Index, a 2-byte Count and a
 * 2-byte Effective payload length, in BitConverter's machine byte order. PacketGather accepts
 * packets of one Identify, keyed by their 1-based Index. Once all Count of them are held, it joins
 * their payloads in index order on a thread-pool thread and hands the result to the PacketReceive
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ThinServer.Net
{
    internal struct Packet
    {
        public const int HeadSize = 10;

        public int Identify;
        public short Index;
        public short Count;
        public short Effective;
        public byte[] Data;

        public static Packet GetPacket(byte[] data)
        {
            Packet packet = new Packet();

            try
            {
                packet.Identify = BitConverter.ToInt32(data, 0);
                packet.Index = BitConverter.ToInt16(data, 4);
                packet.Count = BitConverter.ToInt16(data, 6);
                packet.Effective = BitConverter.ToInt16(data, 8);
                // Only Effective bytes after the header are kept; any trailing bytes in the source
                // array are ignored.
                packet.Data = new byte[packet.Effective];
                Buffer.BlockCopy(data, Packet.HeadSize, packet.Data, 0, packet.Data.Length);
            }
            catch
            {
                // Any parse failure, such as a short array or a negative Effective, marks the
                // packet with int.MinValue, which Push rejects.
                packet.Identify = int.MinValue;
            }

            return packet;
        }

        public byte[] GetBytes(int receiveBufferSize)
        {
            // The result is always receiveBufferSize long, with unused tail bytes left zero. Data
            // must fit in receiveBufferSize minus HeadSize or BlockCopy throws.
            byte[] buffers = new byte[receiveBufferSize];
            int startIndex = 0;

            byte[] IdentifyBuffers = BitConverter.GetBytes(this.Identify);
            Buffer.BlockCopy(IdentifyBuffers, 0, buffers, startIndex, IdentifyBuffers.Length);
            startIndex += IdentifyBuffers.Length;

            byte[] indexBuffers = BitConverter.GetBytes(this.Index);
            Buffer.BlockCopy(indexBuffers, 0, buffers, startIndex, indexBuffers.Length);
            startIndex += indexBuffers.Length;

            byte[] packetCountBuffers = BitConverter.GetBytes(this.Count);
            Buffer.BlockCopy(packetCountBuffers, 0, buffers, startIndex, packetCountBuffers.Length);
            startIndex += packetCountBuffers.Length;

            byte[] dataLengthBuffers = BitConverter.GetBytes(this.Effective);
            Buffer.BlockCopy(dataLengthBuffers, 0, buffers, startIndex, dataLengthBuffers.Length);
            startIndex += dataLengthBuffers.Length;

            Buffer.BlockCopy(this.Data, 0, buffers, startIndex, this.Data.Length);
            return buffers;
        }
    }

    /// <summary>
    /// PacketGather holds packets. Gatherer get a package. It detect that this package is continued or the first or last packet.
    /// </summary>
    internal class PacketGather
    {
        public int Identify { get { return this._identify; } }
        /// <summary>
        /// Local time taken at construction.
        /// </summary>
        public DateTime CreateTime { get { return this._createTime; } }

        private PacketReceive _receive;
        private SortedList<int, Packet> _list;

        private int _identify;
        private short _count;

        private readonly DateTime _createTime;

        public PacketGather(PacketReceive receive)
        {
            if (receive == null)
            {
                throw new ArgumentException();
            }

            this._receive = receive;
            this._list = new SortedList<int, Packet>();
            this._identify = int.MinValue;
            this._createTime = DateTime.Now;
        }

        public bool Push(Packet packet)
        {
            lock (this._list)
            {
                // The first accepted packet fixes the Identify and Count that every later packet
                // must match.
                if (this._list.Count == 0)
                {
                    if (packet.Identify == 0 || packet.Identify == int.MinValue)
                    {
                        return false;
                    }

                    if (packet.Count < 1)
                    {
                        return false;
                    }

                    //the first packet must have index number.
                    if (packet.Index < 1)
                    {
                        return false;
                    }

                    //the index can't be larger than the count
                    if (packet.Index > packet.Count)
                    {
                        return false;
                    }

                    this._identify = packet.Identify;
                    this._count = packet.Count;
                }
                else
                {
                    if (packet.Identify != this._identify)
                    {
                        return false;
                    }

                    if (packet.Count != this._count)
                    {
                        return false;
                    }

                    if (packet.Index < 1)
                    {
                        return false;
                    }

                    if (packet.Index > this._count)
                    {
                        return false;
                    }

                    // A repeated index is refused, so the list never holds more than Count
                    // entries.
                    if (this._list.Keys.Contains(packet.Index))
                    {
                        return false;
                    }
                }

                this._list.Add(packet.Index, packet);
                // Completion is checked under the lock, so the merge is queued once. After that
                // every index 1..Count is taken, so all further pushes return false and the list
                // stays unchanged while the merge reads it.
                if (this._list.Count == this._count)
                {
                    ThreadPool.QueueUserWorkItem(ProcessMerge);
                }
            }

            return true;
        }

        private void ProcessMerge(Object state)
        {
            // Example: payloads of 100, 100 and 40 bytes give a 240-byte buffer.
            byte[] buffers = new byte[this._list.Select(a => a.Value).Sum(a => a.Effective)];

            int newIndex = 0;
            Packet pkg;

            // The keys are exactly 1..Count, so the SortedList indexer by key i yields the packets
            // in order.
            for (int i = 1; i <= this._list.Count; i++)
            {
                pkg = this._list[i];
                Buffer.BlockCopy(pkg.Data, 0, buffers, newIndex, pkg.Effective);
                newIndex += pkg.Effective;
            }

            // The callback runs on the thread-pool thread, not on the thread that called Push.
            this._receive(this, buffers);
        }
    }
}
