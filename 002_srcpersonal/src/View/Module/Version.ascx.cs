/*
 * Code-behind for the version module view; it only exposes typed Profile and ApplicationInstance
 * accessors and does nothing when the page loads.
 */
using System;

public partial class View_Module_Version : Extensions.Web.UI.UserControl
{
    #region Web Properties

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)(base.Context.Profile);
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)(base.Context.ApplicationInstance);
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
