/*
 * Manages a strip of TabForm controls created from a template inside TabsPlaceHolder. Each open
 * tab gets a cell in TabRow and a form placeholder in MultiViewPlaceHolder, both named by the
 * TabForm's index in TabsPlaceHolder. The open order and the selected index live in ViewState. The
 * placeholders are dynamic, so BuildHolders recreates them once per request before any command
 * looks them up. OnBubbleEvent turns TabFormCommandEventArgs into open, bind, select, move and
 * close steps. Each step that builds a tab hands the TabForm's delegate a TabFormBuildHolder and
 * refreshes UpdatePanel1 when the holder asks for it.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 多頁籤表單：TabForm 的頁籤、選取的頁籤與表單所在的區域。
/// </summary>
public class ExtensionsControl_MultiTabForm : Extensions.Web.UI.UserControl
{
    protected ASP.extensionscontrol_stylelink_ascx StyleLink1;
    protected UpdatePanel UpdatePanel1;
    protected PlaceHolder TabsPlaceHolder;
    protected UpdatePanel UpdatePanel2;
    protected Table Table1;
    protected TableRow TabRow;
    protected PlaceHolder SeparatePlaceHolder;
    protected UpdatePanel UpdatePanel3;
    protected PlaceHolder MultiViewPlaceHolder;
    protected PlaceHolder FootPlaceHolder;

    private ITemplate tabsTemplate;
    /// <summary>
    /// Guards BuildHolders so the dynamic placeholders are added once per request; the control
    /// object, and with it this flag, is created anew on each request.
    /// </summary>
    private bool isHolderBuild;

    /// <summary>The TabForms, kept in TabsPlaceHolder.</summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [TemplateInstance(TemplateInstance.Single)]
    public ITemplate TabsTemplate
    {
        get
        {
            return tabsTemplate;
        }
        set
        {
            tabsTemplate = value;
        }
    }

    // The open tabs in tab order, each its TabForm's index in TabsPlaceHolder.
    private List<int> OpenTabs
    {
        // Returns a new copy on each read, so a change persists only when the list is assigned
        // back through the setter; with no entry yet, the list is empty.
        get
        {
            return new List<int>(ViewState["OpenTabs"] == null ? new int[0] : (int[])ViewState["OpenTabs"]);
        }
        set
        {
            ViewState["OpenTabs"] = value.ToArray();
        }
    }

    private int SelectedTab
    {
        get
        {
            // -1 means no tab is selected, both before any tab opens and after the last one
            // closes.
            return (int)(ViewState["SelectedTab"] == null ? -1 : ViewState["SelectedTab"]);
        }
        set
        {
            ViewState["SelectedTab"] = value;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        // Instantiating during Init gives the TabForms fixed positions in TabsPlaceHolder, which
        // every tab index depends on.
        if (tabsTemplate != null)
        {
            tabsTemplate.InstantiateIn(TabsPlaceHolder);
        }
        base.OnInit(e);
    }

    protected override bool OnBubbleEvent(object source, EventArgs args)
    {
        TabFormCommandEventArgs command = args as TabFormCommandEventArgs;
        if (command != null)
        {
            // This index names the tab everywhere: it is the TabForm's position among
            // TabsPlaceHolder's children and the suffix of its holder IDs.
            int index = TabsPlaceHolder.Controls.IndexOf((Control)source);
            // The holders of the tabs already open must exist before BuildTab or RemoveHolder look
            // them up by ID.
            BuildHolders();
            List<int> tabs = OpenTabs;
            switch (command.CommandName)
            {
                case "Load":
                case "OpenForm":
                    if (!tabs.Contains(index))
                    {
                        // A negative TabIndex appends and a too-large one is clamped to the end;
                        // for example, TabIndex 5 with 2 open tabs inserts at position 2. A tab
                        // that is already open skips this and is only rebuilt.
                        tabs.Insert(command.TabIndex < 0 ? tabs.Count : Math.Min(command.TabIndex, tabs.Count), index);
                        OpenTabs = tabs;
                        AddHolder(index, tabs.IndexOf(index));
                        SelectTab(index);
                    }
                    BuildTab(index, command.BuildDelegate);
                    break;
                case "DataBind":
                    BuildTab(index, command.BuildDelegate);
                    break;
                case "SelectForm":
                    SelectTab(index);
                    break;
                case "MoveTabIndex":
                    // The tab is removed first so the clamp counts the list without it; moving 3
                    // to TabIndex 9 in [3,1,4] gives [1,4,3].
                    tabs.Remove(index);
                    tabs.Insert(Math.Min(command.TabIndex, tabs.Count), index);
                    OpenTabs = tabs;
                    // With a position of 0 or more, RemoveHolder moves both holders instead of
                    // dropping them.
                    RemoveHolder(index, tabs.IndexOf(index));
                    UpdatePanel1.Update();
                    break;
                case "CloseForm":
                    // The position is read before removal so the neighbour sliding into it gets
                    // selected; closing the selected 1 in [3,1,4] selects 4, and closing the
                    // selected last tab selects the new last one.
                    int position = tabs.IndexOf(index);
                    tabs.Remove(index);
                    OpenTabs = tabs;
                    RemoveHolder(index, -1);
                    if (index == SelectedTab)
                    {
                        SelectTab(tabs.Count > 0 ? tabs[Math.Min(position, tabs.Count - 1)] : -1);
                    }
                    UpdatePanel1.Update();
                    break;
            }
            return true;
        }

        // The links of Tab and SelectedTab, through their TabContainer.
        CommandEventArgs tabCommand = args as CommandEventArgs;
        // Only these two command names are handled here; any other CommandEventArgs bubbles on
        // through the base call.
        if (tabCommand != null && (tabCommand.CommandName == "TabSelect" || tabCommand.CommandName == "TabClose"))
        {
            // The TabForm that owns the clicked link is found from the source control and asked to
            // open or close itself.
            ExtensionsControl_TabForm tabForm = (ExtensionsControl_TabForm)DataBoundControlHelperFindControl((Control)source, typeof(ExtensionsControl_TabForm));
            if (tabCommand.CommandName == "TabSelect")
            {
                tabForm.OpenForm();
            }
            else
            {
                tabForm.CloseForm();
            }
            return true;
        }
        return base.OnBubbleEvent(source, args);
    }

    // Builds the holders of the open tabs once a request, before a TabForm asks for its own.
    private void BuildHolders()
    {
        if (!isHolderBuild)
        {
            isHolderBuild = true;
            List<int> tabs = OpenTabs;
            // Position i follows the OpenTabs order, so cells and form holders line up with the
            // tab order kept in view state.
            for (int i = 0; i < tabs.Count; i++)
            {
                AddHolder(tabs[i], i);
            }
        }
    }

    // A tab's cell in TabRow and its form holder in MultiViewPlaceHolder.
    private void AddHolder(int index, int position)
    {
        TableCell cell = new TableCell();
        PlaceHolder tabControl = new PlaceHolder();
        tabControl.ID = "TabControl" + index;
        cell.Controls.Add(tabControl);
        // The cell and the form holder go in at the same position, keeping TabRow and
        // MultiViewPlaceHolder parallel; the position must lie between 0 and the current count.
        TabRow.Cells.AddAt(position, cell);

        PlaceHolder formControl = new PlaceHolder();
        formControl.ID = "FormControl" + index;
        // Only the selected tab's form holder renders; the others stay in the control tree hidden.
        formControl.Visible = index == SelectedTab;
        MultiViewPlaceHolder.Controls.AddAt(position, formControl);
    }

    // Takes a tab's holders out; puts them back at position when the tab moves.
    private void RemoveHolder(int index, int position)
    {
        // The cell is reached through the placeholder inside it, using the ID AddHolder gave it.
        TableCell cell = (TableCell)FindControl("TabControl" + index).Parent;
        Control formControl = FindControl("FormControl" + index);
        TabRow.Cells.Remove(cell);
        MultiViewPlaceHolder.Controls.Remove(formControl);
        if (position >= 0)
        {
            TabRow.Cells.AddAt(position, cell);
            MultiViewPlaceHolder.Controls.AddAt(position, formControl);
        }
    }

    // The tab selected before shows its tab again, the new one its form.
    private void SelectTab(int index)
    {
        // The old selection is read before it is overwritten so that both the old and the new tab
        // rebuild; when either is -1 or no longer open, only the other one rebuilds.
        int selected = SelectedTab;
        SelectedTab = index;
        foreach (int tab in OpenTabs)
        {
            if (tab == selected || tab == index)
            {
                BuildTab(tab, ((ExtensionsControl_TabForm)TabsPlaceHolder.Controls[tab]).BuildTabForm);
            }
        }
    }

    // Answers a TabForm with its holder; the panels update when its form shows.
    // UpdatePanel1, not UpdatePanel2 / UpdatePanel3: Mono renders a nested panel only with the panel around it.
    private void BuildTab(int index, FormHolderBuildDelegate build)
    {
        // The holder carries both placeholders and whether this tab is selected; the delegate sets
        // Update to ask for a panel refresh.
        TabFormBuildHolder holder = new TabFormBuildHolder(index, (PlaceHolder)FindControl("TabControl" + index), (PlaceHolder)FindControl("FormControl" + index), index == SelectedTab);
        build(holder);
        if (holder.Update)
        {
            UpdatePanel1.Update();
        }
    }
}
