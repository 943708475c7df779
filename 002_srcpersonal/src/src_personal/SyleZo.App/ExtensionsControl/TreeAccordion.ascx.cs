/*
 * Builds a nested ul/li accordion from an array of Item records on first load. Page_Load passes
 * each item to One, which files it into a per-level list through the control's indexer and gives
 * it the next level's list as its children. Page_Load then renders each entry of the one list
 * through BottomUp, which emits an li and recurses into the entry's children. Entries are matched
 * by their Caption string throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace SyleZo.App.ExtensionsControl
{
    /// <summary>
    /// Item
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Values are positional: caption, then content type, then content action. Missing values
        /// stay null and extra values are ignored.
        /// </summary>
        public Item(params object[] values)
        {
            this.Caption = values.Length > 0 ? values[0] : null;
            this.ContentType = values.Length > 1 ? values[1] : null;
            this.ContentAction = values.Length > 2 ? values[2] : null;
        }

        public object Caption = null;
        public object ContentType = null;
        public object ContentAction = null;
    }

    /// <summary>
    /// One
    /// </summary>
    public class One : IComparable
    {
        /// <summary>
        /// The first value must be an Item and the second an IEnumerable&lt;One&gt;, or the cast
        /// throws.
        /// </summary>
        public One(params object[] values)
        {
            this.Items = values.Length > 0 ? (Item)values[0] : null;
            this.Two = values.Length > 1 ? (IEnumerable<One>)values[1] : null;
        }

        /// <summary>
        /// Compares the other entry's caption to this one's, which reverses the usual order: for
        /// captions "a" and "b", a.CompareTo(b) is positive, so Sort puts "b" first.
        /// </summary>
        public int CompareTo(object obj)
        {
            return ((Item)((One)obj).Items).Caption.ToString().CompareTo(((Item)Items).Caption.ToString());
        }

        public Item Items;
        public IEnumerable<One> Two;
    }

    /// <summary>
    /// TreeAccordion
    /// </summary> 
    public partial class TreeAccordion : UserControl
    {
        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The nestdate flag makes later calls return at once, so the tree is built only once.
            if (this.nestdate) return;

            // Update
            this.nestdate = true;

            if (this.items.Length > 0)
            {
                if (this.one == null) this.one = new List<One>();

                int subl = 0;

                //All Items Loop
                foreach (Item item in this.items)
                {
                    // subl is incremented before the call, so the first item is filed at level 1,
                    // the second at level 2, and so on.
                    this.One(item, ++subl);
                }
            }

            foreach (One check in this.one)
            {
                if (this.node == null) this.node = new HtmlGenericControl("ul");

                this.BottomUp(check, this.node);
            }

            if (this.node != null) this.Controls.Add(this.node);
        }

        /// <summary>
        /// One
        /// </summary>
        public void One(Item values, object subl)
        {
            //Temp
            One temp = this.one.Find(delegate(One one) { return ((Item)one.Items).Caption.ToString().Equals(((Item)values).Caption); });


            // A caption that is already in the one list is filed again only if it has a content
            // type. A match without a content type is dropped, and a new caption is filed as
            // given.
            if (temp != null && ((Item)temp.Items).ContentType != null)
            {
                if (this[(int)subl] == null) this[(int)subl] = new List<One>();

                this[(int)subl].Add(new One(temp.Items, this[((int)subl)+1]));

                // Sorts the children of the first entry at this level with the same caption into
                // descending caption order. Two must be a List<One> for the cast to succeed.
                if (temp.Two != null) ((List<One>)this[(int)subl].Find(delegate(One one) { return ((Item)one.Items).Caption.ToString().Equals(((Item)values).Caption); }).Two).Sort();
            }
            else if (temp == null)
            {
                if (this[(int)subl] == null) this[(int)subl] = new List<One>();

                this[(int)subl].Add(new One(values, this[((int)subl) + 1]));
            }
        }

        /// <summary>
        /// BottomUp
        /// </summary>
        public void BottomUp(One one, HtmlGenericControl node)
        {
            //Item
            HtmlGenericControl item = null;

            foreach (One check in this.one)
            {
                // Each entry in the one list with the same caption builds a fresh li, so when
                // there are duplicates only the last li built is added.
                if (((Item)check.Items).Caption.Equals(((Item)one.Items).Caption) && check.CompareTo(one) == 0)
                {
                    //Item
                    item = new HtmlGenericControl("li");

                    if (((Item)one.Items).ContentType != null)
                    {
                        if (one.Two == null)
                        {
                            // With ContentType "open", ContentAction 5 and Caption "Docs", this
                            // gives <a href='javascript:open( 5 );'>Docs</a>.
                            item.InnerHtml = string.Format("<a href='javascript:{0}( {1} );'>{2}</a>", ((Item)one.Items).ContentType, ((Item)one.Items).ContentAction, ((Item)one.Items).Caption);
                        }
                        else
                        {
                            //Ui
                            HtmlGenericControl ui = new HtmlGenericControl("ul")
                            {
                                //InnerHtml
                                InnerHtml = string.Format("<a href='javascript:{0}( {1} );'>{2}</a>", ((Item)one.Items).ContentType, ((Item)one.Items).ContentAction, ((Item)one.Items).Caption)
                            };

                            item.Controls.Add(ui);
                        }

                    }
                    else
                    {
                        //Ui
                        HtmlGenericControl ui = new HtmlGenericControl("ul")
                        {
                            //InnerHtml
                            InnerHtml = string.Format("<a href='#'>{0}</a>", ((Item)one.Items).Caption)
                        };

                        item.Controls.Add(ui);
                    }
                }
            }

            if (item != null) node.Controls.Add(item);

            if (one.Two != null && item != null)
            {
                // At this point the li holds only the ul added above, so Controls[1] is out of
                // range and the catch falls back to the li. The next line then takes that ul as
                // the parent for the children.
                try { node = (HtmlGenericControl)item.Controls[1]; }
                catch (NullReferenceException) { node = item; }
                catch (ArgumentOutOfRangeException) { node = item; }

                node = (HtmlGenericControl)node.Controls[node.Controls.Count - 1];

                // A child is rendered only if the one list also holds an entry with its caption,
                // because each recursive call searches that list.
                foreach (One check in one.Two) this.BottomUp(check, node);
            }
        }

        /// <summary>
        /// Items
        /// </summary>
        public Item[] Items
        {
            get { return this.items; }
            set { this.items = value; }
        }
    }
}
