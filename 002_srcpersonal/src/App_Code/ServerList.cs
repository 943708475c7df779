/*
 * Sends the ServerListDataBind command with an empty argument array.
 */
using System.Web;
using Extensions.Web.UI;

public class ServerList : CommandProvider
{
    public void ServerListDataBind() { base.Send("ServerListDataBind", new object[] { }); }
}
