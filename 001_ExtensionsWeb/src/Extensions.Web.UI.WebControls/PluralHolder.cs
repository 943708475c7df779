using System;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Extensions.Web.UI.WebControls
{
    /// <summary>
    /// Represents a <see cref="UserControl"/> class that repeats its template
    /// a variable number of times in a <see cref="PlaceHolder"/>
    /// </summary>
    public abstract class PluralHolder : UserControl
    {
        private ITemplate holderTemplate;

        /// <summary>
        /// Gets or sets the template used for editing an item in the <see cref="PluralHolder"/>.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate HolderTemplate
        {
            get { return holderTemplate; }
            set { holderTemplate = value; }
        }

        /// <summary>
        /// Gets or sets the number of default items
        /// </summary>
        public int LoadCount
        {
            get { return ViewState["LoadCount"] != null ? (int)ViewState["LoadCount"] : 0; }
            set { ViewState["LoadCount"] = value; }
        }

        /// <summary>
        /// Gets or sets the number of item count
        /// </summary>
        private int ItemCount
        {
            // Before any add, insert, remove or clear, this falls back to LoadCount, so the first
            // request shows LoadCount items.
            get { return ViewState["ItemCount"] != null ? (int)ViewState["ItemCount"] : LoadCount; }
            set { ViewState["ItemCount"] = value; }
        }

        /// <summary>
        /// Gets or sets a Control ID that links up to the PlaceHolder
        /// </summary>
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

        /// <summary>
        /// protected property for the place holder
        /// </summary>
        protected PlaceHolder SourcePlaceHolder
        {
            get
            {
                if (_sourcePlaceHolder == null)
                    _sourcePlaceHolder = new PlaceHolder();
                return _sourcePlaceHolder;
            }
        }

        private PlaceHolder _sourcePlaceHolder;

        /// <summary>
        /// Gets an <see cref="PlaceHolder"/> object the user control interacts with to hold its child controls
        /// </summary>
        public PlaceHolder PlaceHolder
        {
            get
            {
                // An empty PlaceHolderID selects the built-in holder. A control found by ID must
                // be a PlaceHolder, or the cast throws.
                if (PlaceHolderID != "")
                    return (PlaceHolder)UserControl.DataBoundControlHelperFindControl(this, PlaceHolderID);
                else
                    return SourcePlaceHolder;
            }
        }

        private PluralItemCollection _item;

        /// <summary>
        /// Gets a collection of <see cref="PluralItem"/> Control items.
        /// </summary>
        public PluralItemCollection Items
        {
            get
            {
                if (_item == null)
                    _item = new PluralItemCollection(this);
                return _item;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // The built-in holder is always added during Init, before OnLoad rebuilds items. When
            // PlaceHolderID is set, it stays empty.
            this.Controls.Add(SourcePlaceHolder);
            base.OnInit(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            var holder = this.PlaceHolder;

            // Item controls are added dynamically and are not recreated by the page, so they are
            // rebuilt on every load from the ItemCount kept in ViewState. The IDs PIt_1 to PIt_n
            // match the previous request, so posted values and state can attach again. When the
            // count already matches, the existing items are kept.
            if (holderTemplate != null && holder.Controls.Count != ItemCount)
            {
                holder.Controls.Clear();
                for (int i = 0; i < ItemCount; i++)
                {
                    var itemControl = new PluralItem();
                    itemControl.ID = "PIt_" + (i + 1);
                    holderTemplate.InstantiateIn(itemControl);
                    holder.Controls.Add(itemControl);
                }
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Represents a collection of <see cref="PluralItem"/>.
        /// </summary>
        public class PluralItemCollection
        {
            private PluralHolder _pluralHolder;

            /// <summary>
            /// Constructor for <see cref="PluralItemCollection"/> class
            /// </summary>
            /// <param name="PluralHolder">instance of <see cref="PluralHolder"/> class</param>
            public PluralItemCollection(PluralHolder PluralHolder)
            {
                _pluralHolder = PluralHolder;
            }

            /// <summary>
            /// Gets PluralItem at the specified index.
            /// </summary>
            /// <param name="i">The zero-based index of the PluralItem to get</param>
            /// <returns>If the index is valid, the item at the specified index is returned <see cref="PluralItem"/>,
            /// otherwise, null is returned.</returns>
            public PluralItem this[int i]
            {
                get
                {
                    PlaceHolder holder = _pluralHolder.PlaceHolder;
                    // An index at or past the end returns null rather than throwing.
                    if (holder.Controls.Count > i)
                        return (PluralItem)holder.Controls[i];
                    else
                        return null;
                }
            }

            /// <summary>
            /// Gets the count of items in the collection.
            /// </summary>
            public int Count
            {
                // This counts the live child controls, not the stored ItemCount.
                get { return _pluralHolder.PlaceHolder.Controls.Count; }
            }

            /// <summary>
            /// Adds <see cref="PluralItem"/> to <see cref="PluralHolder"/> collection.
            /// </summary>
            public void AddItem()
            {
                PlaceHolder holder = _pluralHolder.PlaceHolder;
                PluralItem itemControl = new PluralItem();
                itemControl.ID = "PIt_" + (holder.Controls.Count + 1);
                // HolderTemplate must be set before items are added.
                _pluralHolder.holderTemplate.InstantiateIn(itemControl);
                holder.Controls.Add(itemControl);
                _pluralHolder.ItemCount++;
            }

            /// <summary>
            /// Insert <see cref="PluralItem"/> to <see cref="PluralHolder"/> collection.
            /// </summary>
            public void InsertItem(int index)
            {
                PlaceHolder holder = _pluralHolder.PlaceHolder;

                if (holder.Controls.Count > index)
                {
                    // Existing items from index onward are shifted to the next number before the
                    // new item takes PIt_(index+1), so no two IDs clash. Inserting at 1 among
                    // three items turns PIt_2 and PIt_3 into PIt_3 and PIt_4, and the new item
                    // becomes PIt_2.
                    for (int i = index; i < holder.Controls.Count; i++)
                    {
                        PluralItem item = (PluralItem)holder.Controls[i];
                        item.ID = "PIt_" + (i + 2);
                    }

                    PluralItem itemControl = new PluralItem();
                    itemControl.ID = "PIt_" + (index + 1);
                    _pluralHolder.holderTemplate.InstantiateIn(itemControl);
                    holder.Controls.AddAt(index, itemControl);
                }
                else
                {
                    PluralItem itemControl = new PluralItem();
                    itemControl.ID = "PIt_" + (holder.Controls.Count + 1);
                    _pluralHolder.holderTemplate.InstantiateIn(itemControl);
                    holder.Controls.Add(itemControl);
                }
                _pluralHolder.ItemCount++;
            }

            /// <summary>
            /// Remove <see cref="PluralItem"/> to <see cref="PluralHolder"/> collection.
            /// </summary>
            public void RemoveItem(int index)
            {
                PlaceHolder holder = _pluralHolder.PlaceHolder;
                holder.Controls.RemoveAt(index);
                // This runs after RemoveAt, so an index that RemoveAt rejects leaves ItemCount
                // unchanged.
                _pluralHolder.ItemCount--;

                // Items after the removed one are renumbered so IDs stay contiguous from PIt_1,
                // matching what OnLoad rebuilds on the next request.
                for (int i = index; i < holder.Controls.Count; i++)
                {
                    PluralItem item = (PluralItem)holder.Controls[i];
                    item.ID = "PIt_" + (i + 1);
                }
            }

            /// <summary>
            /// Clear All <see cref="PluralItem"/> to <see cref="PluralHolder"/> collection.
            /// </summary>
            public void Clear()
            {
                PlaceHolder holder = _pluralHolder.PlaceHolder;
                holder.Controls.Clear();
                // With zero items stored, OnLoad finds the counts equal and adds nothing.
                _pluralHolder.ItemCount = 0;
            }
        }

        /// <summary>
        /// Represents a naming container for <see cref="PluralHolder"/>
        /// </summary>
        public class PluralItem : Control, INamingContainer
        {
            /// <summary>
            /// Gets the index saved for the naming container.
            /// </summary>
            public int Index
            {
                // This is -1 until an ID of the form PIt_n has been set.
                get { return ViewState["Index"] != null ? (int)ViewState["Index"] : -1; }
            }

            /// <summary>
            /// Gets or sets the server control identifier generated when the inheriting server control naming container is created.
            /// </summary>
            public override string ID
            {
                get
                {
                    return base.ID;
                }
                set
                {
                    int Index = 0;
                    // Index is derived from the ID: "PIt_3" gives 2. An ID that does not parse
                    // leaves Index unchanged.
                    if (int.TryParse(value.Replace("PIt_", ""), out Index))
                        ViewState["Index"] = Index - 1;
                    base.ID = value;
                }
            }

            /// <summary>
            /// Items can only be created inside this assembly, through the collection or OnLoad.
            /// </summary>
            internal PluralItem() { }
        }
    }
}
