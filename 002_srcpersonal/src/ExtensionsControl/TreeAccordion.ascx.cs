/*
 * Turns a flat data source into a nested tree of AjaxControlToolkit accordions and connects that
 * tree to a client-side script. PerformDataBinding walks each row's columns from left to right and
 * nests one XML element per distinct value. It keeps the resulting tree and the column names in
 * ViewState so the controls can be rebuilt on every request. LoadTree builds the accordions from
 * that tree, either inside one main accordion (Single) or as one accordion per node (Multi).
 * Branch nodes use NodeViewTemplate and leaves use ElementViewTemplate, each inside a
 * TreeViewContainer that exposes the node's values for binding. The rebuild runs from
 * LoadViewState, from DataBind or, as a fallback, from OnPreRender, and Render then emits a
 * startup script that registers every accordion and extender with the client treeAccordion object.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Extensions.Linq;
using Extensions.Web.UI;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using AjaxControlToolkit;
using System.Collections;
using System.ComponentModel;
using Extensions;

/// <summary>
/// Accordion 可遞迴之 StandardTemplate 控制項
/// </summary>
public class ExtensionsControl_TreeAccordion : Extensions.Web.UI.UserControl {
    /// <summary>
    /// Receives the generated accordions; LoadTree clears it before each rebuild.
    /// </summary>
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    /// <summary>
    /// Refreshed by DataBind on postbacks so a rebuild done after binding reaches the browser.
    /// </summary>
    protected System.Web.UI.UpdatePanel UpdatePanel1;

    #region DataBound 管理

    /// <summary>
    /// 目前使用者的Profile
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // The cast assumes the site's profile is the default profile type; any other profile
            // class makes it throw InvalidCastException.
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// 目前的Application執行個體
    /// </summary>
    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// 樹狀圖值建立後所執行
    /// </summary>
    public event EventHandler DataBound;

    /// <summary>
    /// 樹狀圖於ViewState持久化時之暫存值
    /// </summary>
    private XElement tree;

    /// <summary>
    /// 樹狀圖於ViewState持久化時之暫存值
    /// </summary>
    private XElement Tree {
        get {
            // The tree is parsed lazily from the XML text kept in ViewState, so parsing happens at
            // most once per request and only when something reads it.
            if (tree == null && this.ViewState["Tree"] != null) {
                tree = XElement.Parse(this.ViewState["Tree"].ToString());
            }
            return tree;
        }
        set {
            // Only the serialized text is stored and the backing field is not touched, so
            // PerformDataBinding sets the field itself before assigning this property.
            this.ViewState["Tree"] = value.ToString();
        }
    }

    /// <summary>
    /// 自訂屬性值於ViewState持久化時之暫存值
    /// </summary>
    private List<string> customPropertys;

    /// <summary>
    /// 自訂屬性值於ViewState持久化時之暫存值
    /// </summary>
    private List<string> CustomPropertys {
        get {
            if (customPropertys == null && this.ViewState["CustomPropertys"] != null) {
                // The list itself goes into ViewState, so it must stay serializable; it holds the
                // column names of the first data row in property order.
                customPropertys = (List<string>)this.ViewState["CustomPropertys"];
            }
            return customPropertys;
        }
        set {
            this.ViewState["CustomPropertys"] = value;
        }
    }

    /// <summary>
    /// 判斷是否為GetNode節點用欄位
    /// </summary>
    public string HasNodeField {
        get {
            // These field names become ViewState keys on each TreeViewContainer, beside the data
            // column names; if a name matches a column, whichever value the container writes later
            // wins.
            if (this.ViewState["HasNodeField"] == null) {
                return "HasNode";
            }
            return this.ViewState["HasNodeField"].ToString();
        }
        set {
            this.ViewState["HasNodeField"] = value;
        }
    }

    /// <summary>
    /// 節點名稱欄位
    /// </summary>
    public string NodeNameField {
        get {
            if (this.ViewState["NodeNameField"] == null) {
                return "NodeName";
            }
            return this.ViewState["NodeNameField"].ToString();
        }
        set {
            this.ViewState["NodeNameField"] = value;
        }
    }

    /// <summary>
    /// 節點編號欄位
    /// </summary>
    public string LayerIndexField {
        get {
            if (this.ViewState["LayerIndexField"] == null) {
                return "LayerIndex";
            }
            return this.ViewState["LayerIndexField"].ToString();
        }
        set {
            this.ViewState["LayerIndexField"] = value;
        }
    }

    /// <summary>
    /// 節點數欄位
    /// </summary>
    public string CountNodeField {
        get {
            if (this.ViewState["CountNodeField"] == null) {
                // With no explicit field name, counting is switched on only through IsCountNode;
                // the empty string tells TreeViewContainer to skip the count entirely.
                if (!this.IsCountNode) {
                    return "";
                }
                return "CountNode";
            }
            return this.ViewState["CountNodeField"].ToString();
        }
        set {
            this.ViewState["CountNodeField"] = value;
        }
    }

    /// <summary>
    /// 是否要計算節點數
    /// </summary>
    public bool IsCountNode {
        get {
            if (this.ViewState["IsCountNode"] == null) {
                return false;
            }
            return (bool)this.ViewState["IsCountNode"];
        }
        set {
            this.ViewState["IsCountNode"] = value;
        }
    }

    /// <summary>
    /// 是否要有節點優先右下，若否，則按照樹狀圖順序
    /// </summary>
    public bool IsNodePriority {
        get {
            // Defaults to true, so leaf nodes are held back and added after all branch nodes of
            // the same parent.
            if (this.ViewState["IsNodePriority"] == null) {
                return true;
            }
            return (bool)this.ViewState["IsNodePriority"];
        }
        set {
            this.ViewState["IsNodePriority"] = value;
        }
    }

    /// <summary>
    /// 是否要將指定的列以後欄位設為值屬性

    /// 均為Element，若為0則不設定，Default:0
    /// </summary>
    public int GroupColumn {
        get {
            // Columns whose index is below this value form the tree levels, and the rest are
            // packed into the data attribute of the node the row reached; 0 makes every column a
            // tree level.
            if (this.ViewState["GroupColumn"] == null) {
                return 0;
            }
            return (int)this.ViewState["GroupColumn"];
        }
        set {
            this.ViewState["GroupColumn"] = value;
        }
    }

    /// <summary>
    /// 列舉伸展模式
    /// </summary>
    public ExpandMode AccordionMode {
        get {
            if (this.ViewState["ExpandMode"] == null) {
                return ExpandMode.Single;
            }
            return (ExpandMode)this.ViewState["ExpandMode"];
        }
        set {
            this.ViewState["ExpandMode"] = value;
        }
    }

    /// <summary>
    /// 判斷是否為呼叫LoadTree將樹資料轉換成AccordionList
    /// </summary>
    private bool WhileLoadTree {
        get {
            // Starts as true so OnPreRender builds the controls when neither LoadViewState nor
            // DataBind has; each of those three paths sets it to false after building.
            if (this.ViewState["WhileLoadTree"] == null) {
                return true;
            }
            return (bool)this.ViewState["WhileLoadTree"];
        }
        set {
            this.ViewState["WhileLoadTree"] = value;
        }
    }

    #endregion

    /// <summary>
    /// Accordion內容列表

    /// </summary>
    private List<Accordion> AccordionList;

    /// <summary>
    /// AccordionExtender內容列表
    /// </summary>
    private List<AccordionExtender> AccordionExtenderList;

    /// <summary>
    /// 設定Accordion之CssClass
    /// </summary>
    public string CssClass {
        get {
            return (string)this.ViewState["CssClass"];
        }
        set {
            this.ViewState["CssClass"] = value;
        }
    }

    /// <summary>
    /// 設定Accordion展開時的CssClass
    /// </summary>
    public string ExpandCssClass {
        get {
            if (this.ViewState["ExpandCssClass"] == null) {
                return "";
            }
            return this.ViewState["ExpandCssClass"].ToString();
        }
        set {
            this.ViewState["ExpandCssClass"] = value;
        }
    }

    /// <summary>
    /// 設定Accordion收縮時的CssClass
    /// </summary>
    public string CollapseCssClass {
        get {
            if (this.ViewState["CollapseCssClass"] == null) {
                return "";
            }
            return this.ViewState["CollapseCssClass"].ToString();
        }
        set {
            this.ViewState["CollapseCssClass"] = value;
        }
    }

    /// <summary>
    /// Templates are not kept in ViewState; if one is null when a pane is built, that pane gets no
    /// header content.
    /// </summary>
    private ITemplate _nodeViewTemplate;
    private ITemplate _elementViewTemplate;

    /// <summary>
    /// 設定Accordion節點的View

    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate NodeViewTemplate {
        get {
            return _nodeViewTemplate;
        }
        set {
            _nodeViewTemplate = value;
        }
    }

    /// <summary>
    /// 設定Accordion子節點的View

    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ITemplate ElementViewTemplate {
        get {
            return _elementViewTemplate;
        }
        set {
            _elementViewTemplate = value;
        }
    }

    /// <summary>
    /// 設為不需要SuppressExtenderControlScript=False
    /// </summary>
    public override bool SuppressExtenderControlScript {
        // Always returns true and has no setter, so it cannot be switched off.
        get {
            return true;
        }
    }

    /// <summary>
    /// 在載入ViewState時，同時把節點結構化
    /// </summary>
    protected override void LoadViewState(object savedState) {
        // ViewState is restored first because Tree, the mode and the CSS properties are read from
        // it; rebuilding here recreates the dynamic accordions with the same IDs early in a
        // postback.
        base.LoadViewState(savedState);
        if (Tree != null) {
            LoadTree(Tree);
        }
        WhileLoadTree = false;
    }

    /// <summary>
    /// 首次載入時註冊用戶端指令碼檔
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        // Registered only on the initial request; the type and key pair keeps several instances
        // from including the file twice.
        if (!IsPostBack) {
            ScriptManager.RegisterClientScriptInclude(this.Page, this.GetType(), "TreeAccordion", this.Page.ResolveClientUrl("~/Scripts/ExtensionsControl/TreeAccordion.js"));
        }
    }

    /// <summary>
    /// 執行資料繫結
    /// </summary>
    public override void DataBind() {
        // Rebuilds from whatever Tree holds after base.DataBind; because LoadTree clears the
        // placeholder, repeated calls do not duplicate controls.
        base.DataBind();
        if (Tree != null) {
            LoadTree(Tree);
        }
        WhileLoadTree = false;

        if (IsPostBack) {
            // Forces the update panel to refresh so the rebuilt tree is sent back on a partial
            // postback.
            UpdatePanel1.Update();
        }
    }

    /// <summary>
    /// 在Prerender前若未DataBind則執行DataBind
    /// </summary>
    protected override void OnPreRender(EventArgs e) {
        if (WhileLoadTree) {
            if (Tree != null) {
                LoadTree(Tree);
            }
            WhileLoadTree = false;
        }
        base.OnPreRender(e);
    }

    /// <summary>
    /// 在Render後註冊各Pane的用戶端事件
    /// </summary>
    protected override void Render(HtmlTextWriter writer) {
        // The wrapping div carries CssClass; the client script is registered after the children
        // render, using the lists that LoadTree and OnSuppressExtenderControlScriptDescriptors
        // filled.
        writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
        writer.RenderBeginTag(HtmlTextWriterTag.Div);
        base.Render(writer);
        writer.RenderEndTag();
        this.RegisterAccordionNodeClientEvent();
    }

    /// <summary>
    /// 依ControlContext中的DataSource，執行DataBinding
    /// </summary>
    protected override void PerformDataBinding(IEnumerable data) {

        // A null source leaves the previous Tree, CustomPropertys and controls untouched and
        // raises no DataBound.
        if (data != null) {
            tree = new XElement("treeRoot");
            customPropertys = new List<string>();
            PropertyDescriptorCollection customPropertyCollection = null;
            int rowIndex = 0;
            foreach (object item in data) {
                // Column names come from the first row only; later rows are read with the same
                // descriptors, so every row must expose the same properties.
                if (customPropertyCollection == null) {
                    customPropertyCollection = TypeDescriptor.GetProperties(item); //取得屬性集合
                    for (int i = 0; i < customPropertyCollection.Count; i++) {
                        customPropertys.Add(customPropertyCollection[i].Name);
                    }
                }
                // Each row starts again at the root, so rows that share leading values reuse the
                // same branch, e.g. rows (A,X) and (A,Y) give treeRoot > A > X and Y.
                XElement currElement = tree;
                for (int i = 0; i < customPropertyCollection.Count; i++) {
                    if (GroupColumn == 0 || i < GroupColumn) {
                        //值屬性設定於GroupColumn欄位以下，樹成立
                        string value = Convert.ToString(customPropertyCollection[i].GetValue(item)).Trim(); // 將字串頭尾空白去掉

                        // Values become element names, so they are encoded into valid XML names;
                        // the trimmed raw text is kept in the value attribute.
                        string cleanValue = XmlConvert.EncodeName(value);

                        // A node is created only for a non-empty value that is new under the
                        // current parent, and rowIndex counts created nodes across the whole
                        // source, not rows: rows (A,X),(A,Y) give A=0, X=1, Y=2.
                        if (cleanValue != "" && cleanValue != currElement.Name && currElement.Element(cleanValue) == null) {
                            currElement.Add(new XElement(cleanValue, new XAttribute("column", customPropertyCollection[i].Name), new XAttribute("rowIndex", rowIndex.ToString()), new XAttribute("value", value)));
                            rowIndex++;
                        }
                        // An empty value, or one equal to its parent's name, leaves currElement
                        // where it is, so the next column nests under the same node.
                        if (cleanValue != "" && cleanValue != currElement.Name) {
                            currElement = currElement.Element(cleanValue);
                        }
                    }
                    // Each entry is Name|{value} and entries are joined with ';'; any ';' inside a
                    // name or value becomes '?；' so TreeViewContainer can split safely. Price=12
                    // and Qty=3 give 'Price|{12};Qty|{3}'. Rows ending at the same node append in
                    // row order.
                    if (GroupColumn > 0 && i >= GroupColumn) {
                        //值屬性設定於GroupColumn欄位以上，屬性值放於上層節點的data屬性中
                        object propertyValue = customPropertyCollection[i].GetValue(item);
                        string dataValue = customPropertyCollection[i].Name.Replace(";", "?；") + "|{" + (propertyValue != null ? propertyValue.ToString().Replace(";", "?；") : "") + "}";
                        if (currElement.Attribute("data") == null) {
                            currElement.Add(new XAttribute("data", dataValue));
                        }
                        else {
                            currElement.Attribute("data").Value += ";" + dataValue;
                        }
                    }
                }
            }
            // PaneID attributes are added only in Static client ID mode, where a pane's HTML id
            // equals its server ID.
            if (ClientIDMode == ClientIDMode.Static) {
                LoadTreePaneID(tree);
            }
            // The ViewState copies saved here are what later rebuilds use; DataBound fires only
            // after both are stored.
            Tree = tree;
            CustomPropertys = customPropertys;
            if (DataBound != null) {
                DataBound(this, new EventArgs());
            }

        }
    }

    #region 伸縮Node產生

    /// <summary>
    /// 依顯示模式呼叫函數
    /// </summary>
    private void LoadTree(XElement Tree) {
        // Clearing first lets LoadTree run more than once per request, for example from
        // LoadViewState and then DataBind, without duplicating controls or IDs.
        if (this.PlaceHolder1.Controls.Count > 0) {
            this.PlaceHolder1.Controls.Clear();
        }
        AccordionList = new List<Accordion>();
        AccordionExtenderList = new List<AccordionExtender>();
        Accordion mainAccordion;
        // In Single mode one main accordion, with ID 'a_' plus this control's ID, holds the
        // top-level panes, and each branch pane nests its own accordion.
        if (AccordionMode == ExpandMode.Single) {
            mainAccordion = new Accordion();
            mainAccordion.ID = "a_" + this.ID;
            mainAccordion.TransitionDuration = 110;
            mainAccordion.RequireOpenedPane = false;
            mainAccordion.FadeTransitions = true;
            mainAccordion.HeaderCssClass = CollapseCssClass;
            AccordionList.Add(mainAccordion);
            this.PlaceHolder1.Controls.Add(mainAccordion);

            LoadSingleNode(Tree, mainAccordion, "");
        }
        else {
            // In Multi mode every node becomes its own one-pane accordion, added directly to the
            // placeholder or to its parent pane's content.
            LoadMultiNode(Tree, this.PlaceHolder1, "");
            // Set to null so the CSS step below treats every accordion in the list as nested.
            mainAccordion = null;
        }

        foreach (Accordion accordion in AccordionList) {
            if (IsPostBack) {
                // The open pane index is read from the extender's posted client state, keyed by
                // the accordion's UniqueID, which only matches if the rebuilt IDs are unchanged; a
                // non-numeric value makes int.Parse throw.
                string clientState = Request.Params[accordion.UniqueID + "_AccordionExtender_ClientState"];
                if (!String.IsNullOrEmpty(clientState)) {
                    accordion.SelectedIndex = int.Parse(clientState);
                }
                else {
                    // With no posted state, as on every first request, all panes start closed.
                    accordion.SelectedIndex = -1;
                }
            }
            else {
                accordion.SelectedIndex = -1;
            }
            // Nested accordions take the expanded or collapsed header class from their restored
            // state; the main accordion keeps the collapsed class set when it was created.
            if (accordion != mainAccordion) {
                if (accordion.SelectedIndex > -1) {
                    accordion.HeaderCssClass = ExpandCssClass;
                }
                else {
                    accordion.HeaderCssClass = CollapseCssClass;
                }
            }
        }
    }
    /// <summary>
    /// 於Single模式下建立Tree中的非End Node
    /// </summary>
    private void LoadSingleNode(XElement Tree, Accordion Accordion1, string last) {
        // Branch children are added in document order; with IsNodePriority, leaves are deferred to
        // the second loop. Children L1, B1, L2 give B1, L1, L2 with priority and L1, B1, L2
        // without.
        List<XElement> EndTreeList = new List<XElement>();
        foreach (XElement element in Tree.Elements()) {
            if (element.HasElements) {
                Accordion1.Panes.Add(GetSingleNode(element, last));
            }
            else {
                if (IsNodePriority) {
                    EndTreeList.Add(element);
                }
                else {
                    Accordion1.Panes.Add(GetSingleEndNode(element, last));
                }
            }
        }
        foreach (XElement element in EndTreeList) {
            Accordion1.Panes.Add(GetSingleEndNode(element, last));
        }
    }

    /// <summary>
    /// 於Multi模式下建立Tree中的非End Node
    /// </summary>
    private void LoadMultiNode(XElement Tree, Control ContentContainer, string last) {
        // Same ordering rule as LoadSingleNode, but each child is a separate Accordion control
        // added to the container.
        List<XElement> EndTreeList = new List<XElement>();
        foreach (XElement element in Tree.Elements()) {
            if (element.HasElements) {
                ContentContainer.Controls.Add(GetMultiNode(element, last));
            }
            else {
                if (IsNodePriority) {
                    EndTreeList.Add(element);
                }
                else {
                    ContentContainer.Controls.Add(GetMultiEndNode(element, last));
                }
            }
        }
        foreach (XElement element in EndTreeList) {
            ContentContainer.Controls.Add(GetMultiEndNode(element, last));
        }
    }

    /// <summary>
    ///  於Single模式下取得指定Node的Accordion物件內容
    /// </summary>
    private AccordionPane GetSingleNode(XElement Element, string last) {
        AccordionPane ap = new AccordionPane();
        // IDs join the ancestor prefix and this node's name: top-level A gets apA, aA and cA,
        // while its child B gets ap_AB, a_AB and c_AB. LoadPaneNode uses the same pane formula.
        ap.ID = "ap" + last + Element.Name;
        if (_nodeViewTemplate != null) {
            // The template is instantiated into a fresh container per node, which exposes that
            // node's values to binding expressions.
            NodeViewContainer container = new NodeViewContainer(Element, this);
            container.ID = "c" + last + Element.Name;
            _nodeViewTemplate.InstantiateIn(container);
            ap.HeaderContainer.Controls.Add(container);
        }

        Accordion Accordion1 = new Accordion();
        Accordion1.ID = "a" + last + Element.Name;
        Accordion1.TransitionDuration = 110;
        Accordion1.RequireOpenedPane = false;
        Accordion1.FadeTransitions = true;
        ap.ContentContainer.Controls.Add(Accordion1);
        // Registered so LoadTree can restore its open pane and the client script can address it.
        AccordionList.Add(Accordion1);

        // The extended prefix is used only by the children; this node's own IDs above used the
        // incoming value.
        last += "_" + Element.Name;

        LoadSingleNode(Element, Accordion1, last);

        return ap;
    }

    /// <summary>
    /// 於Single模式下取得指定End Node的Accordion物件內容
    /// </summary>
    private AccordionPane GetSingleEndNode(XElement Element, string last) {
        // A leaf pane gets only header content; its content area stays empty.
        AccordionPane ap = new AccordionPane();
        ap.ID = "ap" + last + Element.Name;
        if (_elementViewTemplate != null) {
            ElementViewContainer container = new ElementViewContainer(Element, this);
            container.ID = "c" + last + Element.Name;
            _elementViewTemplate.InstantiateIn(container);
            ap.HeaderContainer.Controls.Add(container);
        }
        return ap;
    }

    /// <summary>
    /// 於Multi模式下取得指定Node的Accordion物件內容
    /// </summary>
    private Accordion GetMultiNode(XElement Element, string last) {
        Accordion Accordion1 = new Accordion();
        Accordion1.ID = "a" + last + Element.Name;
        Accordion1.TransitionDuration = 110;
        Accordion1.RequireOpenedPane = false;
        Accordion1.FadeTransitions = true;

        AccordionPane ap = new AccordionPane();
        ap.ID = "ap" + last + Element.Name;
        if (_nodeViewTemplate != null) {
            NodeViewContainer container = new NodeViewContainer(Element, this);
            container.ID = "c" + last + Element.Name;
            _nodeViewTemplate.InstantiateIn(container);
            ap.HeaderContainer.Controls.Add(container);
        }
        Accordion1.Panes.Add(ap);

        last += "_" + Element.Name;
        LoadMultiNode(Element, ap.ContentContainer, last);
        // Added after its subtree has been built, so nested accordions come before their parent in
        // AccordionList.
        AccordionList.Add(Accordion1);
        return Accordion1;
    }

    /// <summary>
    /// 於Multi模式下取得指定End Node的Accordion物件內容
    /// </summary>
    private Accordion GetMultiEndNode(XElement Element, string last) {
        // Leaf accordions are not added to AccordionList, so LoadTree does not restore their
        // selected index or header class and the script does not pass them to a_e.
        Accordion Accordion1 = new Accordion();
        Accordion1.ID = "a" + last + Element.Name;

        AccordionPane ap = new AccordionPane();
        ap.ID = "ap" + last + Element.Name;
        if (_elementViewTemplate != null) {
            ElementViewContainer container = new ElementViewContainer(Element, this);
            container.ID = "c" + last + Element.Name;
            _elementViewTemplate.InstantiateIn(container);
            ap.HeaderContainer.Controls.Add(container);
        }
        Accordion1.Panes.Add(ap);
        Accordion1.TransitionDuration = 110;
        Accordion1.RequireOpenedPane = false;
        Accordion1.FadeTransitions = true;
        return Accordion1;
    }
    #endregion

    #region 伸縮Node指定
    /// <summary>
    /// 在ClientIDModel為Static時，使得XElement的Node全紀錄Pane的ID，以供搜尋
    /// </summary>
    private void LoadTreePaneID(XElement Tree) {
        this.LoadPaneNode(Tree, "");
    }

    /// <summary>
    /// 於非End Node時，給予PaneID
    /// </summary>
    private void LoadPaneNode(XElement Tree, string last) {
        // Branches are visited before leaves; the index counter is passed along but is not part of
        // the ID, which depends only on prefix and name.
        int index = 1;
        List<XElement> endNode = new List<XElement>();
        foreach (XElement element in Tree.Elements()) {
            if (element.HasElements) {
                PaneNode(element, index, last);
                index++;
            }
            else {
                endNode.Add(element);
            }
        }
        foreach (XElement element in endNode) {
            this.PaneEndNode(element, index, last);
            index++;
        }
    }

    /// <summary>
    /// 設定非End Node的PaneID屬性
    /// </summary>
    private void PaneNode(XElement Element, int index, string last) {
        Element.Add(new XAttribute("PaneID", "ap" + last + Element.Name));
        // Extends the prefix the same way GetSingleNode and GetMultiNode do, so descendant PaneIDs
        // match their panes.
        last += "_" + Element.Name;
        this.LoadPaneNode(Element, last);
    }

    /// <summary>
    /// 設定End Node的PaneID屬性
    /// </summary>
    private void PaneEndNode(XElement Element, int index, string last) {
        Element.Add(new XAttribute("PaneID", "ap" + last + Element.Name));
    }

    /// <summary>
    /// 取得指定StaticIDMode節點名稱之開啟指令碼
    /// </summary>
    /// <param name="NodeName">節點名稱</param>
    public string GetOpenPaneScriptByStaticIDMode(string NodeName) {
        // Emits one click() per pane header from the outermost ancestor down to the node, so each
        // level opens before its child is clicked; B under A gives clicks on apA_header then
        // ap_AB_header. An unknown name gives an empty string.
        string PaneScript = "";
        foreach (string PaneID in this.GetPaneIDsWithNodeByStaticIDMode(NodeName) ?? new string[0]) {
            PaneScript += "document.getElementById('" + PaneID + "_header').click();";
        }
        return PaneScript;
    }

    /// <summary>
    /// 取得指定StaticIDMode節點名稱節點的路徑上各Pane的ID
    /// </summary>
    /// <param name="NodeName">節點名稱</param>
    public string[] GetPaneIDsWithNodeByStaticIDMode(string NodeName) {
        List<XElement> List1 = new List<XElement>();
        // FindNodeHeader fills the list from the match upward, ending with treeRoot; starting at
        // Count-2 skips the root, which has no PaneID, and reverses to outermost-first, so [B, A,
        // treeRoot] yields A's then B's PaneID. Returns null when nothing matches.
        if (this.FindNodeHeader(Tree, NodeName, ref List1)) {
            List<string> PaneIDs = new List<string>();
            for (int i = List1.Count - 2; i >= 0; i--) {
                PaneIDs.Add(List1[i].Attribute("PaneID").Value);
            }
            return PaneIDs.ToArray();
        }
        return null;
    }

    /// <summary>
    /// 遞迴搜尋指定節點名稱的節點是否在此Element之下
    /// </summary>
    /// <param name="Element">所搜尋父節點</param>
    /// <param name="NodeName">找尋之節點名稱</param>
    /// <param name="List1">搜尋到該點之各節點集合</param>
    private bool FindNodeHeader(XElement Element, string NodeName, ref List<XElement> List1) {
        // Names are compared after decoding, so callers pass the original value rather than the
        // encoded element name; the search is depth-first, stops at the first match and also tests
        // the starting element itself.
        if (XmlConvert.DecodeName(Element.Name.LocalName) == NodeName) {
            List1.Add(Element);
            return true;
        }
        else {
            if (Element.HasElements) {
                foreach (XElement XElement2 in Element.Elements()) {
                    if (this.FindNodeHeader(XElement2, NodeName, ref List1)) {
                        List1.Add(Element);
                        return true;
                    }
                }
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 註冊指定開啟的Pane事件
    /// </summary>
    private void RegisterAccordionNodeClientEvent() {
        // Nothing is emitted unless LoadTree built accordions and at least one extender was
        // collected.
        if (AccordionList != null && AccordionExtenderList != null && AccordionList.Count > 0 && AccordionExtenderList.Count > 0) {
            // 呼叫客戶端有需要的開啟Pane函數
            string script = "";

            // 取得所有Accordion及AccordionExtender的ClientID之共同前綴作為 Tree id
            string treeID = AccordionList[0].ClientID;
            // Cuts the candidate back to its last underscore until every accordion and extender
            // ClientID starts with it: 'c_a_x' against 'c_aB' trims to 'c_a'. With no underscore
            // left it becomes empty, which every ID starts with, so the loop ends.
            foreach (string accordionID in (from a in AccordionList select a.ClientID).Union(from a in AccordionExtenderList select a.ClientID)) {
                while (!accordionID.StartsWith(treeID)) {
                    treeID = treeID.Remove(Math.Max(treeID.LastIndexOf("_"), 0));
                }
            }

            // The script declares tid and cid so each id below is sent only as its suffix after
            // the shared prefix.
            script += "tid='" + treeID + "';cid='" + this.ClientID + "';";
            // Creates the client object for this control in the ta map under its ClientID, passing
            // the mode and both header classes.
            script += "ta[cid]=new treeAccordion(cid,'" + (AccordionMode == ExpandMode.Single ? "Single" : "Multi") + "','" + ExpandCssClass + "','" + CollapseCssClass + "');";
            foreach (Accordion accordion in AccordionList) {
                script += "ta[cid].a_e(tid+'" + accordion.ClientID.Substring(treeID.Length) + "');";
            }
            foreach (AccordionExtender accordionExtender in AccordionExtenderList) {
                string index;
                // Header class code for the client: 2 for collapsed, 1 for expanded, 0 for
                // anything else; if both classes are equal, 2 wins because it is tested first.
                if (accordionExtender.HeaderCssClass == CollapseCssClass) {
                    index = "2";
                }
                else if (accordionExtender.HeaderCssClass == ExpandCssClass) {
                    index = "1";
                }
                else {
                    index = "0";
                }
                // Removing _AccordionExtender turns the extender's id into its accordion's id,
                // which is followed by the class code and the selected index.
                script += "ta[cid].a_i(tid+'" + accordionExtender.ClientID.Substring(treeID.Length).Replace("_AccordionExtender", "") + "'," + index + "," + accordionExtender.SelectedIndex.ToString() + ");";
            }
            // Keyed by ClientID, so each instance registers its script once per page.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), this.ClientID, script, true);
        }
    }

    /// <summary>
    /// 管理樹狀目錄時使用
    /// </summary>
    protected override bool OnSuppressExtenderControlScriptDescriptors(ExtenderControl targetControl) {
        // Collects each AccordionExtender into the list created by LoadTree and reports it as
        // handled; any other extender returns false.
        if (targetControl is AccordionExtender) {
            AccordionExtenderList.Add((AccordionExtender)targetControl);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 節點容器
    /// </summary>
    public abstract class TreeViewContainer : Extensions.Web.UI.UserControl.DescriptorDataItemContainer {
        private int index = 0;
        /// <summary>
        /// Both index properties return the node's rowIndex, its creation order in
        /// PerformDataBinding.
        /// </summary>
        public override int DataItemIndex {
            get { return this.index; }
        }
        public override int DisplayIndex {
            get { return this.index; }
        }
        protected override List<string> DataCustomPropertys {
            get { return customPropertys; }
        }
        private bool IsBind {
            get {
                if (this.ViewState["IsBind"] == null) {
                    return false;
                }
                return (bool)this.ViewState["IsBind"];
            }
            set {
                this.ViewState["IsBind"] = value;
            }
        }
        private List<string> customPropertys = new List<string>();
        internal TreeViewContainer(XElement Element, ExtensionsControl_TreeAccordion TreeAccordion) {
            // Starts from a copy of the owner's column names and appends each extra key as it is
            // written, so the list names the values a template can bind to; an ancestor's column
            // already in the copy appears twice.
            customPropertys = new List<string>(TreeAccordion.CustomPropertys.ToArray());
            this.ViewState[TreeAccordion.HasNodeField] = Element.HasElements;
            customPropertys.Add(TreeAccordion.HasNodeField);
            // The node name comes from the value attribute, the trimmed original text, passed
            // through DecodeName.
            this.ViewState[TreeAccordion.NodeNameField] = XmlConvert.DecodeName(Element.Attribute("value").Value);
            customPropertys.Add(TreeAccordion.NodeNameField);
            XElement CurrentElement = Element;
            this.index = int.Parse(CurrentElement.Attribute("rowIndex").Value);
            int LayerIndex = -1;
            // Walks up to treeRoot writing each ancestor's column value, so a node exposes its
            // whole path; B under top-level A loops over B and A, giving LayerIndex 1, while A
            // alone gives 0.
            while (CurrentElement.Name != "treeRoot") {
                this.ViewState[CurrentElement.Attribute("column").Value] = CurrentElement.Attribute("value").Value;
                customPropertys.Add(CurrentElement.Attribute("column").Value);
                CurrentElement = CurrentElement.Parent;
                LayerIndex++;
            }
            this.ViewState[TreeAccordion.LayerIndexField] = LayerIndex;
            customPropertys.Add(TreeAccordion.LayerIndexField);
            // Branch nodes store their leaf count as a string and leaves store an empty string.
            if (TreeAccordion.CountNodeField != "") {
                if (Element.HasElements) {
                    int Count = 0;
                    this.CountNode(Element, ref Count);
                    this.ViewState[TreeAccordion.CountNodeField] = Count.ToString();
                }
                else {
                    this.ViewState[TreeAccordion.CountNodeField] = "";
                }
                customPropertys.Add(TreeAccordion.CountNodeField);
            }
            // Only leaves unpack the data attribute: each entry is split at '|{', the trailing '}'
            // is dropped and '?；' becomes ';' again, so 'Price|{12}' sets Price to '12'. These
            // keys are not added to the property list.
            if (TreeAccordion.GroupColumn > 0 && !Element.HasElements) {
                XAttribute XAttribute1 = Element.Attribute("data");
                if (XAttribute1 != null) {
                    foreach (string property in XAttribute1.Value.Split(";".ToCharArray())) {
                        string propertyName = property.Remove(property.IndexOf("|{"));
                        propertyName = propertyName.Replace("?；", ";");
                        string propertyValue = property.Substring(property.IndexOf("|{") + 2);
                        propertyValue = propertyValue.Remove(propertyValue.Length - 1).Replace("?；", ";");
                        this.ViewState[propertyName] = propertyValue;
                    }
                }
            }
        }

        /// <summary>
        /// 若值屬性設定於GroupColumn欄位以下時，於建立Element時計算孫節點數
        /// </summary>
        private void CountNode(XElement XElement1, ref int Count) {
            // Counts leaf descendants rather than direct children: A with X (leaves P, Q) and leaf
            // Y gives 3.
            if (XElement1.HasElements) {
                foreach (XElement XElement2 in XElement1.Elements()) {
                    this.CountNode(XElement2, ref Count);
                }
            }
            else {
                Count++;
            }
        }

        /// <summary>
        /// 當有需要時可於外部在呼叫DataBind一次
        /// </summary>
        public override void DataBind() {
            // Marks the container as bound so OnPreRender does not bind it again.
            base.DataBind();
            IsBind = true;
        }

        /// <summary>
        /// 若未建立DataBinding則Prerender前直接建立
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            // Ensures the template's binding expressions are evaluated even when DataBind never
            // reaches this container.
            if (!IsBind) {
                this.DataBind();
            }
            base.OnPreRender(e);
        }
    }

    /// <summary>
    /// 非End Node容器
    /// </summary>
    public class NodeViewContainer : TreeViewContainer {
        internal NodeViewContainer(XElement Element, ExtensionsControl_TreeAccordion TreeAccordion)
            : base(Element, TreeAccordion) {

        }
    }

    /// <summary>
    /// End Node容器
    /// </summary>
    public class ElementViewContainer : TreeViewContainer {
        internal ElementViewContainer(XElement Element, ExtensionsControl_TreeAccordion TreeAccordion)
            : base(Element, TreeAccordion) {

        }
    }
    /// <summary>
    /// Accordion擴充套件顯示模式列舉
    /// </summary>
    public enum ExpandMode {
        /// <summary>
        /// Single, the default, nests all panes in one main accordion, while Multi gives every node
        /// its own accordion.
        /// </summary>
        Multi, Single
    }

}
