using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.ComponentModel;

namespace Extensions.Web.UI.WebControls
{
    /// <summary>
    /// Represents a <see cref="UserControl"/> class that provides data to others server control
    /// and supports the data source <see cref="Pagination"/>
    /// </summary>
    public abstract class FreeDataSource : UserControl, IDataSource, IPagerRowCountService
    {
        /// <summary>
        /// The total number of rows retrieved by the last select.
        /// </summary>
        private int totalRowCount;

        #region "EventHandler Field"

        /// <summary>
        /// The <see cref="EventHandler"/> that provides membership notifications during the execution of the select method
        /// </summary>
        private OnExecuteSelected onExecuteSelected;
        
        /// <summary>
        /// The <see cref="EventHandler"/> that provides membership notifications during the execution of the delete method
        /// </summary>
        private OnExecuteDeleted onExecuteDeleted;

        /// <summary>
        /// The <see cref="EventHandler"/> that provides membership notifications during the execution of the insert method
        /// </summary>
        private OnExecuteInserted onExecuteInserted;
        
        /// <summary>
        /// The <see cref="EventHandler"/> that provides membership notifications during the execution of the update method
        /// </summary>
        private OnExecuteUpdated onExecuteUpdated;
        
        /// <summary>
        /// The <see cref="EventHandler"/> that provides membership notifications during the execution of the sort method
        /// </summary>
        private OnExecuteSorted onExecuteSorted;


        /// <summary>
        /// The <see cref="EventHandler"/> that occurs when an event in the view triggers a change in the data source
        /// </summary>
        private EventHandler dataSourceChanged;
        #endregion

        /// <summary>
        /// Occurs during the execution of the select method
        /// </summary>
        public event OnExecuteSelected ExecuteSelected
        {
            // Lock-free add: it retries the CompareExchange until no other thread replaced the
            // delegate between the read and the write. The accessors below use the same pattern.
            add
            {
                OnExecuteSelected previous;
                OnExecuteSelected handler = this.onExecuteSelected;
                do
                {
                    previous = handler;
                    // Combine with a null previous returns value itself, so the first subscriber
                    // is stored directly.
                    OnExecuteSelected updated = (OnExecuteSelected)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteSelected, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                OnExecuteSelected previous;
                OnExecuteSelected handler = this.onExecuteSelected;
                do
                {
                    previous = handler;
                    OnExecuteSelected updated = (OnExecuteSelected)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteSelected, updated, previous);
                }
                while (handler != previous);
            }
        }
        /// <summary>
        /// Occurs during the execution of the delete method
        /// </summary>
        public event OnExecuteDeleted ExecuteDeleted
        {
            add
            {
                OnExecuteDeleted previous;
                OnExecuteDeleted handler = this.onExecuteDeleted;
                do
                {
                    previous = handler;
                    OnExecuteDeleted updated = (OnExecuteDeleted)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteDeleted, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                OnExecuteDeleted previous;
                OnExecuteDeleted handler = this.onExecuteDeleted;
                do
                {
                    previous = handler;
                    OnExecuteDeleted updated = (OnExecuteDeleted)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteDeleted, updated, previous);
                }
                while (handler != previous);
            }
        }
        /// <summary>
        /// Occurs during the execution of the insert method
        /// </summary>
        public event OnExecuteInserted ExecuteInserted
        {
            add
            {
                OnExecuteInserted previous;
                OnExecuteInserted handler = this.onExecuteInserted;
                do
                {
                    previous = handler;
                    OnExecuteInserted updated = (OnExecuteInserted)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteInserted, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                OnExecuteInserted previous;
                OnExecuteInserted handler = this.onExecuteInserted;
                do
                {
                    previous = handler;
                    OnExecuteInserted updated = (OnExecuteInserted)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteInserted, updated, previous);
                }
                while (handler != previous);
            }
        }
        /// <summary>
        /// Occurs during the execution of the update method
        /// </summary>
        public event OnExecuteUpdated ExecuteUpdated
        {
            add
            {
                OnExecuteUpdated previous;
                OnExecuteUpdated handler = this.onExecuteUpdated;
                do
                {
                    previous = handler;
                    OnExecuteUpdated updated = (OnExecuteUpdated)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteUpdated, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                OnExecuteUpdated previous;
                OnExecuteUpdated handler = this.onExecuteUpdated;
                do
                {
                    previous = handler;
                    OnExecuteUpdated updated = (OnExecuteUpdated)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteUpdated, updated, previous);
                }
                while (handler != previous);
            }
        }
        /// <summary>
        /// Occurs during the execution of the sort method
        /// </summary>
        public event OnExecuteSorted ExecuteSorted
        {
            add
            {
                OnExecuteSorted previous;
                OnExecuteSorted handler = this.onExecuteSorted;
                do
                {
                    previous = handler;
                    OnExecuteSorted updated = (OnExecuteSorted)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteSorted, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                OnExecuteSorted previous;
                OnExecuteSorted handler = this.onExecuteSorted;
                do
                {
                    previous = handler;
                    OnExecuteSorted updated = (OnExecuteSorted)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.onExecuteSorted, updated, previous);
                }
                while (handler != previous);
            }
        }

        #region Setting Cache

        /// <summary>
        /// Specifies whether the cache is enabled or disabled.
        /// </summary>
        /// <remarks>default : <span><b>false</b></span></remarks>
        public bool CacheData
        {
            get { return ViewState["CacheData"] != null ? (bool)ViewState["CacheData"] : false; }
            set { ViewState["CacheData"] = value; }
        }

        /// <summary>
        /// Specifies an association with the cache.
        /// </summary>
        public string CacheKey
        {
            // Created on first read with a new Guid and kept in ViewState. The key stays stable
            // across postbacks of one control but differs between controls and between new page
            // loads, so each gets its own cache entry.
            get
            {
                if (ViewState["CacheKey"] == null)
                    ViewState["CacheKey"] = "FreeDataSource_" + this.ID + "_" + Guid.NewGuid().ToString();
                return ViewState["CacheKey"].ToString();
            }
        }

        /// <summary>
        /// Specifies a time span when the cache object can be used.
        /// </summary>
        /// <remarks> default is the configured cache timeout, used as sliding expiration
        /// see also <a href="http://msdn.microsoft.com/ja-jp/library/system.web.caching.cache.aspx">System.Web.Caching.Cache</a></remarks>
        public TimeSpan CacheTime
        {
            // When unset, it falls back to ExtensionsConfigSection.CacheTimeout, which needs a
            // current request. The value is used as a sliding expiration.
            get { return ViewState["CacheTime"] != null ? (TimeSpan)ViewState["CacheTime"] : CachePage.ExtensionsConfigSection.CacheTimeout; }
            set { ViewState["CacheTime"] = value; }
        }

        #endregion

        #region Setting Data Source Pagination
        /// <summary>
        /// ControlID to link to the Pagination control
        /// </summary>
        [UserControl.ViewStateProperty]
        public string PaginationControlID { get; set; }

        /// <summary>
        /// Pagination control which links
        /// </summary>
        protected Pagination Pagination { get { return (Pagination)UserControl.DataBoundControlHelperFindControl(this, PaginationControlID); } }
        #endregion
        
        #region Setting Auto Sort

        /// <summary>
        /// Specifies whether the sort is enabled or disabled.
        /// </summary>
        /// <remarks>default : <span><b>true</b></span></remarks>
        [UserControl.ViewStateProperty(true)]
        public bool AutoSort { get; set; }

        #endregion

        #region Setting List Collection Use

        /// <summary>
        /// Specifies whether the generic list collection is used for Binding the data;
        /// </summary>
        /// <remarks>default : <span><b>true</b></span></remarks>
        [UserControl.ViewStateProperty(true)]
        public bool UseCollection { get; set; }

        #endregion

        /// <summary>
        /// Occurs when a property changes that results in different data being returned
        /// </summary>
        public event EventHandler DataSourceChanged
        {
            add
            {
                EventHandler previous;
                EventHandler handler = this.dataSourceChanged;
                do
                {
                    previous = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dataSourceChanged, updated, previous);
                }
                while (handler != previous);
            }
            remove
            {
                EventHandler previous;
                EventHandler handler = this.dataSourceChanged;
                do
                {
                    previous = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.dataSourceChanged, updated, previous);
                }
                while (handler != previous);
            }
        }

        /// <summary>
        /// Returns a named <see cref="T:System.Web.UI.DataSourceView" /> object that is associated with the data source control.
        /// </summary>
        /// <param name="viewName">The name of the view to retrieve.</param>
        /// <returns>A named <see cref="T:System.Web.UI.DataSourceView" /> object.</returns>
        public DataSourceView GetView(string viewName)
        {
            // viewName is ignored. Each call builds a new view, but all views read the same
            // control's handlers and fields.
            return new FreeDataSourceView(this, "");
        }

        /// <summary>
        /// Returns the names of all <see cref="T:System.Web.UI.DataSourceView" /> objects that are associated with the data source control.
        /// </summary>
        /// <returns>A collection that represents the names of all named <see cref="T:System.Web.UI.DataSourceView" /> objects that are associated with the data source control.</returns>
        public ICollection GetViewNames()
        {
            // Returns null rather than a collection of names.
            return null;
        }

        /// <summary>
        /// Obtains the item in the dictionary and substitutes the value for the component property in agreement with the key.
        /// </summary>
        /// <param name="component">The component with the Property to enter a value</param>
        /// <param name="dictionary">An IDictionary holding the value to enter.</param>
        /// <param name="exclude">Key list to exclude.</param>
        public void WriteValuesInComponentProperty(Object component,IDictionary dictionary,IList<string> exclude = null)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component);

            string[] dicKeys = new string[dictionary.Keys.Count];
            dictionary.Keys.CopyTo(dicKeys, 0);

            // Every key not listed in exclude must name a property of component. Otherwise
            // properties[key] is null and the SetValue call fails.
            foreach (var key in dicKeys)
            {
                if (exclude == null ? true : !exclude.Contains(key))
                    properties[key].SetValue(component, dictionary[key]);
            }
        }

        /// <summary>
        /// Obtains the number of data rows
        /// </summary>
        /// <param name="pager"></param>
        /// <returns>total row cont</returns>
        public int GetTotalRowCount(Control pager)
        {
            // The count recorded by the last ExecuteSelect. It is 0 before any select and whenever
            // both AutoSort and UseCollection are off. pager is not used.
            return totalRowCount;
        }

        /// <summary>
        /// Provides a data source view over data for the <see cref="FreeDataSource"/> Control.
        /// </summary>
        public class FreeDataSourceView : DataSourceView
        {
            /// <summary>
            /// The view's owning <see cref="FreeDataSource"/>.
            /// </summary>
            private FreeDataSource FreeDataSource;

            /// <summary>
            /// Retrieve the data.
            /// </summary>
            /// <returns></returns>
            private IEnumerable GetEnumerable()
            {
                // A missing or expired entry reruns the select handler. A null result is not
                // cached, so the handler runs again on the next select.
                if (FreeDataSource.CacheData)
                {
                    if (FreeDataSource.Cache.Get(FreeDataSource.CacheKey) == null)
                    {
                        IEnumerable data = ExecuteSelectEnumerable();
                        if (data == null)
                            return null; // no data: nothing to cache
                        FreeDataSource.Cache.Insert(FreeDataSource.CacheKey, data, null, System.Web.Caching.Cache.NoAbsoluteExpiration, FreeDataSource.CacheTime);
                    }
                    return FreeDataSource.Cache.Get(FreeDataSource.CacheKey) as IEnumerable;
                }
                else
                    return ExecuteSelectEnumerable();
            }

            /// <summary>
            /// Retrieve the data.
            /// </summary>
            /// <returns></returns>
            private IEnumerable ExecuteSelectEnumerable()
            {
                // Without a select handler this returns null, which ExecuteSelect treats as no
                // data. With PaginationControlID set, the result passes through
                // BuildPaginationData first, so cached data is already paged.
                if (FreeDataSource.onExecuteSelected != null)
                {
                    var data = FreeDataSource.onExecuteSelected(this);
                    if (string.IsNullOrEmpty(FreeDataSource.PaginationControlID))
                        return data;
                    else
                        return FreeDataSource.Pagination.BuildPaginationData(data);
                }
                else
                    return null;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="FreeDataSourceView"/> class.
            /// </summary>
            /// <param name="owner">The owning data source control.</param>
            /// <param name="name">The name of the view.</param>
            public FreeDataSourceView(IDataSource owner, string name)
                : base(owner, name)
            {
                // owner must be a FreeDataSource, or this cast throws.
                this.FreeDataSource = (FreeDataSource)owner;
            }

            /// <summary>
            /// The select implementation for the view.
            /// </summary>
            /// <param name="arguments">The arguments.</param>
            /// <returns>The data from the view.</returns>
            protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
            {
                var enumerable = GetEnumerable();

                if (enumerable != null && (FreeDataSource.AutoSort || FreeDataSource.UseCollection))
                {
                    IEnumerable<object> query = enumerable.Cast<object>();

                    // Counted before sorting and after pagination. Count() enumerates the data
                    // once, and the List or the bound control enumerates it again.
                    FreeDataSource.totalRowCount = query.Count();

                    if (!string.IsNullOrEmpty(arguments.SortExpression))
                    {
                        if (FreeDataSource.AutoSort)
                        {
                            // The first word names the column or property. A case-sensitive "
                            // DESC" suffix sorts descending, and anything else sorts ascending.
                            // "Price DESC" orders by Price, highest first.
                            var name = arguments.SortExpression.Split(' ')[0];
                            Func<object, object> func;
                            // DataView items are DataRowView and are read by column name. For
                            // other items the property is looked up on the first item read and
                            // reused, so all items must share that type.
                            if (enumerable is DataView)
                                func = Item => ((DataRowView)Item)[name];
                            else
                            {
                                PropertyInfo property = null;
                                func = Item =>
                                {
                                    if (property == null)
                                        property = Item.GetType().GetProperty(name);
                                    return property.GetValue(Item, null);
                                };
                            }

                            if (arguments.SortExpression.EndsWith(" DESC"))
                                query = query.OrderByDescending(func);
                            else
                                query = query.OrderBy(func);
                        }

                        // Runs after AutoSort, so the handler receives the already ordered query
                        // and may replace it. Leaving es null keeps the AutoSort result.
                        if (FreeDataSource.onExecuteSorted != null)
                        {
                            var es = (IEnumerable)query;
                            FreeDataSource.onExecuteSorted(FreeDataSource,ref es, arguments);
                            if (es != null)
                                query = es.Cast<object>();
                        }
                    }

                    // Materializing here runs the sort and the handler's query once, instead of on
                    // every enumeration by the bound control.
                    if (FreeDataSource.UseCollection)
                        return new List<object>(query);
                    else
                        return query;
                }
                else
                {
                    // With AutoSort and UseCollection both off, the data is returned as given and
                    // uncounted. Only ExecuteSorted can order it.
                    FreeDataSource.totalRowCount = 0;

                    if (enumerable != null && !string.IsNullOrEmpty(arguments.SortExpression))
                    {
                        if (FreeDataSource.onExecuteSorted != null)
                            FreeDataSource.onExecuteSorted(FreeDataSource, ref enumerable, arguments);
                    }

                    return enumerable;
                }
            }

            /// <summary>
            /// Gets a value that indicates whether sorting is supported (AutoSort or ExecuteSorted); Mono's Select refuses a sort expression otherwise.
            /// </summary>
            public override bool CanSort
            {
                get { return FreeDataSource != null && (FreeDataSource.AutoSort || FreeDataSource.onExecuteSorted != null); }
            }

            /// <summary>
            /// Gets a value that indicates whether deletion operations are allowed in the <see cref="FreeDataSourceView"/> object;
            /// </summary>
            public override bool CanDelete
            {
                get
                {
                    return FreeDataSource != null ? FreeDataSource.onExecuteDeleted != null : false;
                }
            }

            /// <summary>
            /// The delete implementation for the <see cref="FreeDataSource"/>.
            /// </summary>
            /// <param name="keys">An <see cref="T:System.Collections.IDictionary" /> object that contains the key or keys of the row to delete.</param>
            /// <param name="oldValues">An <see cref="T:System.Collections.IDictionary" /> object that contains the values of the data fields of the row to delete.</param>
            protected override int ExecuteDelete(IDictionary keys, IDictionary oldValues)
            {
                // The cached entry is dropped after the handler runs so the next select reloads.
                // The method always returns 0, so no affected-row count is reported.
                if (this.FreeDataSource.onExecuteDeleted != null)
                {
                    this.FreeDataSource.onExecuteDeleted.Invoke(this.FreeDataSource, keys, oldValues);

                    if (this.FreeDataSource.CacheData)
                        FreeDataSource.Cache.Remove(FreeDataSource.CacheKey);
                }
                return 0;
            }

            /// <summary>
            /// Gets a value that indicates whether insertion operations are allowed in the <see cref="FreeDataSourceView"/> object;
            /// </summary>
            public override bool CanInsert
            {
                get
                {
                    return this.FreeDataSource != null ? this.FreeDataSource.onExecuteInserted != null : false;
                }
            }

            /// <summary>
            /// The insert implementation for the <see cref="FreeDataSource"/>.
            /// </summary>
            /// <param name="values">An <see cref="T:System.Collections.IDictionary" /> object that contains the key or keys of the row to insert.</param>
            protected override int ExecuteInsert(IDictionary values)
            {
                if (this.FreeDataSource.onExecuteInserted != null)
                {
                    this.FreeDataSource.onExecuteInserted(this.FreeDataSource, values);

                    if (FreeDataSource.CacheData)
                        FreeDataSource.Cache.Remove(FreeDataSource.CacheKey);
                }
                return 0;
            }

            /// <summary>
            /// Gets a value that indicates whether update operations are allowed in the <see cref="FreeDataSourceView"/> object;
            /// </summary>
            public override bool CanUpdate
            {
                get
                {
                    return this.FreeDataSource != null ? this.FreeDataSource.onExecuteUpdated != null : false;
                }
            }

            /// <summary>
            /// The update implementation for the <see cref="FreeDataSource"/>.
            /// </summary>
            /// <param name="keys">An <see cref="T:System.Collections.IDictionary" /> object that contains the key or keys of the row to update.</param>
            /// <param name="values">An <see cref="T:System.Collections.IDictionary" /> object that contains the values to update in the row.</param>
            /// <param name="oldValues">An <see cref="T:System.Collections.IDictionary" /> object that contains the values of the data fields of the row to update.</param>
            protected override int ExecuteUpdate(IDictionary keys, IDictionary values, IDictionary oldValues)
            {
                if (this.FreeDataSource.onExecuteUpdated != null)
                {
                    this.FreeDataSource.onExecuteUpdated(this.FreeDataSource, keys, values, oldValues);

                    if (this.FreeDataSource.CacheData)
                        FreeDataSource.Cache.Remove(FreeDataSource.CacheKey);
                }

                return 0;
            }

            /// <summary>
            /// Raises the <see cref="E:DataSourceViewChanged"/> event.
            /// </summary>
            /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
            protected override void OnDataSourceViewChanged(EventArgs e)
            {
                // The DataSourceChanged handlers receive the view as sender and run before the
                // base class raises DataSourceViewChanged.
                if (this.FreeDataSource.dataSourceChanged != null)
                    this.FreeDataSource.dataSourceChanged(this, e);
                base.OnDataSourceViewChanged(e);
            }
        }
    }
}
