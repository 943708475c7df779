/*
 * A modal dialog control that builds its content only while it is shown. Show sets the view-state
 * flag IsLoad, and its setter calls ExtensionsLoad to build or clear the content in PlaceHolder1,
 * refreshes two update panels, and then the popup extender opens the dialog. The content is a user
 * control loaded from LoadControlPath when that is an app-relative .ascx path, and otherwise the
 * FormTemplate; either way it sits inside a FormHolderContainer with ID "c". Hide clears the flag,
 * removes the content and closes the popup. The control also hands out its Service object to
 * callers that ask for a compatible type.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

/// <summary>
/// ダイアログを表示するコントールです。
/// </summary>
public partial class ExtensionsControl_DialogForm : Extensions.Web.UI.UserControl, IServiceProvider
{
    private ITemplate formTemplate;

    /// <summary>
    /// Object returned by GetService; it can be of any type, and null means no service is offered.
    /// </summary>
    private object _service;

    /// <summary>
    /// フォームとして表示するテンプレートを取得または設定する。
    /// </summary>
    [System.Web.UI.PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate FormTemplate
    {
        get
        {
            return formTemplate;
        }
        set
        {
            formTemplate = value;
        }
    }

    /// <summary>
    /// Get service instanse.
    /// </summary>
    public object Service
    {
        get
        {
            return _service;
        }
        set
        {
            _service = value;
        }
    }

    /// <summary>
    /// CssClass
    /// </summary>
    public string CssClass
    {
        get
        {
            return Panel1.CssClass;
        }
        set
        {
            Panel1.CssClass = value;
        }
    }

    public string BackgroundCssClass
    {
        get
        {
            return ModalPopupExtender1.BackgroundCssClass;
        }
        set
        {
            ModalPopupExtender1.BackgroundCssClass = value;
        }
    }

    /// <summary>
    /// Width
    /// </summary>
    public Unit Width
    {
        get
        {
            return Panel1.Width;
        }
        set
        {
            Panel1.Width = value;
        }
    }

    /// <summary>
    /// Height
    /// </summary>
    public Unit Height
    {
        get
        {
            return Panel1.Height;
        }
        set
        {
            Panel1.Height = value;
        }
    }

    /// <summary>
    /// Text
    /// </summary>
    public string Text
    {
        get
        {
            return Label1.Text;
        }
        set
        {
            Label1.Text = value;
        }
    }

    /// <summary>
    /// Load control path.
    /// </summary>
    [Extensions.Web.UI.UserControl.ViewStateProperty]
    public string LoadControlPath { get; set; }

    /// <summary>
    /// Is load
    /// </summary>
    public bool IsLoad
    {
        get
        {
            // A flag that has never been written, as on a first request, reads as false.
            if (ViewState["IsLoad"] == null)
            {
                return false;
            }

            return (bool)ViewState["IsLoad"];
        }
        private set
        {
            // The content is built or cleared in the same request as the flag changes, and both
            // update panels are refreshed so a partial postback re-renders the dialog; only Show
            // and Hide set this.
            ViewState["IsLoad"] = value;
            ExtensionsLoad();

            UpdatePanel2.Update();
            UpdatePanel3.Update();
        }
    }

    /// <summary>
    /// Form holder
    /// </summary>
    public Control FormHolder
    {
        get
        {
            // Returns the wrapping FormHolderContainer rather than the loaded control, and null
            // while the dialog is hidden.
            if (IsLoad && PlaceHolder1.Controls.Count > 0)
            {
                return PlaceHolder1.Controls[0];
            }
            return null;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void ExtensionsLoad()
    {
        // Dynamically added controls are not kept across postbacks, so the content is rebuilt
        // whenever the dialog is shown but the placeholder is empty; the count check stops a
        // second call in one request from adding a duplicate container.
        if (IsLoad && PlaceHolder1.Controls.Count == 0)
        {
            FormHolderContainer container = new FormHolderContainer();
            // A fixed ID keeps child client IDs the same on every postback, so their view state
            // and events line up again.
            container.ID = "c";

            // For example, "~/Forms/Edit.ascx" is loaded, while "Edit.ascx" falls back to the
            // template; if neither applies, an empty container is still added.
            if (!string.IsNullOrEmpty(LoadControlPath) && LoadControlPath.StartsWith("~/") && LoadControlPath.EndsWith(".ascx"))
            {
                Control control = LoadControl(LoadControlPath);
                control.ID = "c";
                container.Controls.Add(control);
            }
            else if (formTemplate != null)
            {
                formTemplate.InstantiateIn(container);
            }
            PlaceHolder1.Controls.Add(container);
        }
        else if (!IsLoad && PlaceHolder1.Controls.Count > 0)
        {
            PlaceHolder1.Controls.Clear();
        }

        base.ExtensionsLoad();
    }

    /// <summary>
    /// Show dialog.
    /// </summary>
    public void Show()
    {
        // The flag is set only on a change, which avoids a rebuild and panel refresh; the popup
        // itself is shown on every call.
        if (!IsLoad)
        {
            IsLoad = true;
        }

        ModalPopupExtender1.Show();
    }

    /// <summary>
    /// Hide dialog.
    /// </summary>
    public void Hide()
    {
        if (IsLoad)
        {
            IsLoad = false;
        }

        ModalPopupExtender1.Hide();
    }

    /// <summary>
    /// The dialog's close link runs the same path as Hide.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Hide();
    }

    /// <summary>
    /// Get service instance.
    /// </summary>
    public object GetService(Type serviceType)
    {
        // The match accepts base types and interfaces; if Service is a string, typeof(object)
        // returns it and typeof(int) returns null.
        if (Service != null && serviceType.IsInstanceOfType(Service))
        {
            return Service;
        }

        return null;
    }

    /// <summary>
    /// フォームの格納されるエリアを表現するコントロールです。
    /// </summary>
    public class FormHolderContainer : System.Web.UI.Control, System.Web.UI.INamingContainer
    {
        /// <summary>
        /// Only code in this assembly can create the container.
        /// </summary>
        internal FormHolderContainer() { }
    }
}
