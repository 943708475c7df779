using System.Collections;
using System.Web.UI;

namespace Extensions.Web.UI.WebControls
{
    /// <summary>Returns the data of a <see cref="FreeDataSource"/> select.</summary>
    public delegate IEnumerable OnExecuteSelected(DataSourceView view);

    /// <summary>Deletes the row of the keys from the data of a <see cref="FreeDataSource"/>.</summary>
    public delegate void OnExecuteDeleted(FreeDataSource dataSource, IDictionary keys, IDictionary oldValues);

    /// <summary>Inserts the values into the data of a <see cref="FreeDataSource"/>.</summary>
    public delegate void OnExecuteInserted(FreeDataSource dataSource, IDictionary values);

    /// <summary>Updates the row of the keys in the data of a <see cref="FreeDataSource"/>.</summary>
    public delegate void OnExecuteUpdated(FreeDataSource dataSource, IDictionary keys, IDictionary values, IDictionary oldValues);

    /// <summary>Sorts the selected data of a <see cref="FreeDataSource"/>.</summary>
    public delegate void OnExecuteSorted(FreeDataSource dataSource, ref IEnumerable data, DataSourceSelectArguments arguments);

    /// <summary>Gives a pager the total number of rows of the last select.</summary>
    public interface IPagerRowCountService
    {
        /// <summary>
        /// The pager is passed as a plain Control, so an implementation that needs the pager's own
        /// settings has to cast it itself.
        /// </summary>
        int GetTotalRowCount(Control pager);
    }
}
