<%@ Control Language="C#" %>
<%-- The MultiTabForm example's form from LoadControlPath. --%>
Note: <asp:TextBox ID="NoteBox" runat="server" />
