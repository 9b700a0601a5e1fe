/*
 * Holds one database connection and an optional local transaction for a unit of work. It opens the
 * connection where needed and passes both objects to DataAccessHelper.DisposeResources on Close or
 * Dispose. Transaction methods step aside when an ambient System.Transactions transaction exists,
 * leaving the outcome to that transaction.
 */
using System;
using System.Data;
using System.Diagnostics;
using Qframework.Common.Exceptions;

namespace Qframework.Common.DataLayer
{
    public class DataAccessContext : IDisposable
    {
        private IDbConnection _conn;
        private IDbTransaction _trans;


        /// <summary>
        /// Gets a connection from DataAccessHelper, opens it and then runs the Oracle warm-up
        /// query; a failure to open surfaces as a TechnicalException from Open.
        /// </summary>
        public DataAccessContext()
        {
            _conn = DataAccessHelper.GetConnection();
            this.Open();
            WorkaroundForIssue();
        }

        /// <summary>
        /// An already open connection is adopted as it is, skipping Open and the warm-up; a closed
        /// one is opened here. Either way it goes to DisposeResources on Close.
        /// </summary>
        public DataAccessContext(IDbConnection conn)
        {
            _conn = conn;
            if (conn.State != ConnectionState.Open)
            {
                this.Open();
                WorkaroundForIssue();
            }
        }

        /// <summary>
        /// Adopts an existing connection and transaction without opening or checking either.
        /// </summary>
        public DataAccessContext(IDbConnection conn, IDbTransaction trans)
        {
            _conn = conn;
            _trans = trans;
        }

        public static DataAccessContext Create()
        {
            return new DataAccessContext();
        }

        /// <summary>
        /// Runs SELECT 1 FROM dual right after opening, only when the provider is Oracle; for other
        /// providers it does nothing.
        /// </summary>
        private void WorkaroundForIssue()
        {
            if (DataAccessHelper.ProviderType == DataProvider.Oracle)
            {
                using (IDbCommand cmd = _conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "SELECT 1 FROM dual";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Open()
        {
            try
            {
                _conn.Open();
            }
            catch (Exception ex)
            {
                throw new TechnicalException(CommonDataResources.CannotOpenDatabase, ex);
            }
        }

        /// <summary>
        /// With an ambient transaction active, no local transaction is started and _trans keeps its
        /// previous value.
        /// </summary>
        public void BeginTransaction()
        {
            // https://stackoverflow.com/questions/23169333/get-a-transactionscope-if-one-exists-and-if-not-create-a-new-one
            if (System.Transactions.Transaction.Current != null)
                return;

            _trans = _conn.BeginTransaction();
        }

        /// <summary>
        /// ReadUncommitted on Oracle returns without starting any transaction, so work then runs
        /// with _trans unchanged; otherwise the ambient check applies as in the parameterless
        /// overload.
        /// </summary>
        public void BeginTransaction(IsolationLevel level)
        {
            // http://connect.microsoft.com/VisualStudio/feedback/Details?FeedbackID=341996
            if (level == IsolationLevel.ReadUncommitted
                && DataAccessHelper.ProviderType == DataProvider.Oracle)
                return;

            // https://stackoverflow.com/questions/23169333/get-a-transactionscope-if-one-exists-and-if-not-create-a-new-one
            if (System.Transactions.Transaction.Current != null)
                return;

            _trans = _conn.BeginTransaction(level);
        }

        /// <summary>
        /// Commits and disposes only when a local transaction exists and no ambient one is active;
        /// otherwise it returns early and leaves _trans as it is.
        /// </summary>
        public void Commit()
        {
            // https://stackoverflow.com/questions/23169333/get-a-transactionscope-if-one-exists-and-if-not-create-a-new-one
            if (_trans != null && System.Transactions.Transaction.Current == null)
            {
                _trans.Commit();
                _trans.Dispose();
            }
            else
                return;
            _trans = null;
        }

        /// <summary>
        /// Clears both fields after handing them to DisposeResources, so Transaction and Connection
        /// return null afterwards.
        /// </summary>
        public void Close()
        {
            DataAccessHelper.DisposeResources(_conn, _trans);
            _trans = null;
            _conn = null;
        }

        /// <summary>
        /// Under the same conditions as Commit, disposes the local transaction without committing
        /// it and clears _trans.
        /// </summary>
        public void Rollback()
        {
            // https://stackoverflow.com/questions/23169333/get-a-transactionscope-if-one-exists-and-if-not-create-a-new-one
            if (_trans != null && System.Transactions.Transaction.Current == null)
                _trans.Dispose();
            else
                return;
            _trans = null;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Close();
        }

        #endregion

        public IDbTransaction Transaction
        {
            [DebuggerStepThrough]
            get
            {
                return _trans;
            }
        }

        public IDbConnection Connection
        {
            [DebuggerStepThrough]
            get
            {
                return _conn;
            }
        }
    }
}
