    /// <summary>
    /// ExtensionsControl_WarningSummary クラス。
    /// </summary>
    /// <remarks>
    /// 自動生成されたクラス。
    /// </remarks>
    public partial class ExtensionsControl_WarningSummary {
        
        /// <summary>
        /// Panel1 コントロール。
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、designer ファイルからフィールドの宣言を 
        /// コード ファイルに移動します。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        /// UpdatePanel1 コントロール。
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、designer ファイルからフィールドの宣言を 
        /// コード ファイルに移動します。
        /// </remarks>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// StyleLink1 コントロール。
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、designer ファイルからフィールドの宣言を 
        /// コード ファイルに移動します。
        /// </remarks>
        protected global::ASP.extensionscontrol_stylelink_ascx StyleLink1;
        
        /// <summary>
        /// PluralHolder1 コントロール。
        /// </summary>
        /// <remarks>
        /// 自動生成されたフィールド。
        /// 変更するには、designer ファイルからフィールドの宣言を 
        /// コード ファイルに移動します。
        /// </remarks>
        protected global::ASP.extensionscontrol_pluralholder_ascx PluralHolder1;
    }
