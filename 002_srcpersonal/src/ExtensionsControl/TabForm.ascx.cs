/*
 * A user control that stands for one tab and its form inside a tabbed host. It never places its UI
 * by itself. Page_Load, DataBind and the Open, Move and Close methods raise
 * TabFormCommandEventArgs bubble events, some of them carrying a callback that receives an
 * ITabFormBuildHolder. FormHolderBuild_Load fills that holder with a TabContainer, a
 * SelectedTabContainer and either a FormContainer or a placeholder Literal. Load flags and the
 * parent's UniqueID live in ViewState and survive postbacks, while formHolder is an ordinary field
 * that is set only when a callback runs during the current request.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public class ExtensionsControl_TabForm : Extensions.Web.UI.UserControl, IServiceProvider {

    private OnFormClose onFormClose;
    private ITemplate tabTemplate;
    private ITemplate formTemplate;
    private ITemplate selectedTabTemplate;
    /// <summary>
    /// Set by the callbacks; stays null for the request until one runs, which makes TabHolder,
    /// SelectedTabHolder and FormHolder return null.
    /// </summary>
    private ITabFormBuildHolder formHolder;

    private object _service;
    /// <summary>
    /// Both accessors read the current delegate, build the combined or reduced delegate, and swap
    /// it in with CompareExchange only if the field is still unchanged; if another thread changed
    /// it in between, the loop retries with the newer value.
    /// </summary>
    public event OnFormClose FormClose {
        add {
            OnFormClose _delegate = onFormClose;
            OnFormClose expected;
            do {
                expected = _delegate;
                OnFormClose result = (OnFormClose)Delegate.Combine(expected, value);
                _delegate = System.Threading.Interlocked.CompareExchange(ref onFormClose, result, expected);
            } while(_delegate != expected);
        }
        remove {
            OnFormClose _delegate = onFormClose;
            OnFormClose expected;
            do {
                expected = _delegate;
                OnFormClose result = (OnFormClose)Delegate.Remove(expected, value);
                _delegate = System.Threading.Interlocked.CompareExchange(ref onFormClose, result, expected);
            } while(_delegate != expected);
        }
    }

    /// <summary>
    /// With PersistenceMode.InnerProperty the template is written as an inner element of the
    /// control's markup; when it is left unset, InitTab loads MultiTabForm/Tab.ascx instead.
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate TabTemplate { 
        get {
            return tabTemplate;
        }
        set {
            tabTemplate = value;
        }
    }    
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate FormTemplate { 
        get {
            return formTemplate;
        }
        set {
            formTemplate = value;
        }
    }

    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate SelectedTabTemplate {
        get {
            return selectedTabTemplate;
        }
        set {
            selectedTabTemplate = value;
        }
    }

    /// <summary>
    /// Object offered through GetService; any type is accepted.
    /// </summary>
    public object Service {
        get {
            return _service;
        }
        set {
            _service = value;
        }
    }

    /// <summary>
    /// Reads as false until a value is stored in ViewState; it is the fallback for IsLoad.
    /// </summary>
    public bool DefaultIsLoad {
        get {
            return (bool)(ViewState["DefaultIsLoad"] == null ? false : ViewState["DefaultIsLoad"]);
        }
        set {
            ViewState["DefaultIsLoad"] = value;
        }
    }

    public ExtensionsControl_TabForm ParentTabForm {
        get {
            // Only the UniqueID is stored, and the control is found again through Page.FindControl
            // on each read, so the property yields null when nothing is stored or no control has
            // that ID. The setter dereferences its value and is only called with a non-null form.
            return (ViewState["ParentTabFormUniqueID"] == null ? null : (ExtensionsControl_TabForm)Page.FindControl(ViewState["ParentTabFormUniqueID"].ToString()));
        }
        private set {
            ViewState["ParentTabFormUniqueID"] = value.UniqueID;
        }
    }

    public bool IsLoad {
        get {
            // Falls back to DefaultIsLoad while no explicit value is in ViewState; OpenForm sets
            // it to true and CloseForm sets it to false.
            return (bool)(ViewState["IsLoad"] == null ? DefaultIsLoad : ViewState["IsLoad"]);
        }
        private set {
            ViewState["IsLoad"] = value;
        }
    }

    /// <summary>
    /// Records whether the real form content has been built, as opposed to the placeholder Literal;
    /// it starts as false.
    /// </summary>
    private bool IsFormLoad {
        get {
            return (bool)(ViewState["IsFormLoad"] == null ? false : ViewState["IsFormLoad"]);
        }
        set {
            ViewState["IsFormLoad"] = value;
        }
    }

    /// <summary>
    /// Copied into the default tab and selected-tab content when InitTab and InitSelectedTab create
    /// them.
    /// </summary>
    [ViewStateProperty]
    public string Text { get; set; }

    [ViewStateProperty(true)]
    public bool CanClose { get; set; }

    [ViewStateProperty]
    public string Key { get; set; }

    [ViewStateProperty]
    public string LoadControlPath { get; set; }

    /// <summary>
    /// Index 0 of TabControl holds the TabContainer because InitTab's result is added first in
    /// FormHolderBuild_Load.
    /// </summary>
    public TabContainer TabHolder {
        get {
            return formHolder != null ? 
                (TabContainer)formHolder.TabControl.Controls[0] :
                null;
        }
    }

    /// <summary>
    /// Index 1 holds the SelectedTabContainer, which is added second in FormHolderBuild_Load.
    /// </summary>
    public SelectedTabContainer SelectedTabHolder {
        get {
            return formHolder != null ? 
                (SelectedTabContainer)formHolder.TabControl.Controls[1] :
                null;
        }
    }

    public FormContainer FormHolder {
        get {
            // The IsFormLoad check is needed because until the form loads, FormControl holds a
            // Literal and casting it to FormContainer would throw.
            return formHolder != null && IsFormLoad ? 
                (FormContainer)formHolder.FormControl.Controls[0] :
                null;
        }
    }

    #region Controls Manage

    protected new DefaultProfile Profile {
        get {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        // Only a form that is already open asks for its UI, passing FormHolderBuild_Load as the
        // callback and int.MinValue as the index.
        if(IsLoad) {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("Load", int.MinValue, FormHolderBuild_Load));
        }
    }

    public void BuildTabForm(object build) {
        // The argument must be an ITabFormBuildHolder or the cast throws; an empty TabControl
        // means nothing has been built yet, and then nothing is done.
        ITabFormBuildHolder _build = (ITabFormBuildHolder)build;
        if(_build.TabControl.Controls.Count > 0) {
            FormHolderBuild_Load(_build);
        }
    }

    protected void FormHolderBuild_Load(ITabFormBuildHolder build) {
        formHolder = build;

        // An empty TabControl marks the first build for this holder; an empty FormControl means
        // the form area still needs content.
        bool init = build.TabControl.Controls.Count == 0;

        bool initForm = build.FormControl.Controls.Count == 0;
        if(!init) {
            // A tab that already exists, has its selected view hidden and is now selected, with
            // the form not yet loaded, is switching to selected for the first time. The Literal
            // placeholder is removed and the form is rebuilt below.
            if(!build.TabControl.Controls[1].Visible & (build.IsSelected != build.TabControl.Controls[1].Visible) && build.IsSelected && !IsFormLoad) {
                IsFormLoad = true;
                build.FormControl.Controls.Clear();
                initForm = true;
            }
        }

        if(init) {
            // The order of these two adds fixes the indexes 0 and 1 that TabHolder,
            // SelectedTabHolder and the visibility lines below rely on.
            build.TabControl.Controls.Add(InitTab(build));
            build.TabControl.Controls.Add(InitSelectedTab(build));
        
            if(build.IsSelected && !IsFormLoad) {
                IsFormLoad = true;
            }
        }

        if(initForm) {
            if(IsFormLoad) {
                FormContainer formControl = new FormContainer(this);
                // IDs are one-based: TabIndex 0 gives "form1".
                formControl.ID = "form" + (build.TabIndex + 1).ToString();

                // A path is used only when it starts with "~/" and ends with ".ascx"; any other
                // value, or an empty one, falls back to FormTemplate, and with neither the
                // container stays empty.
                if(!string.IsNullOrEmpty(LoadControlPath) && LoadControlPath.StartsWith("~/") && LoadControlPath.EndsWith(".ascx")) {
                    Control loadControl = LoadControl(LoadControlPath);
                    loadControl.ID = "c";

                    formControl.Controls.Add(loadControl);
                } else if (formTemplate != null) {
                    formTemplate.InstantiateIn(formControl);
                }

                build.FormControl.Controls.Add(formControl);
            }
            else {
                // The placeholder Literal keeps FormControl non-empty so later loads skip this
                // branch until the tab is selected, and then the clear above swaps it for the real
                // form.
                build.FormControl.Controls.Add(new Literal());
            }
        }

        // Exactly one of the two tab views is visible: the plain tab when the tab is not selected,
        // the selected tab when it is.
        build.TabControl.Controls[0].Visible = !build.IsSelected;
        build.TabControl.Controls[1].Visible = build.IsSelected;

        // Update becomes true only when the form's visibility changes; for example, a hidden form
        // on a tab that is now selected gives Update = true.
        build.Update = !(build.FormControl.Visible == build.IsSelected);
        build.FormControl.Visible = build.IsSelected;

        // The parent link is stored only when one is found, so an earlier stored parent is kept
        // when the search returns null.
        ExtensionsControl_TabForm pTabForm = FindParentTabForm();
        if (pTabForm != null) {
            ParentTabForm = pTabForm;
        }
    }

    /// <summary>
    /// Uses TabTemplate when it is set; otherwise it loads MultiTabForm/Tab.ascx relative to this
    /// control and copies Text and CanClose into it. The ID "t" does not clash with the selected
    /// tab's child because each container is a naming container.
    /// </summary>
    private Control InitTab(ITabFormBuildHolder build) {
        TabContainer tabControl = new TabContainer(this);
        tabControl.ID = "tab" + (build.TabIndex + 1).ToString();

        if(tabTemplate != null) {
            tabTemplate.InstantiateIn(tabControl);
        } else {
            ExtensionsControl_MultiTabForm_Tab tabControlContent = (ExtensionsControl_MultiTabForm_Tab)LoadControl("MultiTabForm/Tab.ascx");
            tabControlContent.ID = "t";

            tabControlContent.Text = Text;
            tabControlContent.CanClose = CanClose;

            tabControl.Controls.Add(tabControlContent);
        }

        return tabControl;
    }

    /// <summary>
    /// Mirrors InitTab for the selected view, falling back to MultiTabForm/SelectedTab.ascx.
    /// </summary>
    private Control InitSelectedTab(ITabFormBuildHolder build) {
        SelectedTabContainer tabControl = new SelectedTabContainer(this);
        tabControl.ID = "selectedTab" + (build.TabIndex + 1).ToString();

        if (selectedTabTemplate != null) {
            selectedTabTemplate.InstantiateIn(tabControl);
        } else {
            ExtensionsControl_MultiTabForm_SelectedTab tabControlContent = (ExtensionsControl_MultiTabForm_SelectedTab)LoadControl("MultiTabForm/SelectedTab.ascx");
            tabControlContent.ID = "t";

            tabControlContent.Text = Text;
            tabControlContent.CanClose = CanClose;

            tabControl.Controls.Add(tabControlContent);
        }

        return tabControl;
    }

    private ExtensionsControl_TabForm FindParentTabForm() {
        Control c = Parent;
        // Walks up from the direct parent and stops at the first TabContainer, at a control whose
        // ID is "TabsPlaceHolder", or at the root; only a TabContainer stop yields a parent tab
        // form.
        while(!(c is TabContainer || c.ID == "TabsPlaceHolder" || c.Parent == null)) {
            c = c.Parent;
        }

        return (c is TabContainer ? ((TabContainer)c).TabForm : null);
    }

    /// <summary>
    /// An open form first asks for its holder to be data-bound through the bubbled callback, and
    /// then binds its own children through the base call.
    /// </summary>
    public override void DataBind() {
        if(IsLoad) {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("DataBind", int.MinValue, FormHolderBuild_DataBind));
        }
        
        base.DataBind();
    }

    protected void FormHolderBuild_DataBind(ITabFormBuildHolder build) {
        formHolder = build;

        // Update is set to false before binding, so a data-bind pass does not itself mark the
        // holder for refresh.
        build.Update = false;
        build.TabControl.DataBind();
        build.FormControl.DataBind();
    }

    public void OpenForm() {
        // Passes int.MaxValue as the tab index.
        OpenForm(int.MaxValue);
    }

    public void OpenForm(int tabIndex) {
        // The first call bubbles "OpenForm" with the load callback and then marks the form as
        // loaded; later calls only bubble "SelectForm" with no callback.
        if(!IsLoad) {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("OpenForm", tabIndex, FormHolderBuild_Load));
            IsLoad = true;
        } else {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("SelectForm", int.MinValue, null));
        }
    }

    public void MoveTabIndex(int tabIndex) {
        // Ignored while the form is not loaded.
        if(IsLoad) {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("MoveTabIndex", tabIndex, null));
        }
    }

    /// <summary>
    /// When the form is loaded, this bubbles "CloseForm", clears IsLoad and then raises FormClose
    /// with this control as the sender; when the form is not loaded, nothing happens.
    /// </summary>
    public void CloseForm() {
        if(IsLoad) {
            RaiseBubbleEvent(this, new TabFormCommandEventArgs("CloseForm", int.MinValue, null));
            IsLoad = false;

            if(onFormClose != null) {
                onFormClose(this);
            }
        }
    }

    public object GetService(Type serviceType) {
        // Returns Service only when it is an instance of the requested type, including derived
        // types and implemented interfaces; otherwise it returns null.
        if(Service != null && serviceType.IsInstanceOfType(Service)) {
            return Service;
        }

        return null;
    }
    #endregion

    #region UserControl Container
    /// <summary>
    /// Wrapper for the content built for a tab form. As an INamingContainer it scopes the IDs of
    /// its children, and through IFindControlProvider it reports the owning tab form as both its
    /// Parent and its NamingContainer.
    /// </summary>
    public class TabContainer : Control, INamingContainer, IFindControlProvider {

        private ExtensionsControl_TabForm _tabForm;

        public ExtensionsControl_TabForm TabForm {
            get {
                return _tabForm;
            }
        }

        Control IFindControlProvider.Parent {
            get {
                return _tabForm;
            }
        }

        Control IFindControlProvider.NamingContainer {
            get {
                return _tabForm;
            }
        }

        internal TabContainer(ExtensionsControl_TabForm tabForm) {
            _tabForm = tabForm;
        }

        /// <summary>
        /// Returning true stops the event at this container and raises it again from the owning tab
        /// form, so the event continues up the tree from the tab form and not from wherever the
        /// holder placed this container.
        /// </summary>
        protected override bool OnBubbleEvent(object source, System.EventArgs args) {
            _tabForm.RaiseBubbleEvent(source, args);
            return true;
        }
    }

    /// <summary>
    /// Same forwarding behaviour as TabContainer; the separate type lets TabHolder,
    /// SelectedTabHolder and FormHolder cast each slot to its own type.
    /// </summary>
    public class FormContainer : TabContainer {
        internal FormContainer(ExtensionsControl_TabForm tabForm) : base(tabForm) { }
    }

    public class SelectedTabContainer : TabContainer {
        internal SelectedTabContainer(ExtensionsControl_TabForm tabForm) : base(tabForm) { }
    }
    #endregion

    /// <summary>
    /// Signature of FormClose handlers; CloseForm passes the closing tab form as the sender.
    /// </summary>
    public delegate void OnFormClose(object sender);
}
