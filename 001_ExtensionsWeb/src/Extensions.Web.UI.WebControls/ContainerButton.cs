/*
 * Makes a derived user control behave as a button whose clickable surface is an ancestor container
 * (a Panel, Table, TableRow, TableCell or HTML element) rather than a visible link. A hidden
 * LinkButton, added in OnInit, holds the button state (text, command name and argument,
 * validation, enabled) and is the postback target. OnPreRender finds the container by walking up
 * the Parent chain and writes the cursor, inherited styles, hover colour and an onclick postback
 * script onto it. When that script posts back, the LinkButton raises its Click and Command events,
 * and the handlers here re-raise them with this control as sender. A postback addressed to this
 * control itself goes through RaisePostBackEvent, which raises Click and, when a command name is
 * set, calls LinkButton's protected OnCommand through a compiled delegate.
 */
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Extensions.Linq;

namespace Extensions.Web.UI.WebControls
{
    /// <summary>
    /// The IButtonControl members forward to the hidden LinkButton. IPostBackEventHandler handles
    /// postbacks sent to this control's own UniqueID.
    /// </summary>
    [PersistChildren(true)]
    public abstract class ContainerButton : UserControl, IButtonControl, IPostBackEventHandler
    {
        protected ContainerButton() : base()
        {
        }

        public event EventHandler Click;
        public event CommandEventHandler Command;

        /// <summary>
        /// Has the open-instance shape that ConvertToExtensionMethod builds: the target LinkButton
        /// comes first, then the argument.
        /// </summary>
        private delegate void ButtonCommandExtension(LinkButton linkButton, CommandEventArgs e);
        /// <summary>
        /// Built once and shared by all instances. It invokes LinkButton.OnCommand, which is
        /// protected, so RaisePostBackEvent can raise the LinkButton's Command event, and through
        /// LinkButton1_Command this control's Command event, without the LinkButton being clicked.
        /// </summary>
        private static ButtonCommandExtension ButtonCommandExtensionMethod = (new ComponentOperator()).ConvertToExtensionMethod<LinkButton, ButtonCommandExtension>("OnCommand", new Type[] { typeof(CommandEventArgs) }, BindingFlags.NonPublic | BindingFlags.Instance);

        #region 属性

        /// <summary>
        /// Chooses which ancestor type the container search looks for. It is kept in ViewState
        /// across postbacks and defaults to Panel when it has never been set.
        /// </summary>
        public ContainerType Container
        {
            get
            {
                return (ViewState["Container"] != null ? (ContainerType)ViewState["Container"] : ContainerType.Panel);
            }
            set
            {
                ViewState["Container"] = value;
            }
        }

        private WebControl _containerControl = null;
        /// <summary>
        /// Resolved lazily and only when Container is not HtmlGeneric; once found, it is kept for
        /// the life of this instance, while a null result is searched again on the next access. A
        /// found container without an ID is given "cb_" plus this control's ID, so an unnamed Panel
        /// above a button with ID "Save" becomes "cb_Save".
        /// </summary>
        private WebControl ContainerControl
        {
            get
            {
                if ((_containerControl == null) && (Container != ContainerType.HtmlGeneric))
                {
                    _containerControl = FindContainer();
                    if ((_containerControl != null) && String.IsNullOrEmpty(_containerControl.ID))
                    {
                        _containerControl.ID = "cb_" + ID;
                    }
                }
                return _containerControl;
            }
        }

        /// <summary>
        /// Filter for the HtmlGeneric search. When empty, the nearest HtmlGenericControl matches;
        /// otherwise the element's tag name must equal it, ignoring case.
        /// </summary>
        [ViewStateProperty]
        public string TagName
        {
            get;

            set;
        }

        public HtmlGenericControl _htmlContainerControl = null;
        /// <summary>
        /// Mirrors ContainerControl but is only resolved when Container is HtmlGeneric, so for a
        /// given Container value only one of the two can be found.
        /// </summary>
        private HtmlGenericControl HtmlContainerControl
        {
            get
            {
                if ((_htmlContainerControl == null) && (Container == ContainerType.HtmlGeneric))
                {
                    _htmlContainerControl = FindHtmlContainer();
                    if ((_htmlContainerControl != null) && String.IsNullOrEmpty(_htmlContainerControl.ID))
                    {
                        _htmlContainerControl.ID = "cb_" + ID;
                    }
                }
                return _htmlContainerControl;
            }
        }

        private LinkButton _linkButton1;
        /// <summary>
        /// Created on first access with a fixed ID. Property setters that run before OnInit
        /// therefore write into the same instance that OnInit later adds to Controls.
        /// </summary>
        protected LinkButton LinkButton1
        {
            get
            {
                if (_linkButton1 == null)
                {
                    _linkButton1 = new LinkButton(); _linkButton1.ID = "LinkButton1";
                }
                return _linkButton1;
            }
        }

        /// <summary>
        /// Forwarding to the LinkButton means its own state handling for these values applies
        /// unchanged.
        /// </summary>
        public bool CausesValidation
        {
            get
            {
                return LinkButton1.CausesValidation;
            }
            set
            {
                LinkButton1.CausesValidation = value;
            }
        }

        public string CommandArgument
        {
            get
            {
                return LinkButton1.CommandArgument;
            }
            set
            {
                LinkButton1.CommandArgument = value;
            }
        }
        public string CommandName
        {
            get
            {
                return LinkButton1.CommandName;
            }
            set
            {
                LinkButton1.CommandName = value;
            }
        }

        public string PostBackUrl
        {
            get
            {
                return LinkButton1.PostBackUrl;
            }
            set
            {
                LinkButton1.PostBackUrl = value;
            }
        }

        public string Text
        {
            get
            {
                return LinkButton1.Text;
            }
            set
            {
                LinkButton1.Text = value;
            }
        }

        public string ValidationGroup
        {
            get
            {
                return LinkButton1.ValidationGroup;
            }
            set
            {
                LinkButton1.ValidationGroup = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return LinkButton1.Enabled;
            }
            set
            {
                LinkButton1.Enabled = value;
            }
        }

        /// <summary>
        /// Background colour applied on mouseover. Color.Transparent turns off the onmouseover and
        /// onmouseout scripts in OnPreRender. When unset, the value comes from Color.FromName.
        /// </summary>
        public Color FlashColor
        {
            get
            {
                return (ViewState["FlashColor"] != null ? (Color)ViewState["FlashColor"] : Color.FromName("#DDDDDD"));
            }
            set
            {
                ViewState["FlashColor"] = value;
            }
        }

        /// <summary>
        /// These styles are copied onto the container in OnPreRender, and only for keys the
        /// container has not set itself.
        /// </summary>
        public CssStyleCollection Style
        {
            get
            {
                return Attributes.CssStyle;
            }
        }

        public string OnClientClick
        {
            get
            {
                return LinkButton1.OnClientClick;
            }
            set
            {
                LinkButton1.OnClientClick = value;
            }
        }
        #endregion

        /// <summary>
        /// The LinkButton is added before base.OnInit, so it is in the tree in time to take part in
        /// view state and postback handling. The clicks it receives come only from the script
        /// OnPreRender writes onto the container.
        /// </summary>
        protected override void OnInit(EventArgs e)//使用时一定需要继承才能实现功能
        {
            Controls.Add(LinkButton1);

            // Absolute positioning and hidden visibility keep the LinkButton from taking space or
            // being seen.
            LinkButton1.Style[HtmlTextWriterStyle.Position] = "absolute";
            LinkButton1.Style[HtmlTextWriterStyle.Visibility] = "hidden";

            // 注册触发器
            LinkButton1.Click += LinkButton1_Click;
            LinkButton1.Command += LinkButton1_Command;

            base.OnInit(e);
        }

        /// <summary>
        /// This runs on every request and rewrites the container's attributes from the current
        /// Enabled value, so enabling or disabling takes effect on the next render.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            AttributeCollection attributeCollection = null;
            CssStyleCollection styleCollection = null;
            // For an HTML container this stays Color.Empty. ColorTranslator.ToHtml renders that as
            // an empty string, so onmouseout clears the inline background instead of restoring a
            // colour.
            Color backColor = Color.Empty;
            if (ContainerControl != null)
            {
                attributeCollection = ContainerControl.Attributes;
                styleCollection = ContainerControl.Style;
                backColor = ContainerControl.BackColor;//标签原始背景
            }
            else if (HtmlContainerControl != null)
            {
                attributeCollection = HtmlContainerControl.Attributes;
                styleCollection = HtmlContainerControl.Style;
            }
            if ((attributeCollection != null) && (styleCollection != null))
            {
                if (Enabled)
                {
                    styleCollection["cursor"] = "pointer";//按钮属性
                    // Button styles only fill keys the container leaves empty, so a value written
                    // on the container wins. For example, a container width of 100px stays 100px
                    // even if Style sets 50px.
                    foreach (string buttonStyle in Style.Keys)
                    {
                        if (String.IsNullOrEmpty(styleCollection[buttonStyle]))
                        {
                            styleCollection[buttonStyle] = Style[buttonStyle];
                        }
                    }
                    if (FlashColor != Color.Transparent)
                    {
                        attributeCollection["onmouseover"] = "this.style.backgroundColor='" + ColorTranslator.ToHtml(FlashColor) + "'";
                        attributeCollection["onmouseout"] = "this.style.backgroundColor='" + ColorTranslator.ToHtml(backColor) + "'";
                    }
                    // The postback script targets LinkButton1. GetPostBackClientHyperlink returns
                    // a "javascript:" URL, and removing that prefix leaves a statement that fits
                    // an onclick attribute. A non-empty OnClientClick runs first, joined with ";".
                    // For example, "check()" gives "check();" followed by the postback call.
                    attributeCollection["onclick"] = (OnClientClick != "" ? OnClientClick + ";" : "") + Page.ClientScript.GetPostBackClientHyperlink(LinkButton1, "").Replace("javascript:", "");
                }
                else
                {
                    // Undoes what the enabled branch adds: the pointer cursor, each style key that
                    // Style defines, and the hover scripts. onclick keeps only OnClientClick, so
                    // client script still runs but no postback is sent.
                    styleCollection.Remove("cursor");
                    foreach (string buttonStyle in Style.Keys)
                    {
                        if (!String.IsNullOrEmpty(styleCollection[buttonStyle]))
                        {
                            styleCollection.Remove(buttonStyle);
                        }
                    }
                    attributeCollection.Remove("onmouseover");
                    attributeCollection.Remove("onmouseout");
                    if (OnClientClick != "")
                    {
                        attributeCollection["onclick"] = OnClientClick;
                    }
                    else
                    {
                        attributeCollection.Remove("onclick");
                    }
                }
            }
            base.OnPreRender(e);//不要失去控件外观，生成控件客户端脚本等
        }

        // 寻找容器控件
        private WebControl FindContainer()
        {
            // Starts at the immediate parent and returns the first ancestor of the kind Container
            // names. The loop condition stops before the topmost control, the one with no Parent,
            // so that control is not examined.
            for (Control control = Parent; control.Parent != null; control = control.Parent)
            {
                switch (Container)
                {
                    case ContainerType.TableCell:
                        if (control is TableCell)
                        {
                            return (control as TableCell);
                        }
                        break;
                    case ContainerType.TableRow:
                        if (control is TableRow)
                        {
                            return (control as TableRow);
                        }
                        break;
                    case ContainerType.Table:
                        if (control is Table)
                        {
                            return (control as Table);
                        }
                        break;
                    // Panel, and any value not listed above, match a Panel ancestor.
                    case ContainerType.Panel:
                    default:
                        if (control is Panel)
                        {
                            return (control as Panel);
                        }
                        break;
                }
            }
            return null;
        }
        private HtmlGenericControl FindHtmlContainer()
        {
            // Same upward walk, looking for an HtmlGenericControl. When TagName is set, ancestors
            // with another tag are skipped; "DIV" matches a div element because both sides are
            // lowered.
            for (Control control = Parent; control.Parent != null; control = control.Parent)
            {
                switch (Container)
                {
                    case ContainerType.HtmlGeneric:
                        if (control is HtmlGenericControl)
                        {
                            HtmlGenericControl genericControl = control as HtmlGenericControl;
                            if (String.IsNullOrEmpty(TagName))
                            {
                                return genericControl;
                            }
                            else if (genericControl.TagName.ToLower() == TagName.ToLower())
                            {
                                return genericControl;
                            }
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Focus goes to the container rather than the hidden LinkButton. Nothing happens when no
        /// container is found, and base.Focus is not called.
        /// </summary>
        public override void Focus()
        {
            if (ContainerControl != null)
            {
                ContainerControl.Focus();
            }
            else if (HtmlContainerControl != null)
            {
                HtmlContainerControl.Focus();
            }
        }

        // 点击事件
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // Re-raises the LinkButton's click with this control as sender, so page handlers see
            // the ContainerButton.
            if (Click != null)
            {
                Click(this, e);
            }
        }
        /// <summary>
        /// Click is raised directly. Command goes through LinkButton1's OnCommand, so it reaches
        /// LinkButton1_Command and then this control's Command event; OnCommand also bubbles it to
        /// parents as LinkButton commands do. No Command is raised when CommandName is empty.
        /// </summary>
        public void RaisePostBackEvent(String eventArgument)
        {
            // 引发Click事件
            if (Click != null)
            {
                Click(this, new EventArgs());
            }
            // 引发Command
            if (!String.IsNullOrEmpty(LinkButton1.CommandName))
            {
                // For example, CommandName "Delete" with CommandArgument "7" produces
                // CommandEventArgs("Delete", "7").
                ButtonCommandExtensionMethod(LinkButton1, new CommandEventArgs(LinkButton1.CommandName, LinkButton1.CommandArgument));
            }
        }

        protected void LinkButton1_Command(object sender, CommandEventArgs e)
        {
            // Passes the LinkButton's command on with this control as sender.
            if (Command != null)
            {
                Command(this, e);
            }
        }
    }
}
