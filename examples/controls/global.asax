<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        // The RouteManager's routes {a}/, {a}/{b}/, ... on Default.aspx; WebResource.axd and ScriptResource.axd stay unrouted.
        System.Web.Routing.RouteTable.Routes.Ignore("{resource}.axd/{*pathInfo}");
        System.Web.Routing.RouteManager.Configure("~/Default.aspx");
    }
</script>
