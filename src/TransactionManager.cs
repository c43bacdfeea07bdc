/*
 * Runs several data-object calls as one unit of work over a single connection and transaction.
 * BeginTransaction opens a new connection and starts the transaction. The data objects read
 * Database and TransactionObject to run their commands inside it. Commit or Rollback then ends the
 * transaction and releases the connection, after which the same instance can begin again.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    /// One unit of work over the "HoleInOneSqlServer" database: the data objects run their
    /// commands on its Database inside its open transaction, which the caller then commits or
    /// rolls back.
    /// </summary>
    public class TransactionManager
    {
        private Database database;
        private DbConnection connection;
        private DbTransaction transaction;

        public TransactionManager() : this(ProgConstants.HoleInOneDbConnection)
        {
        }

        public TransactionManager(string connectionStringName)
        {
            database = DatabaseFactory.CreateDatabase(connectionStringName);
        }

        public Database Database
        {
            get { return database; }
        }

        public bool IsOpen
        {
            get { return transaction != null; }
        }

        public DbTransaction TransactionObject
        {
            get { return transaction; }
        }

        public void BeginTransaction()
        {
            // Only one transaction can be open at a time: a second BeginTransaction before Commit
            // or Rollback throws instead of dropping the open one.
            if (IsOpen)
                throw new DataException("Transaction is already open.");
            connection = database.CreateConnection();
            connection.Open();
            transaction = connection.BeginTransaction();
        }

        public void Commit()
        {
            if (!IsOpen)
                throw new DataException("Transaction must be open before it is committed.");
            // If Commit throws, Close is not reached, so IsOpen stays true and Rollback can still
            // be called.
            transaction.Commit();
            Close();
        }

        public void Rollback()
        {
            if (!IsOpen)
                throw new DataException("Transaction must be open before it is rolled back.");
            transaction.Rollback();
            Close();
        }

        private void Close()
        {
            // Clearing both fields makes IsOpen false, so the next BeginTransaction makes a fresh
            // connection.
            transaction.Dispose();
            transaction = null;
            connection.Close();
            connection = null;
        }
    }
}
