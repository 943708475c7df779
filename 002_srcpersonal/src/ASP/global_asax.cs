/*
 * At application start, makes sure the ExtensionsControl, View and ViewModel folders exist under
 * the application root, and creates any that are missing. The other application and session
 * handlers have empty bodies. The class also exposes the current request's profile, typed as
 * DefaultProfile.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Extensions;
using ASP;

namespace ASP
{
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : global::System.Web.HttpApplication
    {

        /// <summary>
        /// The first constructor call sets this to true, and nothing else in this class reads it.
        /// Later instances find it already set.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Server.MapPath turns each "~/" path into a physical folder under the application. If a
        /// folder cannot be created, the exception from CreateDirectory propagates out of this
        /// handler.
        /// </summary>
        void Application_Start(object sender, EventArgs e)
        {
            // アプリケーションのスタートアップで実行するコードです
            if (!System.IO.Directory.Exists(Server.MapPath("~/ExtensionsControl/")))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath("~/ExtensionsControl/"));
            }
            if (!System.IO.Directory.Exists(Server.MapPath("~/View/")))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath("~/View/"));
            }
            if (!System.IO.Directory.Exists(Server.MapPath("~/ViewModel/")))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath("~/ViewModel/"));
            }
        }

        void Application_End(object sender, EventArgs e)
        {
            //  アプリケーションのシャットダウン時に実行するコードです。

        }

        void Application_Error(object sender, EventArgs e)
        {
            // 未処理のエラーが発生したときに実行するコードです

        }

        void Session_Start(object sender, EventArgs e)
        {
            // 新規セッションを開始したときに実行するコードです

        }

        void Session_End(object sender, EventArgs e)
        {
            // セッションが終了したときに実行するコードです 
            // メモ: セッション モードが InProc に設定されている場合にのみ、Web.config ファイルで 
            // Session_End イベントが発生します。セッション モードが SQLServer または StateServer 
            // に設定されている場合、イベントは発生しません。

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global_asax() {
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        /// <summary>
        /// This is a direct cast of Context.Profile. A profile of another type throws
        /// InvalidCastException, while a null profile comes back as null.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
