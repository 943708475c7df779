/*
 * Serves the page's dialog commands. OpenDialogBox maps a module name to a control path, finds or
 * adds a DialogForm item in PluralHolder1 for that path, then sets its text and service and shows
 * it. SetDialogBoxSize and Close locate the DialogForm around a given control. Forms are reused by
 * path, so opening the same module twice shows the existing form again.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class View_DialogBox : Extensions.Web.UI.UserControl
{
    protected new ASP.viewmodel_dialogbox_ascx ViewModel;
    protected ASP.extensionscontrol_pluralholder_ascx PluralHolder1;
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    [BubbleEventMethod]
    public void OpenDialogBox(string name, string text, object service)
    {
        // For example, name "Setup" gives "~/View/Module/Setup.ascx".
        string loadControlPath = "~/View/Module/" + name + ".ascx";
        ExtensionsControl_DialogForm idleness = this.GetOrCreateIdlenessDialogForm(loadControlPath);
        // Text is assigned only when it differs, while Service is overwritten on every call.
        if (idleness.Text != text)
        {
            idleness.Text = text;
        }
        idleness.Service = service;
        idleness.Show();
    }

    /// <summary>
    /// Searches existing items linearly by LoadControlPath. If none matches, it appends an item,
    /// calls Update() so the conditional UpdatePanel1 re-renders with it, and returns the last
    /// item's DialogForm1.
    /// </summary>
    private ExtensionsControl_DialogForm GetOrCreateIdlenessDialogForm(string loadControlPath)
    {
        for (int i = 0; i < this.PluralHolder1.Items.Count; i++)
        {
            ExtensionsControl_DialogForm form = (ExtensionsControl_DialogForm)this.PluralHolder1.Items[i].FindControl("DialogForm1");
            if (form.LoadControlPath == loadControlPath)
            {
                return form;
            }
        }
        PluralHolder1.Items.AddItem();
        this.UpdatePanel1.Update();
        ExtensionsControl_DialogForm newForm = (ExtensionsControl_DialogForm)this.PluralHolder1.Items[this.PluralHolder1.Items.Count - 1].FindControl("DialogForm1");
        if (newForm.LoadControlPath != loadControlPath)
        {
            newForm.LoadControlPath = loadControlPath;
        }
        return newForm;
    }

    [BubbleEventMethod]
    public void SetDialogBoxSize(Control control, string width, string height)
    {
        ExtensionsControl_DialogForm df = (ExtensionsControl_DialogForm)Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(control, typeof(ExtensionsControl_DialogForm));
        // new Unit parses strings such as "400px" or "80%".
        df.Width = new Unit(width);
        df.Height = new Unit(height);
    }

    [BubbleEventMethod]
    public void Close(Control control)
    {
        ExtensionsControl_DialogForm df = (ExtensionsControl_DialogForm)Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(control, typeof(ExtensionsControl_DialogForm));
        // When no enclosing DialogForm is found, Close does nothing.
        if (df != null)
        {
            df.Hide();
        }
    }

    protected new DefaultProfile Profile
    {
        get
        {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
