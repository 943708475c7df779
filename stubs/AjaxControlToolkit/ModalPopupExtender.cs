// Stand-in for AjaxControlToolkit.ModalPopupExtender (AjaxControlToolkit is not served by NuGet):
// Show / Hide show the popup control as a modal box over a background layer, also after partial postbacks.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows the control named by PopupControlID as a modal box.
    /// </summary>
    public class ModalPopupExtender : Control
    {
        private const string Script =
            "(function(p,b,s){{var e=document.getElementById(p);if(!e)return;var g=document.getElementById(p+'_background');" +
            "if(s){{if(!g){{g=document.createElement('div');g.id=p+'_background';g.className=b;document.body.appendChild(g);}}" +
            "g.style.cssText='position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000;background-color:rgba(0,0,0,0.4)';" +
            "e.style.display='block';e.style.position='fixed';e.style.zIndex='10001';e.style.left='50%';e.style.top='50%';e.style.transform='translate(-50%,-50%)';}}" +
            "else{{if(g)g.parentNode.removeChild(g);e.style.display='none';}}}})('{0}','{1}',{2});";

        public string TargetControlID { get; set; }

        public string PopupControlID { get; set; }

        public string PopupDragHandleControlID { get; set; }

        public string BackgroundCssClass { get; set; }

        public bool DropShadow { get; set; }

        private bool IsShown
        {
            get { return ViewState["IsShown"] != null && (bool)ViewState["IsShown"]; }
            set { ViewState["IsShown"] = value; }
        }

        /// <summary>
        /// Shows the popup.
        /// </summary>
        public void Show()
        {
            IsShown = true;
        }

        /// <summary>
        /// Hides the popup.
        /// </summary>
        public void Hide()
        {
            IsShown = false;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var popup = (WebControl)NamingContainer.FindControl(PopupControlID);
            if (IsShown)
            {
                popup.Style.Remove(HtmlTextWriterStyle.Display);
            }
            else
            {
                popup.Style[HtmlTextWriterStyle.Display] = "none";
            }

            // The popup's UpdatePanel may not be rendered again: the script shows or hides it in both cases.
            ScriptManager.RegisterStartupScript(Page, typeof(ModalPopupExtender), popup.ClientID,
                string.Format(Script, popup.ClientID, BackgroundCssClass, IsShown ? "true" : "false"), true);
        }
    }
}
