/*
 * Code-behind for the setup module view. It declares typed fields for the controls its markup
 * uses. On the first load only, it asks the dialog box, through Raise, to set its size to 500 by
 * 500 pixels.
 */
using System;
using Microsoft.Win32;
using System.Xml.Linq;

public class View_Module_Setup : Extensions.Web.UI.UserControl
{
    protected ASP.viewmodel_module_setup_ascx ViewModel;
    protected ASP.extensionscontrol_freedatasource_ascx FreeDataSource1;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.CheckBox CheckBox1;
    protected System.Web.UI.WebControls.CheckBox CheckBox2;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.TextBox TextBox2;
    protected System.Web.UI.WebControls.TextBox TextBox3;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Button Button3;
    protected ASP.extensionscontrol_warningsummary_ascx WarningSummary1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    #region Web Properties

    /// <summary>
    /// Hides the base Profile with a typed view of the request context's profile; the cast throws
    /// InvalidCastException if the context holds another profile type.
    /// </summary>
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
        // The size request runs only on the initial load, so postbacks from the buttons or the
        // update panel do not send it again.
        if (!IsPostBack)
        {
            this.Raise<DialogBox>(a => a.SetDialogBoxSize(this, "500px", "500px"));
        }
    }
}
