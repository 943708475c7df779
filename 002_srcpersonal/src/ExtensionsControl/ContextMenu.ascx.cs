/*
 * Wraps a templated set of menu items in a div with class contextMenu and connects it to
 * client-side context-menu scripts. Page_Load includes the scripts and builds MenuTemplate inside
 * a naming container on every request. OnPreRender emits a load call that passes the hidden field,
 * the update panel, the target element name and the width. When a command bubbles up from a menu
 * item, the control raises it again as Command, carrying the hidden field's value, and then queues
 * a client-side hide call.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ExtensionsControl_ContextMenu : Extensions.Web.UI.UserControl
{
    #region Page

    protected override bool OnBubbleEvent(object source, EventArgs args)
    {
        if (args is CommandEventArgs)
        {
            if (this.Command != null)
            {
                // The new args keep the clicked item's CommandName but replace its argument with
                // SelectedValue, which is the current value of HiddenField1.
                var e = new CommandEventArgs(((CommandEventArgs)args).CommandName, this.SelectedValue);
                this.Command(this, e);
            }

            // The hide block is keyed by ClientID plus "hide", so it does not collide with the
            // load block keyed by ClientID alone. Returning true stops the command from bubbling
            // any further up the control tree.
            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), this.ClientID + "hide", "contextMenu_hide();", true);
            return true;
        }

        return base.OnBubbleEvent(source, args);
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Without ElementsName, no load call is registered for this response.
        if (!string.IsNullOrEmpty(this.ElementsName))
        {
            ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), this.ClientID, "contextMenu_load('" + this.HiddenField1.ClientID + "','" + this.UpdatePanel1.ClientID + "','" + this.ElementsName + "','" + this.Width.ToString() + "');", true);
        }

        base.OnPreRender(e);
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.AddAttribute(HtmlTextWriterAttribute.Class, "contextMenu");
        writer.RenderBeginTag(HtmlTextWriterTag.Div);
        base.Render(writer);
        writer.RenderEndTag();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ScriptManager.RegisterClientScriptInclude(this.Page, this.GetType(), "jquery.contextmenu", this.Page.ResolveClientUrl("~/Scripts/jquery.contextmenu.r2.js"));
        ScriptManager.RegisterClientScriptInclude(this.Page, this.GetType(), "ContextMenu", this.Page.ResolveClientUrl("~/Scripts/ExtensionsControl/ContextMenu.js"));

        // 選單項目
        if (this.MenuTemplate != null)
        {
            var container1 = new MenuContainer();
            // The fixed ID gives the template's controls the same naming scope on every request,
            // so their IDs match across postbacks and their commands can be routed.
            container1.ID = "m";
            this.MenuTemplate.InstantiateIn(container1);
            PlaceHolder1.Controls.Add(container1);
        }
    }

    #endregion

    /// <summary>
    /// Serves as the naming container for the instantiated template. Its internal constructor
    /// allows creation only from within this assembly.
    /// </summary>
    public class MenuContainer : Control, INamingContainer
    {
        internal MenuContainer()
        {
        }
    }

    private ITemplate _menuTemplate;

    public event EventHandler<CommandEventArgs> Command;

    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate MenuTemplate
    {
        get
        {
            return _menuTemplate;
        }
        set
        {
            _menuTemplate = value;
        }
    }

    [ViewStateProperty]
    public string ElementsName { get; set; }

    [ViewStateProperty]
    public Unit Width { get; set; }

    public string SelectedValue
    {
        get
        {
            return this.HiddenField1.Value;
        }
    }
}
