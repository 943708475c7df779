using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Extensions.Web.UI.WebControls
{
    /// <summary>
    /// Represents a <see cref="UserControl"/> class that provides to stored procedures data
    /// and supports to provide for <see cref="IPageableItemContainer"/>interface
    /// </summary>
    public abstract class Pagination : UserControl, IPageableItemContainer
    {
        #region "EventHandler Field"
        
        /// <summary>
        /// The <see cref="EventHandler"/> that implement the <see cref="IPageableItemContainer"/> interface
        /// </summary>
        private EventHandler<PageEventArgs> _totalRowCountAvailable;

        /// <summary>
        /// The <see cref="Action"/> that provides notification immediately before a page process (selecting,paging,sorting, etc) occurs.
        /// </summary>
        private EventHandler<PaginationEventArgs> onSelectedPageChanging;
        #endregion

        /// <summary>
        /// This control seen as its <see cref="IPageableItemContainer"/> implementation.
        /// </summary>
        private IPageableItemContainer _pageableItemContainer;


        /// <summary>
        /// The <see cref="Action"/> that provides notification immediately before a page process (selecting,paging,sorting, etc) occurs.
        /// </summary>
        public event EventHandler<PaginationEventArgs> SelectedPageChanging
        {
            // This is a lock-free add. If another thread replaced the field between the read and
            // CompareExchange, the loop retries with the newer delegate. Remove follows the same
            // pattern.
            add
            {
                EventHandler<PaginationEventArgs> previous;
                EventHandler<PaginationEventArgs> handler = this.onSelectedPageChanging;
                do
                {
                    previous = handler;
                    EventHandler<PaginationEventArgs> updated = (EventHandler<PaginationEventArgs>)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectedPageChanging, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                EventHandler<PaginationEventArgs> previous;
                EventHandler<PaginationEventArgs> handler = this.onSelectedPageChanging;
                do
                {
                    previous = handler;
                    EventHandler<PaginationEventArgs> updated = (EventHandler<PaginationEventArgs>)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onSelectedPageChanging, updated, previous);
                }
                while (handler != previous);
            }
        }


        #region "Add for IPagableItemContainer"

        /// <summary>
        /// Used to define the event handler that is called when the IPageableItemContainer implementers know the total row count.
        /// </summary>
        event EventHandler<PageEventArgs> IPageableItemContainer.TotalRowCountAvailable
        {
            // Unlike SelectedPageChanging, this event is combined with plain += and -=, without
            // CompareExchange.
            add { _totalRowCountAvailable += value; }
            remove { _totalRowCountAvailable -= value; }
        }

        /// <summary>
        /// Gets the maximum rows that have been specified.
        /// </summary>
        int IPageableItemContainer.MaximumRows { get { return PageSize; } }

        /// <summary>
        /// Gets the index of the start row that has been specified
        /// </summary>
        int IPageableItemContainer.StartRowIndex { get { return (int?)ViewState["StartRowIndex"] ?? 0; } }
        #endregion

        #region Properties

        /// <summary>
        /// Sets the start index of the row
        /// </summary>
        private int StartRowIndex { set { ViewState["StartRowIndex"] = value; } }

        /// <summary>
        /// Gets or sets the total row cont
        /// </summary>
        public int TotalRowCount { get { return (int?)ViewState["TotalRowCount"] ?? 0; } private set { ViewState["TotalRowCount"] = value; } }

        /// <summary>
        /// Gets and sets the current page index.
        /// </summary>
        public int PageIndex { get { return (int?)ViewState["PageIndex"] ?? 0; } private set { ViewState["PageIndex"] = value; } }

        #region "Setting Data pager Control ID"

        /// <summary>
        /// ControlID to link to the <see cref="DataPager"/>
        /// </summary>
        [UserControl.ViewStateProperty]
        public string PagerControlID { get; set; }

        /// <summary>
        /// <see cref="DataPager"/> which links
        /// </summary>
        protected DataPager DataPager { get { return (DataPager)UserControl.DataBoundControlHelperFindControl(this, PagerControlID); } }

        /// <summary>
        /// Gets the maximum number of rows that are displayed on a page.
        /// </summary>
        public int PageSize { get { return DataPager.PageSize; } }
        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Set only in LoadViewState, so it stays false on a request with no saved view state.
        /// Until then SetPageProperties does nothing.
        /// </summary>
        private bool _isLoad = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="Pagination"/> class.
        /// </summary>
        public Pagination()
        {
            // Holds this control as the interface so the explicitly implemented members can be
            // read.
            _pageableItemContainer = this;
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            // The pager is pointed at this control's UniqueID during init, before it looks up its
            // paged control.
            if (!string.IsNullOrEmpty(PagerControlID) && DataPager != null)
                DataPager.PagedControlID = UniqueID;
            base.OnInit(e);
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            _isLoad = true;
            // Re-raises the stored count after a postback so the pager can rebuild its fields
            // before any new select.
            if (_totalRowCountAvailable != null)
                _totalRowCountAvailable.Invoke(this, new PageEventArgs(_pageableItemContainer.StartRowIndex, _pageableItemContainer.MaximumRows, TotalRowCount));
        }

        /// <summary>
        /// Called for each element acquired from the data source to generate the data for the paging.
        /// </summary>
        /// <param name="data">The data from the source.</param>
        /// <returns>The data after the processing is performed.</returns>
        public IEnumerable BuildPaginationData(IEnumerable data)
        {
            // This is an iterator, so none of this runs, not even the TotalRowCount update or the
            // event, until the result is enumerated. ToArray reads the whole source to count it.
            var lines = data.Cast<object>().ToArray();
            TotalRowCount = lines.Length;
            if (_totalRowCountAvailable != null)
                _totalRowCountAvailable.Invoke(this,new PageEventArgs(_pageableItemContainer.StartRowIndex, _pageableItemContainer.MaximumRows, TotalRowCount));
            // With PageSize 10 and PageIndex 2, first is 20. With 25 lines, rows 20 to 24 are
            // yielded. If first is at or past the end, nothing is yielded.
            int first = PageSize * PageIndex;
            // PageSize reads the DataPager on every check, so PagerControlID must resolve while
            // enumerating.
            for (int row = first; row < first + PageSize && row < lines.Length; row++)
                yield return lines[row];
        }

        /// <summary>
        /// Builds the pagination from the total number of rows given by the application.
        /// </summary>
        /// <param name="totalRowCount">The total number of rows.</param>
        public void BuildPagination(int totalRowCount)
        {
            // For data that is already paged at the source, only the count is recorded and
            // announced, and nothing is sliced here.
            TotalRowCount = totalRowCount;
            if (_totalRowCountAvailable != null)
                _totalRowCountAvailable.Invoke(this, new PageEventArgs(_pageableItemContainer.StartRowIndex, _pageableItemContainer.MaximumRows, TotalRowCount));
        }

        /// <summary>
        /// Called from the pagination control to specify the range of rows to be displayed by the
        /// <see cref="IPageableItemContainer"/> control.
        /// </summary>
        /// <param name="startRowIndex">Index value of the first data row to display</param>
        /// <param name="maximumRows">The number of rows to display.</param>
        /// <param name="databind">Indicates, whether that implements the parent data sources of control databind.</param>
        void IPageableItemContainer.SetPageProperties(int startRowIndex, int maximumRows, bool databind)
        {
            // The databind argument is not used.
            if (_isLoad)
            {
                StartRowIndex = startRowIndex;
                // With startRowIndex 30 and maximumRows 10, PageIndex is 3. A start of 25 also
                // gives 2 by integer division. A maximumRows of 0 throws DivideByZeroException.
                PageIndex = startRowIndex / maximumRows;

                // PageIndex is set before the event, so handlers see the new page.
                if (onSelectedPageChanging != null)
                {
                    var e = new PaginationEventArgs(PageIndex);
                    onSelectedPageChanging(this, e);
                }
            }
        }
    }
}
