/*
 * Builds the control tree of the Default page in code. FrameworkInitialize calls the tree builder,
 * which places a form between literal HTML head and body markup. The form holds a script manager,
 * two conditional update panels whose templates add the menu and server list user controls, and
 * the dialog and processing user controls. Each builder stores its control in the matching field
 * of the base page before adding it, so the page code can reach every control through those
 * fields.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ASP {

    /// <summary>
    /// default_aspx 類別。
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class default_aspx : global::Default {

        public default_aspx() {
            // This is the app-relative path the page reports for itself, which relative URLs on
            // the page resolve against.
            this.AppRelativeVirtualPath = "~/Default.aspx";
        }

        private global::AjaxControlToolkit.ToolkitScriptManager @__BuildControlToolkitScriptManager1() {
            global::AjaxControlToolkit.ToolkitScriptManager @__ctrl = new global::AjaxControlToolkit.ToolkitScriptManager();
            this.ToolkitScriptManager1 = @__ctrl;
            @__ctrl.ID = "ToolkitScriptManager1";
            // Script globalization and localization follow the page culture, and Release mode
            // serves the non-debug scripts.
            @__ctrl.EnableScriptGlobalization = true;
            @__ctrl.EnableScriptLocalization = true;
            @__ctrl.ScriptMode = ScriptMode.Release;
            return @__ctrl;
        }

        private void @__BuildControl__control2(Control @__ctrl) {
            view_toolstripmenu_ascx toolStripMenu = new view_toolstripmenu_ascx();
            this.ToolStripMenu1 = toolStripMenu;
            toolStripMenu.InitializeAsUserControl(this.Page);
            toolStripMenu.ID = "ToolStripMenu1";
            ((IParserAccessor)(@__ctrl)).AddParsedSubObject(toolStripMenu);
        }

        private void @__BuildControl__control3(Control @__ctrl) {
            view_serverlist_ascx serverList = new view_serverlist_ascx();
            this.ServerList1 = serverList;
            serverList.InitializeAsUserControl(this.Page);
            serverList.ID = "ServerList1";
            IParserAccessor @__parser = @__ctrl;
            // The server list sits inside a centre pane div within the panel's template.
            @__parser.AddParsedSubObject(new LiteralControl("\r\n                <div class=\"pane ui-layout-center\">\r\n                    "));
            @__parser.AddParsedSubObject(serverList);
            @__parser.AddParsedSubObject(new LiteralControl("\r\n                </div>\r\n            "));
        }

        /// <summary>
        /// Both panels share this builder. The template method runs only when the panel
        /// instantiates its content. Conditional mode refreshes a panel only when it is triggered
        /// or when Update is called.
        /// </summary>
        private UpdatePanel @__BuildControlUpdatePanel(string id, BuildTemplateMethod content) {
            UpdatePanel @__ctrl = new UpdatePanel();
            @__ctrl.ContentTemplate = new CompiledTemplateBuilder(content);
            @__ctrl.ID = id;
            @__ctrl.UpdateMode = UpdatePanelUpdateMode.Conditional;
            return @__ctrl;
        }

        private HtmlForm @__BuildControlform1() {
            HtmlForm @__ctrl = new HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            // The panels are created here before the form's children are added, but their
            // templates stay unbuilt until each panel instantiates them.
            this.smoothmenu = this.@__BuildControlUpdatePanel("smoothmenu", this.@__BuildControl__control2);
            this.container = this.@__BuildControlUpdatePanel("container", this.@__BuildControl__control3);
            view_dialogbox_ascx dialogBox = new view_dialogbox_ascx();
            this.DialogBox1 = dialogBox;
            dialogBox.InitializeAsUserControl(this);
            dialogBox.ID = "DialogBox1";
            view_processing_ascx processing = new view_processing_ascx();
            this.Processing1 = processing;
            processing.InitializeAsUserControl(this);
            processing.ID = "Processing1";
            IParserAccessor @__parser = @__ctrl;
            // Adding order is rendering order, and the script manager has to come before the
            // update panels that depend on it.
            @__parser.AddParsedSubObject(this.@__BuildControlToolkitScriptManager1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n        <div class=\"ddsmoothmenu\">"));
            @__parser.AddParsedSubObject(this.smoothmenu);
            @__parser.AddParsedSubObject(new LiteralControl("</div>\r\n        "));
            @__parser.AddParsedSubObject(this.container);
            @__parser.AddParsedSubObject(dialogBox);
            @__parser.AddParsedSubObject(processing);
            return @__ctrl;
        }

        private void @__BuildControlTree(default_aspx @__ctrl) {
            IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new LiteralControl("\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n<head>\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>\r\n    <title>IIS SyleZo</title>\r\n    <link rel=\"stylesheet\" href=\"Content/Default.css\" />\r\n</head>\r\n<body>\r\n    "));
            @__parser.AddParsedSubObject(this.@__BuildControlform1());
            @__parser.AddParsedSubObject(new LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }

        protected override void FrameworkInitialize() {
            // The base call runs first; then the whole tree is built here, so the controls exist
            // before their Init events.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
