<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DialogBox.ascx.cs" Inherits="SyleZo.App.View.DialogBox" %>
<asp:UpdatePanel ID="container" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
    </ContentTemplate>
</asp:UpdatePanel>
<div id="windows-content" style="display: none">
</div>
