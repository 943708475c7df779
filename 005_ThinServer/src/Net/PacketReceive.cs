/*
 * Declares a handler signature taking a PacketGather and a byte array.
 */
namespace ThinServer.Net
{
    delegate void PacketReceive(PacketGather gather, byte[] data);
}
