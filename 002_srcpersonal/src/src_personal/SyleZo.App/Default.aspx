<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="SyleZo.App.Default" %>
<%@ Import Namespace="SyleZo.App" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="View/ToolStripMenu.ascx" TagName="ToolStripMenu" TagPrefix="uc1" %>
<%@ Register src="View/ServerList.ascx" tagname="ServerList" tagprefix="uc2" %>
<%@ Register src="View/DialogBox.ascx" tagname="DialogBox" tagprefix="uc3" %>
<%@ Register src="View/Processing.ascx" tagname="Processing" tagprefix="uc4" %>

<%@ Register assembly="AjaxControlToolkit" namespace="AjaxControlToolkit" tagprefix="cc1" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8"/>
    <title>IIS SyleZo</title>
    <link rel="stylesheet" href="/Content/jquery.layout-1.30.79.css" />
    <link rel="stylesheet" href="/Content/ddsmoothmenu.css" />
    <link rel="stylesheet" href="/Content/css/gumby.css" />
    <link rel="stylesheet" href="/Content/Default.css" />

    <script type="text/javascript" src="/Scripts/jquery-1.4.4.min.js"></script>
    <script type="text/javascript" src="/Scripts/jquery-ui-1.8.9.min.js"></script>
    <script type="text/javascript" src="/Scripts/jquery.layout.min-1.30.79.js"></script>
    <script type="text/javascript" src="/Scripts/ddsmoothmenu.js"></script>
    <script type="text/javascript" src="/Scripts/Default.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <cc1:ToolkitScriptManager EnableScriptGlobalization="True" EnableScriptLocalization="True" 
            ID="ToolkitScriptManager1" runat="server" ScriptMode="Release"/>
        <asp:UpdatePanel ID="smoothmenu" runat="server" class="ddsmoothmenu" 
            UpdateMode="Conditional" data-role="none" style="visibility: hidden">
            <ContentTemplate>
                <uc1:ToolStripMenu ID="ToolStripMenu1" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="container" runat="server" 
                UpdateMode="Conditional">
            <ContentTemplate>
                <div class="pane ui-layout-center">
                    <uc2:ServerList ID="ServerList1" runat="server" />
                </div>
                <div class="pane ui-layout-south">
                </div>
            </ContentTemplate>
        </asp:UpdatePanel>
        <uc3:DialogBox ID="DialogBox1" runat="server" />
        <uc4:Processing ID="Processing1" runat="server" />
    </form>
</body>
</html>
