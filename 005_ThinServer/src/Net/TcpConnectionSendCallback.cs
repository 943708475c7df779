/*
 * Declares a handler signature receiving a single TcpConnectionEventArgs argument.
 */
namespace ThinServer.Net
{
    delegate void TcpConnectionSendCallback(TcpConnectionEventArgs e);
}
