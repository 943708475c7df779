/*
 * Code-behind for a user control whose fields receive text boxes, buttons, a radio list, a panel,
 * a warning summary and a ViewModel. On first load it asks for a 500px by 300px dialog.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

public class View_Module_NewWebSite : Extensions.Web.UI.UserControl
{
    protected ASP.viewmodel_module_newwebsite_ascx ViewModel;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected Button Button1;
    protected RadioButtonList RadioButtonList1;
    protected Button Button2;
    protected Button Button3;
    protected ASP.extensionscontrol_warningsummary_ascx WarningSummary1;
    protected UpdatePanel UpdatePanel1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the initial request, so postbacks do not resize the dialog again.
        if (!IsPostBack)
        {
            this.Raise<DialogBox>(a => a.SetDialogBoxSize(this, "500px", "300px"));
        }
    }
}
