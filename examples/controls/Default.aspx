<%@ Page Language="C#" %>
<%@ Register TagPrefix="ec" Namespace="ASP" Assembly="SyleZo.App" %>
<%@ Register TagPrefix="ajax" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<%-- The Extensions.Web controls of SyleZo.App.dll, as another site's page uses them. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>SyleZo controls example</title>
    <link href="/Content/ExtensionsControl/ContextMenu.css" rel="stylesheet" />
    <script src="/Scripts/jquery.min.js"></script>
</head>
<body>
    <form id="form1" runat="server">
    <ajax:ToolkitScriptManager ID="ToolkitScriptManager1" runat="server" />
    <h1>SyleZo controls example</h1>
    <h2>ContainerButton</h2>
    <asp:Panel ID="ButtonPanel" runat="server" BorderStyle="Solid" BorderWidth="1px" Width="260px">
        Click anywhere in this panel.
        <ec:extensionscontrol_containerbutton_ascx ID="PanelButton" runat="server" CommandName="Greet" CommandArgument="panel" OnClick="PanelButton_Click" OnCommand="PanelButton_Command" />
    </asp:Panel>
    <p><asp:Label ID="PanelButtonResult" runat="server" /></p>
    <script runat="server">
        // ContainerButton: clicking its Panel raises Click, then Command.
        protected void PanelButton_Click(object sender, EventArgs e)
        {
            PanelButtonResult.Text = "Click";
        }

        protected void PanelButton_Command(object sender, CommandEventArgs e)
        {
            PanelButtonResult.Text += ", Command " + e.CommandName + " " + e.CommandArgument;
        }
    </script>

    <h2>Pagination</h2>
    <ec:extensionscontrol_freedatasource_ascx ID="ItemSource" runat="server" PaginationControlID="ItemPagination" OnExecuteSelected="ItemSource_ExecuteSelected" />
    <ec:extensionscontrol_pagination_ascx ID="ItemPagination" runat="server" PagerControlID="ItemPager" OnSelectedPageChanging="ItemPagination_SelectedPageChanging" />
    <asp:Repeater ID="ItemList" runat="server" DataSourceID="ItemSource">
        <ItemTemplate><span class="item"><%# Container.DataItem %></span> </ItemTemplate>
    </asp:Repeater>
    <asp:DataPager ID="ItemPager" runat="server" PageSize="10">
        <Fields><asp:NumericPagerField /></Fields>
    </asp:DataPager>
    <p><asp:Label ID="PageChanging" runat="server" /></p>
    <script runat="server">
        // Pagination: the data source's 25 items, 10 a page.
        protected IEnumerable ItemSource_ExecuteSelected(DataSourceView view)
        {
            var items = new string[25];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "Item " + (i + 1);
            }
            return items;
        }

        protected void ItemPagination_SelectedPageChanging(object sender, PaginationEventArgs e)
        {
            PageChanging.Text = "SelectedPageChanging: page " + (e.PageIndex + 1);
            ItemList.DataBind();
        }
    </script>

    <h2>HolderSource and RouteManager</h2>
    <ec:extensionscontrol_routemanager_ascx ID="Holders" runat="server" DefaultLoadName="FirstHolder" />
    <ec:extensionscontrol_holdersource_ascx ID="FirstHolder" runat="server">
        <HolderTemplate>
            <p>FirstHolder is loaded. <asp:Button ID="RedirectSecond" runat="server" Text="Redirect to SecondHolder" OnClick="RedirectSecond_Click" /></p>
        </HolderTemplate>
    </ec:extensionscontrol_holdersource_ascx>
    <ec:extensionscontrol_holdersource_ascx ID="SecondHolder" runat="server">
        <HolderTemplate>
            <p>SecondHolder is loaded. <asp:Button ID="ReloadFirst" runat="server" Text="Reload to FirstHolder" OnClick="ReloadFirst_Click" /></p>
        </HolderTemplate>
    </ec:extensionscontrol_holdersource_ascx>
    <p><a href="/NoHolder/">/NoHolder/</a> names no HolderSource: the RouteManager loads its DefaultLoadName.</p>
    <script runat="server">
        // RouteManager: its HolderSources by route value (global.asax maps the routes).
        protected void RedirectSecond_Click(object sender, EventArgs e)
        {
            Response.RedirectToManagedRoute("SecondHolder");
        }

        protected void ReloadFirst_Click(object sender, EventArgs e)
        {
            Response.ReloadToManagedRoute(Holders, "FirstHolder");
        }
    </script>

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
            // An "Add" from Count 9 makes the control flag Big, a name its Create set.
            var big = (System.Collections.Generic.Dictionary<string, object>)service.ListenEvent("~/FlashCounter.ascx", (string)result.Second, "Add", new System.Collections.Generic.Dictionary<string, object> { { "Count", 9 } }).First;
            FlashBig.Text = "Add from Count 9: Count " + big["Count"] + ", Big " + big["Big"];
        }
    </script>
    <asp:Button ID="FlashRun" runat="server" Text="Run the Flash client" OnClick="FlashRun_Click" />
    <p><asp:Label ID="FlashResult" runat="server" /></p>
    <p><asp:Label ID="FlashBig" runat="server" /></p>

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

    <h2>MultiTabForm</h2>
    <asp:UpdatePanel ID="MultiTabFormPanel" runat="server"><ContentTemplate>
        <asp:Button ID="OpenFormA" runat="server" Text="Open form A" OnClick="OpenFormA_Click" />
        <asp:Button ID="OpenFormB" runat="server" Text="Open form B" OnClick="OpenFormB_Click" />
        <asp:Label ID="FormCloseLabel" runat="server" />
    </ContentTemplate></asp:UpdatePanel>
    <ec:extensionscontrol_multitabform_ascx ID="MultiTabForm1" runat="server">
        <TabsTemplate>
            <ec:extensionscontrol_tabform_ascx ID="TabFormA" runat="server" Text="Form A" OnFormClose="TabFormA_FormClose">
                <FormTemplate>Name: <asp:TextBox ID="NameBox" runat="server" /></FormTemplate>
            </ec:extensionscontrol_tabform_ascx>
            <ec:extensionscontrol_tabform_ascx ID="TabFormB" runat="server" Text="Form B" CanClose="false" LoadControlPath="~/MultiTabFormB.ascx" />
        </TabsTemplate>
    </ec:extensionscontrol_multitabform_ascx>
    <script runat="server">
        protected void OpenFormA_Click(object sender, EventArgs e) { TabFormA.OpenForm(); }
        protected void OpenFormB_Click(object sender, EventArgs e) { TabFormB.OpenForm(); }
        protected void TabFormA_FormClose(object sender) { FormCloseLabel.Text = "FormClose: " + TabFormA.Text; }
    </script>
    </form>
</body>
</html>
