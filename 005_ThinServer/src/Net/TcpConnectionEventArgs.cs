using System;

namespace ThinServer.Net
{
    /// <summary>
    /// One message on a relay connection: the Identify its packets carry and its bytes.
    /// </summary>
    internal class TcpConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Pairs each answer with its request: both carry the same value.
        /// </summary>
        public int Identify { get; set; }
        public byte[] Data { get; set; }
    }
}
