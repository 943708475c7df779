<%@ Page Language="C#" %>
<%@ Register TagPrefix="ec" Namespace="ASP" Assembly="SyleZo.App" %>
<%@ Register TagPrefix="ajax" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<%-- The Extensions.Web controls of SyleZo.App.dll, as another site's page uses them. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>SyleZo controls example</title>
</head>
<body>
    <form id="form1" runat="server">
    <ajax:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h1>SyleZo controls example</h1>
    <h2>Flash</h2>
    <script runat="server">
        // Plays the Flash client of FlashCounter.ascx through Flash.Web.UI.FlashService: "$Create", then "Add" twice with the returned RemoteID.
        protected void FlashRun_Click(object sender, EventArgs e)
        {
            var service = new Flash.Web.UI.FlashService();
            Pair result = service.ListenEvent("~/FlashCounter.ascx", null, "$Create", new System.Collections.Generic.Dictionary<string, object>());
            string text = "$Create: Count " + ((System.Collections.Generic.Dictionary<string, object>)result.First)["Count"];
            for (int i = 0; i < 2; i++)
            {
                result = service.ListenEvent("~/FlashCounter.ascx", (string)result.Second, "Add", (System.Collections.Generic.Dictionary<string, object>)result.First);
                text += ", Add: Count " + ((System.Collections.Generic.Dictionary<string, object>)result.First)["Count"];
            }
            FlashResult.Text = text + " (RemoteID " + result.Second + ")";
            // A Start of 10 makes the control set Big, a name its Create did not set.
            try
            {
                service.ListenEvent("~/FlashCounter.ascx", null, "$Create", new System.Collections.Generic.Dictionary<string, object> { { "Start", 10 } });
            }
            catch (Flash.Web.UI.FlashValueException ex)
            {
                FlashError.Text = "$Create with Start 10: " + ex.GetType().Name + ": " + ex.Message;
            }
        }
    </script>
    <asp:Button ID="FlashRun" runat="server" Text="Run the Flash client" OnClick="FlashRun_Click" />
    <p><asp:Label ID="FlashResult" runat="server" /></p>
    <p><asp:Label ID="FlashError" runat="server" /></p>
    </form>
</body>
</html>
