/*
 * Gathers one static creation method per page, user control and application class in the ASP
 * namespace. Each method builds a new instance with its parameterless constructor and returns it
 * typed as object, so callers must cast. Nothing is cached, so every call yields a fresh instance.
 */
namespace __ASP  {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Extensions;
    using Extensions.Web.UI;
    using ASP;

    /// <summary>
    /// Has only static members, and the private constructor keeps the class from being
    /// instantiated.
    /// </summary>
    internal class FastObjectFactory_sylezo_app
    {
        private FastObjectFactory_sylezo_app()      
        {            
        }

        /// <summary>
        /// Returns the dialog-box control class above. Its constructor only sets
        /// AppRelativeVirtualPath and the static flag, and its child controls are built later in
        /// FrameworkInitialize.
        /// </summary>
        static object Create_ASP_view_dialogbox_ascx()
        {
            return new ASP.view_dialogbox_ascx();
        }

        /// <summary>
        /// Does the same for the processing control, whose constructor sets
        /// "~/View/Processing.ascx".
        /// </summary>
        static object Create_ASP_view_processing_ascx()
        {
            return new ASP.view_processing_ascx();
        }

        static object Create_ASP_view_toolstripmenu_ascx()
        {
            return new ASP.view_toolstripmenu_ascx();
        }

        static object Create_ASP_view_serverlist_ascx()
        {
            return new ASP.view_serverlist_ascx();
        }

        /// <summary>
        /// Builds an application object. Each new instance runs the global_asax constructor, which
        /// leaves __initialized true.
        /// </summary>
        static object Create_ASP_global_asax()
        {
            return new ASP.global_asax();
        }

        static object Create_ASP_default_aspx()
        {
            return new ASP.default_aspx();
        }

        /// <summary>
        /// These are view-model counterparts of the views. viewmodel_dialogbox_ascx is the type
        /// that view_dialogbox_ascx places in its ViewModel field.
        /// </summary>
        static object Create_ASP_viewmodel_serverlist_ascx()
        {
            return new ASP.viewmodel_serverlist_ascx();
        }

        static object Create_ASP_viewmodel_toolstripmenu_ascx()
        {
            return new ASP.viewmodel_toolstripmenu_ascx();
        }

        static object Create_ASP_viewmodel_dialogbox_ascx()
        {
            return new ASP.viewmodel_dialogbox_ascx();
        }

        /// <summary>
        /// Names of this form mirror app-relative paths, as view_dialogbox_ascx does for
        /// "~/View/DialogBox.ascx". "~/View/Module/" is also the folder that
        /// View_DialogBox.OpenDialogBox builds DialogForm load paths in.
        /// </summary>
        static object Create_ASP_view_module_newwebsite_ascx()
        {
            return new ASP.view_module_newwebsite_ascx();
        }

        static object Create_ASP_view_module_editwebsite_ascx()
        {
            return new ASP.view_module_editwebsite_ascx();
        }

        static object Create_ASP_view_module_version_ascx()
        {
            return new ASP.view_module_version_ascx();
        }

        static object Create_ASP_view_module_setup_ascx()
        {
            return new ASP.view_module_setup_ascx();
        }

        static object Create_ASP_viewmodel_module_newwebsite_ascx()
        {
            return new ASP.viewmodel_module_newwebsite_ascx();
        }

        static object Create_ASP_viewmodel_module_editwebsite_ascx()
        {
            return new ASP.viewmodel_module_editwebsite_ascx();
        }

        static object Create_ASP_viewmodel_module_setup_ascx()
        {
            return new ASP.viewmodel_module_setup_ascx();
        }

        /// <summary>
        /// These are factories for the extensionscontrol_* classes. view_dialogbox_ascx and
        /// view_processing_ascx create their pluralholder, dialogform and stylelink instances with
        /// new directly rather than through these methods.
        /// </summary>
        static object Create_ASP_extensionscontrol_containerbutton_ascx()
        {
            return new ASP.extensionscontrol_containerbutton_ascx();
        }
        
        static object Create_ASP_extensionscontrol_pluralholder_ascx()
        {
            return new ASP.extensionscontrol_pluralholder_ascx();
        }
        
        static object Create_ASP_extensionscontrol_tabform_ascx()
        {
            return new ASP.extensionscontrol_tabform_ascx();
        }

        static object Create_ASP_extensionscontrol_pagination_ascx()
        {
            return new ASP.extensionscontrol_pagination_ascx();
        }
        
        static object Create_ASP_extensionscontrol_routemanager_ascx()
        {
            return new ASP.extensionscontrol_routemanager_ascx();
        }
        
        static object Create_ASP_extensionscontrol_contextmenu_ascx()
        {
            return new ASP.extensionscontrol_contextmenu_ascx();
        }
        
        static object Create_ASP_extensionscontrol_holdersource_ascx()
        {
            return new ASP.extensionscontrol_holdersource_ascx();
        }

        static object Create_ASP_extensionscontrol_freedatasource_ascx()
        {
            return new ASP.extensionscontrol_freedatasource_ascx();
        }
        
        static object Create_ASP_extensionscontrol_stylelink_ascx()
        {
            return new ASP.extensionscontrol_stylelink_ascx();
        }
        
        static object Create_ASP_extensionscontrol_treeaccordion_ascx()
        {
            return new ASP.extensionscontrol_treeaccordion_ascx();
        }

        static object Create_ASP_extensionscontrol_warningsummary_ascx()
        {
            return new ASP.extensionscontrol_warningsummary_ascx();
        }

        static object Create_ASP_extensionscontrol_dialogform_ascx()
        {
            return new ASP.extensionscontrol_dialogform_ascx();
        }

        static object Create_ASP_extensionscontrol_multitabform_ascx()
        {
            return new ASP.extensionscontrol_multitabform_ascx();
        }

        /// <summary>
        /// Each behaviorcontrol_* factory, like the rest, returns an uncached new instance typed as
        /// object.
        /// </summary>
        static object Create_ASP_behaviorcontrol_callmethodaction_ascx()
        {
            return new ASP.behaviorcontrol_callmethodaction_ascx();
        }

        static object Create_ASP_behaviorcontrol_eventtrigger_ascx()
        {
            return new ASP.behaviorcontrol_eventtrigger_ascx();
        }

        /// <summary>
        /// The multitabform_* controls are classes separate from
        /// extensionscontrol_multitabform_ascx, each with its own factory.
        /// </summary>
        static object Create_ASP_extensionscontrol_multitabform_tab_ascx()
        {
            return new ASP.extensionscontrol_multitabform_tab_ascx();
        }

        static object Create_ASP_extensionscontrol_multitabform_tabformbuild_ascx()
        {
            return new ASP.extensionscontrol_multitabform_tabformbuild_ascx();
        }

        static object Create_ASP_extensionscontrol_multitabform_selectedtab_ascx()
        {
            return new ASP.extensionscontrol_multitabform_selectedtab_ascx();
        }

   }
}
