// Stand-in for AjaxControlToolkit.Accordion, AccordionPane and AccordionExtender (AjaxControlToolkit is not served by NuGet):
// panes with a header and a content part; a click on a header opens its content and closes the others, and the
// open pane index is posted back in the field "{UniqueID}_AccordionExtender_ClientState" as the toolkit does.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// A list of panes of which one at most is open.
    /// </summary>
    public class Accordion : WebControl
    {
        private const string SelectScript =
            "function Accordion_Select(h){var a=h.parentNode,s=document.getElementById(a.id+'_AccordionExtender_ClientState')," +
            "i=h.getAttribute('data-pane');if(s.value==i){if(a.getAttribute('data-require')=='true')return;s.value=-1;}else s.value=i;" +
            "for(var c=a.firstChild;c;c=c.nextSibling)if(c.getAttribute&&c.getAttribute('data-pane')!=null)" +
            "document.getElementById(c.id.replace(/_header$/,'_content')).style.display=c.getAttribute('data-pane')==s.value?'':'none';}";

        public Accordion()
            : base(HtmlTextWriterTag.Div)
        {
            SelectedIndex = -1;
        }

        public int TransitionDuration { get; set; }

        public bool RequireOpenedPane { get; set; }

        public bool FadeTransitions { get; set; }

        public string HeaderCssClass { get; set; }

        public int SelectedIndex { get; set; }

        public ControlCollection Panes
        {
            get { return Controls; }
        }

        // Binds itself only, not its panes: its owner rebuilds them from new data (TreeAccordion.LoadTree)
        public override void DataBind()
        {
            OnDataBinding(EventArgs.Empty);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterClientScriptBlock(Page, typeof(Accordion), "Accordion_Select", SelectScript, true);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute("data-require", RequireOpenedPane ? "true" : "false");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_AccordionExtender_ClientState");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "_AccordionExtender_ClientState");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedIndex.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            for (int i = 0; i < Controls.Count; i++)
            {
                ((AccordionPane)Controls[i]).RenderPane(writer, i, HeaderCssClass, i == SelectedIndex);
            }
        }
    }

    /// <summary>
    /// A pane of an Accordion.
    /// </summary>
    public class AccordionPane : Control
    {
        private readonly Control _header = new Control();
        private readonly Control _content = new Control();

        public AccordionPane()
        {
            Controls.Add(_header);
            Controls.Add(_content);
        }

        public Control HeaderContainer
        {
            get { return _header; }
        }

        public Control ContentContainer
        {
            get { return _content; }
        }

        internal void RenderPane(HtmlTextWriter writer, int index, string headerCssClass, bool isOpen)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_header");
            if (!string.IsNullOrEmpty(headerCssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, headerCssClass);
            }
            writer.AddAttribute("data-pane", index.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "Accordion_Select(this)");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            _header.RenderControl(writer);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_content");
            if (!isOpen)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            _content.RenderControl(writer);
            writer.RenderEndTag();
        }
    }

    /// <summary>
    /// The extender behind an Accordion (the stand-in Accordion renders its own client state, so no script is described).
    /// </summary>
    public class AccordionExtender : ExtenderControl
    {
        public string HeaderCssClass { get; set; }

        public int SelectedIndex { get; set; }

        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors(Control targetControl)
        {
            return new ScriptDescriptor[0];
        }

        protected override IEnumerable<ScriptReference> GetScriptReferences()
        {
            return new ScriptReference[0];
        }
    }
}
