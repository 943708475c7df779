<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ToolStripMenu.ascx.cs" Inherits="SyleZo.App.View.ToolStripMenu" %>
<ul style="cursor: default;">
    <li runat="server" id="diplication">
            <span id="diplications"><span id="diplication_" class="diplications_" runat="server"></span><a href="javascript: ;">
            <asp:Label ID="diplication_0" runat="server">Data Replication</asp:Label></a></span>
    </li>
    <li runat="server" id="exit">
            <span id="exits"><span id="exit_" class="exits_" runat="server"></span><a href="javascript: ;">
            <asp:Label ID="exit_0" runat="server">Exit</asp:Label></a></span>
        <ul style="width:150px;">
            <li><a href="#">
            <asp:Label ID="exit_1" runat="server">Exit</asp:Label></a></li>                
        </ul>
    </li>
    <li runat="server" id="tools">
            <span id="toolss"><span id="tool_" class="tools_" runat="server"></span><a href="javascript: ;">
            <asp:Label ID="tool_0" runat="server">Tools</asp:Label></a></span>
        <ul style="width: 160px">
            <li><a href="#">
            <asp:Label ID="tool_1" runat="server">Options</asp:Label></a></li>
        </ul>
    </li>
    <li runat="server" id="license">
        <span id="licenses"><span id="license_" class="licenses_" runat="server"></span><a
            href="javascript: ;">
            <asp:Label ID="license_0" runat="server">License</asp:Label></a></span>
        <ul>
            <li><a href="#">
            <asp:Label ID="license_1" runat="server">License</asp:Label></a></li>
            <li><a href="mailto:purchase@vendor.example" rel="nofollow noopener noreferrer" ><asp:Label ID="license_2" runat="server">Purchase</asp:Label></a></li>
        </ul>
    </li>
    <li runat="server" id="help">
            <span id="helps"><span id="help_" class="helps_" runat="server"></span><a href="javascript: ;">
            <asp:Label ID="help_0" runat="server">Help</asp:Label></a></span>
        <ul>
            <li><a href="#">
            <asp:Label ID="help_1" runat="server">Help</asp:Label></a></li>
            <li id="help_2"><span id="help_Info" class="help-info" runat="server"></span><a href="#popup3">
            <asp:Label ID="help_3" runat="server">About</asp:Label></a></li>
        </ul>
    </li>
    <li runat="server" id="language">
            <span id="languages"><span id="language_" class="language_" runat="server"></span><span>
                <asp:Label ID="language_1" runat="server">Language</asp:Label></span></span>
        <ul style="_width: 160px">
            <li><a href="/" onclick="javascript:changeLanguage('zh-CN'); return false;">
                <img src="/Images/57.png" style="cursor: pointer; padding: 3px" />简体中文 </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('en-US'); return false;">
                <img src="/Images/17.png" style="cursor: pointer; padding: 3px" />English(English) </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('fr-FR'); return false;">
                <img src="/Images/Elecard.png" style="cursor: pointer; padding: 3px" />français(France) </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('ja-JP'); return false;">
                <img src="/Images/201.png" style="cursor: pointer; padding: 3px" />日本語 </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('es-ES'); return false;">
                <img src="/Images/461.png" style="cursor: pointer; padding: 3px" />español(España, alfabetización internacional) </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('pt-PT'); return false;">
                <img src="/Images/1354.png" style="cursor: pointer; padding: 3px" />português(Portugal) </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('it-IT'); return false;">
                <img src="/Images/Plone.png" style="cursor: pointer; padding: 3px" />italiano(Italia) </a>
            </li>
            <li><a href="/" onclick="javascript:changeLanguage('de-DE'); return false;">
                <img src="/Images/Germany.png" style="cursor: pointer; padding: 3px" />Deutsch(Deutschland) </a>
            </li>
        </ul>
    </li>
</ul>
