namespace Extensions.Web.UI
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Web.UI.WebControls;

    /// <summary>Keeps the commands of several <see cref="SqlDataSource"/> controls in one database transaction until <see cref="Complete"/>.</summary>
    internal class TransactionExtensions
    {
        private readonly List<SqlDataSource> _dataSources = new List<SqlDataSource>();
        private DbConnection _connection;
        private DbTransaction _transaction;

        /// <summary>Runs the insert, update and delete commands of the data source in the shared transaction.</summary>
        public void AddKeep(SqlDataSource dataSource)
        {
            // A second registration is ignored, so the handlers are never attached twice.
            if (_dataSources.Contains(dataSource))
                return;
            _dataSources.Add(dataSource);
            dataSource.Inserting += Enlist;
            dataSource.Updating += Enlist;
            dataSource.Deleting += Enlist;
        }

        /// <summary>
        /// The first command opens the connection and begins the transaction. Every later command
        /// of every kept source is moved onto that connection, so all of them must use the same
        /// database.
        /// </summary>
        private void Enlist(object sender, SqlDataSourceCommandEventArgs e)
        {
            if (_connection == null)
            {
                _connection = e.Command.Connection;
                if (_connection.State != ConnectionState.Open)
                    _connection.Open();
                _transaction = _connection.BeginTransaction();
            }
            e.Command.Connection = _connection;
            e.Command.Transaction = _transaction;
        }

        /// <summary>Commits the shared transaction and closes its connection.</summary>
        public void Complete()
        {
            // Nothing is committed unless some command ran. The connection is closed even if
            // Commit throws, and the fields are cleared so a later command starts a new
            // transaction.
            if (_transaction != null)
            {
                try
                {
                    _transaction.Commit();
                }
                finally
                {
                    _connection.Close();
                    _transaction = null;
                    _connection = null;
                }
            }
        }
    }
}
