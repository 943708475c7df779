/*
 * Checks how PacketGather accepts the packets of one message and how Packet converts to and from
 * bytes. Make builds a packet whose Effective equals its data length. The tests show the rules
 * Push keeps: the first packet fixes Identify and Count, and later packets must match both and
 * bring an unused index from 1 to Count. Once all Count pieces are in, the callback gets their
 * data joined in index order.
 */
using System.Text;
using System.Threading;
using ThinServer.Net;
using Xunit;

namespace SyleZo.Tests.ThinServer
{
    public class PacketGatherTests
    {
        private static Packet Make(int identify, short index, short count, string data)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            return new Packet { Identify = identify, Index = index, Count = count, Effective = (short)bytes.Length, Data = bytes };
        }

        [Fact]
        public void FirstPacketNeedsIdentifyCountAndIndexInRange()
        {
            var gather = new PacketGather((g, d) => { });
            // Identify 0 and int.MinValue are refused, as are a Count of 0 and an index of 0 or
            // above Count. The gather still reports int.MinValue afterwards, so none was taken.
            Assert.False(gather.Push(Make(0, 1, 2, "a")));
            Assert.False(gather.Push(Make(int.MinValue, 1, 2, "a")));
            Assert.False(gather.Push(Make(7, 1, 0, "a")));
            Assert.False(gather.Push(Make(7, 0, 2, "a")));
            Assert.False(gather.Push(Make(7, 3, 2, "a")));
            Assert.Equal(int.MinValue, gather.Identify);
        }

        [Fact]
        public void LaterPacketsMustMatchAndCompleteSetIsMergedInIndexOrder()
        {
            string merged = null;
            var done = new ManualResetEvent(false);
            var gather = new PacketGather((g, d) => { merged = Encoding.ASCII.GetString(d); done.Set(); });

            // The first packet accepted may be the last by index; it fixes Identify 7 and Count 3.
            Assert.True(gather.Push(Make(7, 3, 3, "!")));
            Assert.False(gather.Push(Make(8, 1, 3, "x")));   // other identify
            Assert.False(gather.Push(Make(7, 1, 2, "x")));   // other count
            Assert.False(gather.Push(Make(7, 0, 3, "x")));   // index below 1
            Assert.False(gather.Push(Make(7, 4, 3, "x")));   // index above count
            Assert.False(gather.Push(Make(7, 3, 3, "x")));   // index already held
            Assert.True(gather.Push(Make(7, 1, 3, "Hello")));
            // With two of three pieces held the callback has not run; the 100 ms wait confirms it.
            Assert.False(done.WaitOne(100));
            Assert.True(gather.Push(Make(7, 2, 3, " relay")));

            Assert.True(done.WaitOne(5000));
            // Pieces 1, 2 and 3 hold "Hello", " relay" and "!". Although they arrived as 3, 1, 2,
            // index order gives "Hello relay!".
            Assert.Equal("Hello relay!", merged);
            Assert.Equal(7, gather.Identify);
        }

        [Fact]
        public void GetPacketReadsWhatGetBytesWrote()
        {
            byte[] bytes = Make(42, 2, 5, "data").GetBytes(64);
            Packet packet = Packet.GetPacket(bytes);
            Assert.Equal(42, packet.Identify);
            Assert.Equal(2, packet.Index);
            Assert.Equal(5, packet.Count);
            Assert.Equal("data", Encoding.ASCII.GetString(packet.Data));
            // A three-byte array is expected to give Identify int.MinValue, the same value the
            // gather reports when it holds nothing.
            Assert.Equal(int.MinValue, Packet.GetPacket(new byte[3]).Identify);
        }
    }
}
