<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WarningSummary.ascx.cs" Inherits="ExtensionsControl_WarningSummary" %>
<%@ Register Src="~/ExtensionsControl/StyleLink.ascx" TagPrefix="uc" TagName="StyleLink" %>
<%@ Register Src="~/ExtensionsControl/PluralHolder.ascx" TagPrefix="uc" TagName="PluralHolder" %>
<uc:StyleLink ID="StyleLink1" runat="server" CssUrl="~/Content/ExtensionsControl/WarningSummary.css" />
<asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:Panel ID="Panel1" runat="server" CssClass="summary">
            <uc:PluralHolder ID="PluralHolder1" runat="server">
                <HolderTemplate>
                    <li>
                        <asp:Label ID="Label1" runat="server" CssClass="warning alert"></asp:Label>
                    </li>
                </HolderTemplate>
            </uc:PluralHolder>
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
