<%@ Page Language="C#" %>
<%@ Register TagPrefix="ec" Namespace="ASP" Assembly="SyleZo.App" %>
<%@ Register TagPrefix="ajax" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<%-- The Extensions.Web controls of SyleZo.App.dll, as another site's page uses them. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>SyleZo controls example</title>
    <link href="Content/ExtensionsControl/ContextMenu.css" rel="stylesheet" />
    <script src="Scripts/jquery.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <ajax:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h1>SyleZo controls example</h1>
    <h2>CallMethodAction + EventTrigger</h2>
    <%-- The button's Click calls CallTarget.DataBind(), which fills in the label's text. --%>
    <asp:Button ID="CallButton" runat="server" Text="Call DataBind" />
    <asp:Label ID="CallTarget" runat="server" Text='<%# "DataBind called" %>' />
    <ec:behaviorcontrol_callmethodaction_ascx ID="CallMethodAction1" runat="server" TargetControlID="CallTarget" MethodName="DataBind">
        <ec:behaviorcontrol_eventtrigger_ascx SourceControlID="CallButton" EventName="Click" />
    </ec:behaviorcontrol_callmethodaction_ascx>
    <h2>ContextMenu</h2>
    <%-- Right-click a fruit: its menu item raises Command with the fruit's value. --%>
    <button type="button" name="Fruit" value="Apple">Apple</button>
    <button type="button" name="Fruit" value="Pear">Pear</button>
    <ec:extensionscontrol_contextmenu_ascx ID="ContextMenu1" runat="server" ElementsName="Fruit" OnCommand="ContextMenu1_Command">
        <MenuTemplate>
            <ul>
                <li><asp:LinkButton ID="EatButton" runat="server" CommandName="Eat" Text="Eat" /></li>
                <li><asp:LinkButton ID="KeepButton" runat="server" CommandName="Keep" Text="Keep" /></li>
            </ul>
        </MenuTemplate>
    </ec:extensionscontrol_contextmenu_ascx>
    <asp:UpdatePanel ID="ContextMenuPanel" runat="server">
        <ContentTemplate><asp:Label ID="ContextMenuLabel" runat="server" /></ContentTemplate>
    </asp:UpdatePanel>
    <script runat="server">
        protected void ContextMenu1_Command(object sender, CommandEventArgs e)
        {
            ContextMenuLabel.Text = e.CommandName + " " + e.CommandArgument;
        }
    </script>
    <h2>CachePage adapters</h2>
    <%-- The view state of this page stays in the server cache under __VIEWSTATEGUID: the label keeps its text over the next postback. --%>
    <asp:TextBox ID="CacheText" runat="server" />
    <asp:Button ID="CacheSetButton" runat="server" Text="Set" OnClick="CacheSetButton_Click" />
    <asp:Button ID="CachePostBackButton" runat="server" Text="Post back" />
    <asp:Label ID="CacheLabel" runat="server" />
    <script runat="server">
        protected void CacheSetButton_Click(object sender, EventArgs e)
        {
            CacheLabel.Text = CacheText.Text;
        }
    </script>
    </form>
</body>
</html>
