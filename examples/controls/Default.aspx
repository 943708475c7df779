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
