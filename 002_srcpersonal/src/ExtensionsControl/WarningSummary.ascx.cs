/*
 * Shows a list of warning messages in a panel that is refreshed through UpdatePanel1. ShowWarning
 * takes messages only when the helper resolves the given control to this control's naming
 * container, and then rebuilds PluralHolder1 with one label per message. OnPreRender hides the
 * panel when there are no messages, and applies absolute positioning and left padding from the
 * view-state properties.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;

/// <summary>
/// 警告を表示するコントロールです。
/// </summary>
public partial class ExtensionsControl_WarningSummary : Extensions.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        // This runs at PreRender, so it reflects every ShowWarning call made earlier in the
        // request.
        Panel1.Visible = PluralHolder1.Items.Count > 0;

        if (IsAbsolute)
        {
            Panel1.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            
        }
        else
        {
            // Removing the style when not absolute keeps a position added on an earlier request
            // from lingering.
            Panel1.Style.Remove(HtmlTextWriterStyle.Position);
        }
        // The panel always gets 20px more than PaddingLeft; for example, 0 gives "20px" and 15
        // gives "35px".
        Panel1.Style.Add(HtmlTextWriterStyle.PaddingLeft, (PaddingLeft + 20).ToString() + "px");

        base.OnPreRender(e);
    }

    /// <summary>
    /// 警告を表示する領域の高さを取得または設定します。
    /// </summary>
    public System.Web.UI.WebControls.Unit Height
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
    /// 警告を表示する領域の幅を取得または設定します。
    /// </summary>
    public System.Web.UI.WebControls.Unit Width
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

    public System.Drawing.Color BorderColor
    {
        get
        {
            return Panel1.BorderColor;
        }
        set
        {
            Panel1.BorderColor = value;
        }
    }

    /// <summary>
    /// Gets a collection of text attributes that will be rendered as a style attribute on a Web server control.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Web.UI.CssStyleCollection"></see> that contains the style attributes for a Web server control.
    /// </returns>
    public System.Web.UI.CssStyleCollection Style
    {
        get
        {
            return Panel1.Style;
        }
    }

    /// <summary>
    /// 警告を表示する位置のコントロールを絶対座標に配置するかどうかを示す値を取得または設定します。
    /// </summary>
    [Extensions.Web.UI.UserControl.ViewStateProperty(true)]
    public bool IsAbsolute { get; set; }

    /// <summary>
    /// 警告を表示する領域の左余白を取得または設定します。
    /// </summary>
    [Extensions.Web.UI.UserControl.ViewStateProperty(0)]
    public int PaddingLeft { get; set; }

    /// <summary>
    /// 警告を表示します。
    /// </summary>
    /// <param name="control">警告を表示する位置のコントロールを指定します。</param>
    /// <param name="values">警告一覧を指定します。</param>
    [Extensions.Web.UI.UserControl.MessageNotifyMethod]
    public void ShowWarning(Control control, IEnumerable<string> values)
    {
        Type namingContainerType = this.NamingContainer.GetType();

        // Warnings aimed at controls in another naming container are ignored and leave the current
        // list unchanged.
        if (Extensions.Web.UI.UserControl.DataBoundControlHelperFindControl(control, namingContainerType) == this.NamingContainer)
        {
            // Each accepted call replaces the previous list; with null values the list stays empty
            // and the panel is hidden.
            PluralHolder1.Items.Clear();

            if (values != null)
            {
                // A List<string> is used as it is, and any other sequence is copied once so it can
                // be indexed.
                List<string> list = (values is List<string>) ? (List<string>)values : new List<string>(values);

                for (int i = 0; i < list.Count; i++)
                {
                    // Because the items were cleared, index i addresses the item just added; each
                    // item is expected to contain a Label with ID "Label1".
                    PluralHolder1.Items.AddItem();
                    Label label = (Label)PluralHolder1.Items[i].FindControl("Label1");
                    label.Text = list[i];
                }
            }
            // The refresh is sent only for accepted calls, so a partial postback redraws the list.
            UpdatePanel1.Update();
        }
    }
}
