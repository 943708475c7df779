<%@ Control Language="C#" AutoEventWireup="true" CodeFile="SelectedTab.ascx.cs" Inherits="ExtensionsControl_MultiTabForm_SelectedTab" %>

<div class="selectTab">
    <div class="tabText">
        <asp:Label ID="Label1" runat="server"></asp:Label>
    </div>
</div>
<asp:LinkButton ID="LinkButton1" runat="server" CommandName="TabClose" CssClass="selectClose" CausesValidation="false">
    <div></div>
</asp:LinkButton>
