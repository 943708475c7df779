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
    </form>
</body>
</html>
