/*
 * Holds a template that is instantiated into a placeholder only while IsLoad is true, so its
 * content can be created and removed on demand. IsLoad is stored in ViewState. Setting it calls
 * ExtensionsLoad, which either adds one HolderContainer built from HolderTemplate or clears the
 * placeholder, and then refreshes the associated UpdatePanel if that panel is in Conditional mode.
 * OnInit decides where the built-in placeholder lives: inside this control's own UpdatePanel when
 * AppendUpdatePanel is set and the page has a ScriptManager, otherwise directly in the control.
 * That choice later decides which UpdatePanel the UpdatePanel property returns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Extensions.Web.UI.WebControls
{
    public abstract class HolderSource : UserControl
    {
        private ITemplate holderTemplate;
        /// <summary>
        /// PersistenceMode.InnerProperty lets the template be written as a nested element in
        /// markup.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate HolderTemplate
        {
            get
            {
                return holderTemplate;
            }
            set
            {
                holderTemplate = value;
            }
        }

        // 显示占位控件和源占位控件
        public string PlaceHolderID
        {
            get
            {
                return ViewState["PlaceHolderID"] != null ? ViewState["PlaceHolderID"].ToString() : "";
            }
            set
            {
                ViewState["PlaceHolderID"] = value;
            }
        }
        PlaceHolder _sourcePlaceHolder = null;
        /// <summary>
        /// Created lazily with the fixed ID "sp". OnInit adds it either under SourceUpdatePanel or
        /// directly under this control.
        /// </summary>
        protected PlaceHolder SourcePlaceHolder
        {
            get
            {
                if (_sourcePlaceHolder == null)
                {
                    _sourcePlaceHolder = new PlaceHolder();
                    _sourcePlaceHolder.ID = "sp";
                }
                return _sourcePlaceHolder;
            }
        }
        /// <summary>
        /// An empty PlaceHolderID selects the built-in placeholder. Otherwise the control that
        /// DataBoundControlHelperFindControl returns is cast to PlaceHolder, which throws if it has
        /// another type.
        /// </summary>
        public PlaceHolder PlaceHolder
        {
            get
            {
                if (PlaceHolderID != "")
                {
                    return (PlaceHolder)DataBoundControlHelperFindControl(this, PlaceHolderID);
                }
                else
                {
                    return SourcePlaceHolder;
                }
            }
        }

        // 为适应UpdatePanel添加的支持方法
        public string UpdatePanelID
        {
            get
            {
                return ViewState["UpdatePanelID"] != null ? ViewState["UpdatePanelID"].ToString() : "";
            }
            set
            {
                ViewState["UpdatePanelID"] = value;
            }
        }
        UpdatePanel _sourceUpdatePanel = null;
        /// <summary>
        /// Created lazily with the ID "su" and in Conditional mode, which lets IsLoad's setter
        /// refresh it explicitly through Update.
        /// </summary>
        protected UpdatePanel SourceUpdatePanel
        {
            get
            {
                if (_sourceUpdatePanel == null)
                {
                    _sourceUpdatePanel = new UpdatePanel();
                    _sourceUpdatePanel.ID = "su";
                    _sourceUpdatePanel.UpdateMode = UpdatePanelUpdateMode.Conditional;
                }
                return _sourceUpdatePanel;
            }
        }
        /// <summary>
        /// Reading or writing this creates SourceUpdatePanel even if OnInit never adds it to the
        /// tree.
        /// </summary>
        public UpdatePanelUpdateMode SourceUpdateMode
        {
            get
            {
                return SourceUpdatePanel.UpdateMode;
            }
            set
            {
                SourceUpdatePanel.UpdateMode = value;
            }
        }
        /// <summary>
        /// Null until OnInit runs, then true if the own UpdatePanel was added and false if not.
        /// Before OnInit, UpdatePanel returns null unless UpdatePanelID is set.
        /// </summary>
        private bool? _addedSourceUpdatePanel;
        public UpdatePanel UpdatePanel
        {
            get
            {
                if (UpdatePanelID != "")
                {
                    return (UpdatePanel)DataBoundControlHelperFindControl(this, UpdatePanelID);
                }
                else if (_addedSourceUpdatePanel == true)
                {
                    return SourceUpdatePanel;
                }
                else if (_addedSourceUpdatePanel == false)
                {
                    // Without an own panel, an UpdatePanel is looked up by type.
                    return (UpdatePanel)DataBoundControlHelperFindControl(this, typeof(UpdatePanel));
                }
                else
                {
                    return null;
                }
            }
        }

        // 容器
        public class HolderContainer : Control, INamingContainer { internal HolderContainer() { } }
        /// <summary>
        /// Returns the HolderContainer that ExtensionsLoad adds as the placeholder's only child. It
        /// returns null while IsLoad is false or when no template was instantiated.
        /// </summary>
        public HolderSource.HolderContainer Holder
        {
            get
            {
                if (IsLoad && PlaceHolder.Controls.Count != 0)
                {
                    return (HolderSource.HolderContainer)PlaceHolder.Controls[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The setter acts at once instead of at a later lifecycle stage: it builds or clears the
        /// content and, for a Conditional panel, calls Update. Setting true twice adds nothing new,
        /// because ExtensionsLoad only instantiates into an empty placeholder.
        /// </summary>
        public bool IsLoad
        {
            get
            {
                return ViewState["IsLoad"] != null ? (bool)ViewState["IsLoad"] : false;
            }
            set
            {
                ViewState["IsLoad"] = value;
                ExtensionsLoad();
                UpdatePanel updatePanel = UpdatePanel;
                if (updatePanel != null)
                {
                    if (updatePanel.UpdateMode == UpdatePanelUpdateMode.Conditional)
                    {
                        updatePanel.Update();
                    }
                }
            }
        }

        [ViewStateProperty("")]
        private string RouteManagerID
        {
            get;

            set;
        }

        /// <summary>
        /// Only the RouteManager's ID is stored, and the instance is looked up again on each get.
        /// Assigning null throws at value.ID.
        /// </summary>
        internal RouteManager Route
        {
            get
            {
                return (RouteManager)DataBoundControlHelperFindControl(this, RouteManagerID);
            }
            set
            {
                RouteManagerID = value.ID;
            }
        }

        /// <summary>
        /// Read in OnInit only, so it has to be set before then, for example from markup.
        /// </summary>
        [ViewStateProperty(true)]
        public bool AppendUpdatePanel
        {
            get;

            set;
        }
        /// <summary>
        /// ScriptManager.GetCurrent returns null when the page has no ScriptManager, and an
        /// UpdatePanel needs one, so in that case the placeholder goes directly into this control.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if ((AppendUpdatePanel) && (ScriptManager.GetCurrent(Page) != null))
            {
                Controls.Add(SourceUpdatePanel);
                // The placeholder goes into ContentTemplateContainer because an UpdatePanel
                // renders that container's children.
                SourceUpdatePanel.ContentTemplateContainer.Controls.Add(SourcePlaceHolder);//添加占位控件
                _addedSourceUpdatePanel = true;
            }
            else
            {
                Controls.Add(SourcePlaceHolder);//添加占位控件
                _addedSourceUpdatePanel = false;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Called from IsLoad's setter.
        /// </summary>
        protected override void ExtensionsLoad()
        {
            if (IsLoad)
            {
                if (PlaceHolder.Controls.Count == 0)
                {
                    if (holderTemplate != null)
                    {
                        // Each load gets a fresh HolderContainer with the ID "c". As an
                        // INamingContainer, it keeps the IDs of the template's controls unique on
                        // the page.
                        HolderContainer _HolderContainer = new HolderContainer() { ID = "c" };//容器
                        holderTemplate.InstantiateIn(_HolderContainer);

                        PlaceHolder.Controls.Add(_HolderContainer);
                    }
                }
            }
            else
            {
                // Clearing removes every child of the placeholder, including controls in a
                // placeholder found through PlaceHolderID that were not added here.
                if (PlaceHolder.Controls.Count > 0)
                {
                    PlaceHolder.Controls.Clear();
                }
            }
            base.ExtensionsLoad();
        }
    }
}
