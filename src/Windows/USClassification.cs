/*
 * Reads, saves and deletes US classification records through three stored procedures, using the
 * Enterprise Library Database abstraction. Each method either borrows the Database and open
 * transaction of a supplied TransactionManager or, given null, creates a Database from the
 * configured connection name and runs the command outside any transaction. Save and delete send
 * the values held in this instance's properties, so callers set USClassificationId,
 * usClassification and IsActive before calling. Both return the integer the procedure writes to
 * its @ReturnValue output, or 0 when none comes back, while populate returns a table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.Utils;


namespace HoleInOneCommon.DataObjects.Windows
{
    public class USClassification
    {
        #region Private Members

        /// <summary>
        /// Nullable record id that save and delete send; save treats null, zero or negative as
        /// having no id.
        /// </summary>
        private int? _USClassificationId;
        private string _usClassification;
        private bool _IsActive;

        #endregion Private Members

        #region Public Methods      

        public DataTable PopulateUSClassification(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateUSClassification");

                // Parameters
                database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, true);


                DataTable dataTable;
                // Check For Transaction
                if (transactionManager != null)
                {
                    // A supplied manager whose transaction is closed makes the call fail with a
                    // DataException before the command executes.
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    // Indexing Tables[0] throws if the procedure yields no result set.
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                // Every failure, including the closed-transaction DataException, is passed on to
                // the caller.
                throw ex;
            }
        }

        public int SaveUSClassification(TransactionManager transactionManager)
        {
            int returnValue = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = database.GetStoredProcCommand("spSaveUSClassification");
                // Parameters
                if (USClassificationId > 0 && USClassificationId != null)
                {
                    // An id is sent only when it has a value above 0; a lifted comparison against
                    // null is false, so a null id goes to the else branch.
                    database.AddInParameter(dbCommand, "@USClassificationId", DbType.Int32, USClassificationId);
                }
                else
                {
                    // For a null, zero or negative id no @USClassificationId parameter is added
                    // and the property itself is reset to 0, so the caller sees 0 after the call.
                    USClassificationId = 0;
                }

                database.AddInParameter(dbCommand, "@USClassification", DbType.String, usClassification);
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, IsActive);

                // The last argument is the parameter size; the procedure's result is read back
                // from this output once the command has run.
                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);


                // Check For Transaction
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // The output is kept only when the procedure set it; null or DBNull leaves
                    // returnValue at 0, and the cast expects a boxed Int32.
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnValue = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnValue = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int DeleteUSClassification(TransactionManager transactionManager)
        {
            int returnValue = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spDeleteUSClassification");

                // Parameters
                database.AddInParameter(dbCommand, "@USClassificationId", DbType.Int32, USClassificationId);

                // Size 4 fits one 32-bit integer output.
                database.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 4);

                // Check For Transaction
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");

                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnValue = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                    
                    if (dbCommand.Parameters["@ReturnValue"].Value != null && dbCommand.Parameters["@ReturnValue"].Value != DBNull.Value)
                        returnValue = (int)dbCommand.Parameters["@ReturnValue"].Value;
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Public Methods
        #region Public Properties

        /// <summary>
        /// Read by save and delete; save overwrites it with 0 when it is null or not positive.
        /// </summary>
        public int? USClassificationId
        {
            get
            {
                return this._USClassificationId;
            }
            set
            {
                this._USClassificationId = value;
            }

        }

        public string usClassification
        {
            get
            {
                return this._usClassification;
            }
            set
            {
                this._usClassification = value;
            }

        }

        public bool IsActive
        {
            get
            {
                return this._IsActive;
            }
            set
            {
                this._IsActive = value;
            }

        }
        #endregion Public Properties
    }
}
